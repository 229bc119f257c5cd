/*
 * Reads one VIP level row into public fields in column order. GateConnection indexes the loaded
 * levels by the player's VIP level. When it sells a PvP attempt, it compares the day's buy count
 * with m_byCanBuyPVPTimes of that level.
 */
using System;

/// <summary>
/// One VIP level (VIP table, rows for levels 0 to 15 in order): the total recharge that reaches it
/// and the extras it grants.
/// </summary>
public class StaticPlayerVIP
{
	public byte m_byVIPLv;
	public uint m_dwRMB;
	public uint m_dwEnergy;
	public ushort m_wStrategy;
	public ushort m_wCardInventoryNum;
	public bool m_bAI;
	public byte m_byActivityBattleSweepDifficulty;
	public byte m_byBattleSweepCount;
	public byte m_byBlackMarketCount;
	/// <summary>
	/// A purchase is refused once the day's buy count reaches this value: with 2 here, counts 0 and
	/// 1 pass, so the third purchase of the day is refused.
	/// </summary>
	public byte m_byCanBuyPVPTimes;
	public byte m_byExploreCount;
	public byte m_byFuBenBattleTimes;
	public byte m_byGuoGuanZhanJiangTimes;
	public byte m_byQiFuJiangHunTimes;
	public byte m_byStoreEnergyCount;
	public byte m_byZhaoCaiJinBaoTimes;

	public StaticPlayerVIP(DataRow data)
	{
		// Values are taken by position, so these calls must keep the table's column order.
		m_byVIPLv = data.Pull(m_byVIPLv);
		m_dwRMB = data.Pull(m_dwRMB);
		m_dwEnergy = data.Pull(m_dwEnergy);
		m_wStrategy = data.Pull(m_wStrategy);
		m_wCardInventoryNum = data.Pull(m_wCardInventoryNum);
		m_bAI = data.Pull(m_bAI);
		m_byActivityBattleSweepDifficulty = data.Pull(m_byActivityBattleSweepDifficulty);
		m_byBattleSweepCount = data.Pull(m_byBattleSweepCount);
		m_byBlackMarketCount = data.Pull(m_byBlackMarketCount);
		m_byCanBuyPVPTimes = data.Pull(m_byCanBuyPVPTimes);
		m_byExploreCount = data.Pull(m_byExploreCount);
		m_byFuBenBattleTimes = data.Pull(m_byFuBenBattleTimes);
		m_byGuoGuanZhanJiangTimes = data.Pull(m_byGuoGuanZhanJiangTimes);
		m_byQiFuJiangHunTimes = data.Pull(m_byQiFuJiangHunTimes);
		m_byStoreEnergyCount = data.Pull(m_byStoreEnergyCount);
		m_byZhaoCaiJinBaoTimes = data.Pull(m_byZhaoCaiJinBaoTimes);
	}
}
