/// <summary>
/// Byte-sized guide steps numbered from 11, so the default value 0 matches no member.
/// </summary>
public enum eSoftGuide : byte
{
    none = 11,
    explore = 12,
    dungeons = 13,
    blackMarket = 14,
    guoGuanZhanJiang = 15,
    cardEquip = 16,
    cardStrengthen = 17,
    cardLegend = 18,
    cardSell = 19,
    pvp = 20,
    friends = 21,
}
