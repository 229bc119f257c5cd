/// <summary>
/// The stored values are 0 and 1, not the counts the names One and Ten suggest.
/// </summary>
public enum eRecruitCardType
{
    eRecruitCardType_One = 0,
    eRecruitCardType_Ten = 1,
}
