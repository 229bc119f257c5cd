/// <summary>
/// Achievement message subtype; its one value, 6, fits in a byte.
/// </summary>
public enum eAchievementSTC : byte
{
    eAchievementSTC_GetprizeRes = 6,
}
