using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs so it outlasts a run. Both levels start at 0.
/// </summary>
public class Data
{
    public static int getLevelCurrent()
    {
        return PlayerPrefs.GetInt("levelCurrent", 0);
    }

    public static void setLevelCurrent(int index)
    {
        PlayerPrefs.SetInt("levelCurrent", index);
    }

    public static int getLevelBest()
    {
        return PlayerPrefs.GetInt("levelBest", 0);
    }

    public static void setLevelBest(int index)
    {
        PlayerPrefs.SetInt("levelBest", index);
    }
}
