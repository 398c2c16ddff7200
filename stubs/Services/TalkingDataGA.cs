// Stand-in for the TalkingData game analytics service, which can't be had here: keeps each start and
// event in order in log, where a test can read them, and writes them to the console. No network.
using System.Collections.Generic;
using System.Linq;

public class TalkingDataGA
{
    public static readonly List<string> log = new List<string>();

    public static void OnStart(string channelId)
    {
        keep("start " + channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        keep("event " + actionId + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    static void keep(string entry)
    {
        log.Add(entry);
        UnityEngine.Debug.Log("TalkingData: " + entry);
    }
}
