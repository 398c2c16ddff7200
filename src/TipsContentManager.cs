using UnityEngine;

/// <summary>
/// The tips text, a line a level, loaded once from Resources.
/// </summary>
public class TipsContentManager
{
    static string[] tips;

    public static void init()
    {
        if (tips != null)
            return;

        tips = Resources.Load<TextAsset>("tips").text.Split('\n');
    }

    public static string getTip(int levelIndex)
    {
        init();

        return tips[levelIndex];
    }
}
