/// <summary>
/// A card attribute, as equipment and swallow items name it in their item rows.
/// </summary>
public enum ATTR_TYPE
{
    eATTR_NONE,
    eATTR_HP,
    eATTR_ATTACK,
    eATTR_SPEED,
    eATTR_CRITICAL_RATIO,
    eATTR_CRITICAL_VALUE,
    eATTR_BLOCK_RATIO,
    eATTR_BLOCK_VALUE
}
