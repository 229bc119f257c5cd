// Stand-in for the TalkingData game-analytics SDK (TDGAMission): accepts the calls, sends nothing.
public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
    }

    public static void OnCompleted(string missionId)
    {
    }

    public static void OnFailed(string missionId, string cause)
    {
    }
}
