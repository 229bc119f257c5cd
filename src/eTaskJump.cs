/// <summary>
/// Byte-sized jump targets for a task, 0 to 15, with None as 0. From 1 to 15 each number lines up
/// with the eTaskType member that has the same value, for example Recruit 1 with RecruitTimes 1 and
/// FinishTask 15 with DayTaskTimes 15.
/// </summary>
public enum eTaskJump : byte
{
    eTaskJump_None = 0,
    eTaskJump_Recruit = 1,
    eTaskJump_NormalChapter = 2,
    eTaskJump_ActivityChapter = 3,
    eTaskJump_GeneralUpLevel = 4,
    eTaskJump_GeneralAdvance = 5,
    eTaskJump_GeneralIntensify = 6,
    eTaskJump_Generalbaptize = 7,
    eTaskJump_AmasFortunes = 8,
    eTaskJump_GetPower = 9,
    eTaskJump_Explore = 10,
    eTaskJump_GuoGuanZhanJiang = 11,
    eTaskJump_BlackMarketBuy = 12,
    eTaskJump_BlackMarkeRefresh = 13,
    eTaskJump_UsePack = 14,
    eTaskJump_FinishTask = 15,
}
