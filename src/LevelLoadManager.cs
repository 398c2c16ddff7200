using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the levels: level index i is the scene "Level" + (i + 1); after the last level comes the end
/// screen.
/// </summary>
public class LevelLoadManager
{
    public const int levelCount = 30;

    public static void loadLevel(int index)
    {
        Data.setLevelCurrent(index);

        SceneManager.LoadScene("Level" + (index + 1));
    }

    public static void nextLevel()
    {
        int next = Data.getLevelCurrent() + 1;

        // The best level is the highest index the player may step to, never past the last level.
        if (next > Data.getLevelBest())
            Data.setLevelBest((int)Mathf.Min(next, levelCount - 1));

        if (next == levelCount)
        {
            SceneManager.LoadScene("ToBeContiue");
            return;
        }

        loadLevel(next);
    }
}
