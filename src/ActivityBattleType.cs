/// <summary>
/// Kind of an activity stage (GameActivity.m_szActivityActivityBattle).
/// </summary>
public enum ActivityBattleType
{
    ActivityBattleType_none,
    ActivityBattleType_material,
    ActivityBattleType_card
}
