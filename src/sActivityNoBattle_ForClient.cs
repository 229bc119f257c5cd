/*
 * Client-side activity without battles: the base activity ID, a signed int parameter, and a fixed
 * run of CONST_DATA.MAX_ACTIVITYGOODS_COUNT reward packs.
 */
using System.Collections.Generic;


/// <summary>
/// 结构sActivityNoBattle_ForClient
/// </summary>
public class sActivityNoBattle_ForClient : sBaseActivity
{
	public int m_iParam;
	public sGoodsBuyPack[] m_arrActivityRewards;

	public sActivityNoBattle_ForClient(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(base.GetBytes());
		bytes.AddRange(GetBytes(this.m_iParam));
		// The reward count is a constant and is not sent, so m_arrActivityRewards must hold at
		// least that many entries.
		for (int i = 0; i < CONST_DATA.MAX_ACTIVITYGOODS_COUNT; i++)
			bytes.AddRange(m_arrActivityRewards[i].GetBytes());
		
		return	bytes.ToArray();
	}
	
	
	protected override void Init(List<byte> _bytes)
	{
		// The base ID comes first, matching the order GetBytes writes, and is followed by the int
		// parameter and then the packs.
		base.Init(_bytes);
		m_iParam = GetInt32(_bytes);
		m_arrActivityRewards = new sGoodsBuyPack[CONST_DATA.MAX_ACTIVITYGOODS_COUNT];
		for (int i = 0; i < CONST_DATA.MAX_ACTIVITYGOODS_COUNT; i++)
			m_arrActivityRewards[i] = new sGoodsBuyPack(_bytes);
	}
}
