/// <summary>
/// One open activity dungeon: its chapter, its ActivityBattleType as a number, and the seconds left.
/// </summary>
public class ActivityChapter
{
    public ushort m_wChapter;
    public int m_activityType;
    public int m_iTime;
}
