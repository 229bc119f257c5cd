/// <summary>
/// Two ways to pay for recruiting. Diamond is 0, the default value.
/// </summary>
public enum eRecruitConsumeType
{
    eRecruitConsumeType_Diamond = 0,
    eRecruitConsumeType_FriendPoint = 1,
}
