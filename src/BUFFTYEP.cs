/// <summary>
/// Which stat a Buff changes; same order as CaptainSkillAttributeType (without its None and
/// BlockValue).
/// </summary>
public enum BUFFTYEP
{
    ATTACK,
    SPEED,
    HP,
    CRITICAL,
    CRITICALVALUE,
    BLOCK
}
