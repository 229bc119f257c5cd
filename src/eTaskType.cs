/// <summary>
/// Task kinds 0 to 15, with None as 0. eTaskType_Max is 16, one past DayTaskTimes, so 16 slots
/// cover every kind from None through DayTaskTimes.
/// </summary>
public enum eTaskType
{
    eTaskType_None = 0,
    eTaskType_RecruitTimes = 1,
    eTaskType_NormalBattleTimes = 2,
    eTaskType_ActivityBattleTimes = 3,
    eTaskType_CardLvUp = 4,
    eTaskType_CardRankUp = 5,
    eTaskType_CardIntensify = 6,
    eTaskType_EquipBaptize = 7,
    eTaskType_ZhaoCaiJingBao = 8,
    eTaskType_LinQuTili = 9,
    eTaskType_ExploreTimes = 10,
    eTaskType_GuoGuanZhanJiangTimes = 11,
    eTaskType_BlackMarketBuyGoodsTimes = 12,
    eTaskType_BlackMarketRefreshTimes = 13,
    eTaskType_UseArmssymbolTimes = 14,
    eTaskType_DayTaskTimes = 15,
    eTaskType_Max = 16,
}
