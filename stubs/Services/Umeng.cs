// Stand-in for the Umeng analytics service, which can't be had here: keeps each start and event in order
// in log, where a test can read them, and writes them to the console. No network.
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> log = new List<string>();

        public static void Start(string channelId)
        {
            keep("start " + channelId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            keep("event " + eventId + " " + string.Join(",", attributes.Select(a => a.Key + "=" + a.Value)));
        }

        static void keep(string entry)
        {
            log.Add(entry);
            UnityEngine.Debug.Log("Umeng: " + entry);
        }
    }
}
