// Stand-in for the TalkingData game-analytics SDK (TalkingDataGA): accepts the calls, sends nothing.
using System.Collections.Generic;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channel)
    {
    }

    public static void OnEnd()
    {
    }

    public static void OnEvent(string eventId, Dictionary<string, object> eventData)
    {
    }
}
