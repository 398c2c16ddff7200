using UnityEngine;

/// <summary>
/// Starts the analytics services once a run with the game's channel, read from Resources.
/// </summary>
public class ChannelManager
{
    static bool started = false;

    public static void start()
    {
        if (started)
            return;

        started = true;

        string channel = Resources.Load<TextAsset>("channel").text.Trim();

        Umeng.Analytics.Start(channel);
        TalkingDataGA.OnStart(channel);
    }
}
