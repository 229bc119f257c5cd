/****************************************
 * GameNoBattleActivity.cs
 * 只有客户端才会使用的游戏内活动数据
 */
using System;

/// <summary>
/// 游戏内活动数据
/// </summary>
public class GameNoBattleActivity
{
    public UInt16 m_id;
    public string m_szName;
    public string m_szDescription_1;
    public string m_szDescription_2;
    public string m_szDescription_3;
    public eActivityType m_eType;
    public int m_iMaxCount;
    /// <summary>
    /// 参数, 或者是活动开启的日期, 或者是经验加成的值
    /// </summary>
    public int m_iParams;

    /// <summary>
    /// No constructor is declared, so every field, including this array, starts at its default,
    /// null or zero, until other code sets it.
    /// </summary>
    public SingleStoreGood[] m_arrGoodInfos;
}
