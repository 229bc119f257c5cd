using System;

/// <summary>
/// One player level (LvExp table): the total exp that reaches it, what it adds to the maxima and
/// the features it opens. Rows run from level 0 upwards with no gaps, because callers also index
/// the table by row position.
/// </summary>
public class StaticPlayerExp
{
	public byte m_byLv;
	public uint m_dwExp;
	public uint m_dwEnergy;
	public ushort m_wStrategy;
	public byte m_byExploreCount;
	public byte m_byMaxEquipment;
	public byte m_byMaxStrengthen;
	public bool m_bStartActivity;
	public bool m_bStartBlackMarket;
	public bool m_bStartExplore;
	public bool m_bStartGuoGuan;
	public bool m_bStartPVP;
	public bool m_bStartStrengthen;

	public StaticPlayerExp(DataRow data)
	{
		m_byLv = data.Pull(m_byLv);
		m_dwExp = data.Pull(m_dwExp);
		m_dwEnergy = data.Pull(m_dwEnergy);
		m_wStrategy = data.Pull(m_wStrategy);
		m_byExploreCount = data.Pull(m_byExploreCount);
		m_byMaxEquipment = data.Pull(m_byMaxEquipment);
		m_byMaxStrengthen = data.Pull(m_byMaxStrengthen);
		m_bStartActivity = data.Pull(m_bStartActivity);
		m_bStartBlackMarket = data.Pull(m_bStartBlackMarket);
		m_bStartExplore = data.Pull(m_bStartExplore);
		m_bStartGuoGuan = data.Pull(m_bStartGuoGuan);
		m_bStartPVP = data.Pull(m_bStartPVP);
		m_bStartStrengthen = data.Pull(m_bStartStrengthen);
	}
}
