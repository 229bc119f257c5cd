/// <summary>
/// Keys of CoreDataManager.m_dicNoBattleActivity, the same numbers GetNoBattleActivityCustomID
/// gives: sign-in 0, seven-day login 2, ZhaoCaiJingBao 5, QiFuJiangHun 6.
/// </summary>
public enum eActivityRewardSetType
{
    eActivityRewardSetType_DayActivePrize = 0,
    eActivityRewardSetType_LeiJiDengLu = 2,
    eActivityRewardSetType_ZhaoCaiJingBao = 5,
    eActivityRewardSetType_QiFuJiangHun = 6
}
