/// <summary>
/// Kind of a store good (StaticMarketInfo.m_byGoodsType): 2 is the energy good, 8 a pay good.
/// </summary>
public enum eGoodsType
{
    eGoodsType_Energy = 2,
    GOODSTYPE_BATTE = 8
}
