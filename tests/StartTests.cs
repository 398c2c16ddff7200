/*
 * Checks scene flow through Stage, which records loaded scene names, and Host, which steps frames
 * and time: a splash scene hands off to Home after two seconds, and levels load in order until the
 * end screen follows the last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsHomeAfterTwoSeconds()
    {
        Stage.start("Welcome", Scenes.welcome);
        SceneManager.LoadScene("Welcome");
        Host.Frame();
        // 1.9 s stays under the two-second delay; the next 0.2 s crosses it.
        Host.Run(1.9f);
        Assert.Equal(new[] { "Welcome" }, Stage.loaded);
        Host.Run(0.2f);
        Assert.Equal(new[] { "Welcome", "Home" }, Stage.loaded);
    }

    [Fact]
    public void LevelsLoadInTurnAndTheEndScreenFollowsTheLast()
    {
        Stage.start("none", null);
        LevelLoadManager.loadLevel(0);
        Host.Frame();
        LevelLoadManager.nextLevel();
        Host.Frame();
        Assert.Equal(new[] { "Level1", "Level2" }, Stage.loaded);
        Assert.Equal(1, Data.getLevelBest());

        // No frame runs between these two calls, so the end screen is the third recorded load.
        LevelLoadManager.loadLevel(29);
        LevelLoadManager.nextLevel();
        Host.Frame();
        Assert.Equal("ToBeContiue", Stage.loaded[2]);
        Assert.Equal(29, Data.getLevelBest());
    }
}
