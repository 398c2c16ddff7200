/*
 * Tests the play around the levels: the tips dialog and how it blocks moves, the Back button
 * between Home and a level, and how saved progress is kept. The tests reuse LevelTests1's level14,
 * enter and cell helpers together with Stage's run setup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static LevelTests1;
using static Scenes;
using static Stage;

public class PlayTests
{
    [Fact]
    public void TipsShowTheLevelsTipInADialog()
    {
        level14();
        GameObject.Find("tips").GetComponent<Tips>().OnPointerClick(new PointerEventData());
        Assert.True(Dialog.showed);
        Assert.Equal("Trace every cell but one while the light is on.", GameObject.Find("content").GetComponent<Text>().text);
        GameObject.Find("Dialog").GetComponent<Dialog>().close();
        Assert.False(Dialog.showed);
    }

    [Fact]
    public void ADialogBlocksPlayAndATipsPressIsNoMove()
    {
        Level14 level = level14();
        Host.Run(1);
        Tips tips = GameObject.Find("tips").GetComponent<Tips>();
        tips.OnPointerClick(new PointerEventData());
        // While the dialog is open, entering cell 7 is expected to leave it black. After the
        // dialog closes, the same entry turns the cell white.
        enter(level, 7);
        Assert.Equal(Color.black, cell(level, 7).color);
        GameObject.Find("Dialog").GetComponent<Dialog>().close();
        enter(level, 7);
        Assert.Equal(Color.white, cell(level, 7).color);

        // A pointer resting over the tips button is expected to make a cell entry count as no
        // move.
        Input.mousePosition = screenPoint(tips);
        enter(level, 3);
        Assert.Equal(Color.black, cell(level, 3).color);
        Input.mousePosition = Vector3.zero;
        enter(level, 3);
        Assert.Equal(Color.white, cell(level, 3).color);
    }

    [Fact]
    public void BackOverALevelLoadsHomeAndHidesThere()
    {
        Home home = null;
        start("Home", () => home = Scenes.home());
        SceneManager.LoadScene("Home");
        Host.Frame();
        Host.Frame();
        Assert.Null(GameObject.Find("Back"));
        home.loadLevel();
        Host.Frame();
        GameObject back = GameObject.Find("Back");
        Assert.NotNull(back);
        back.GetComponent<Back>().OnPointerClick(new PointerEventData());
        Host.Frame();
        Host.Frame();
        // Each scene load is recorded in loaded, so Home, Level1 and Home show the round trip.
        Assert.Equal(new[] { "Home", "Level1", "Home" }, loaded);
        Assert.Null(GameObject.Find("Back"));
        home.loadLevel();
        Host.Frame();
        // The same Back object is expected to return when a level is loaded again.
        Assert.Same(back, GameObject.Find("Back"));
    }

    [Fact]
    public void ProgressIsKeptForTheNextRun()
    {
        Level13 level = level<Level13>(12, l => l.gameObject.AddComponent<Image>());
        foreach (int i in new[] { 2, 2, 8, 9, 10, 0, 6, 11 })
            level.click(i);
        Host.Run(1.1f);
        // Stage.start sets a fresh data path, so the path is kept here and restored to read the
        // saved progress.
        string saved = Application.persistentDataPath;

        Home home = null;
        start("Home", () => home = Scenes.home());
        Application.persistentDataPath = saved;
        SceneManager.LoadScene("Home");
        Host.Frame();
        Host.Frame();
        // Solving index 12 is expected to leave Home showing level 14, with the right button
        // disabled.
        Assert.Equal("14", home.level.text);
        Assert.False(home.right.interactable);
        home.leftClick();
        home.rightClick();
        Assert.Equal("14", home.level.text);
    }
}
