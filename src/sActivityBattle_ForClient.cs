/*
 * Client-side battle activity: the base activity ID followed by exactly six sActivityBattle
 * entries.
 */
using System.Collections.Generic;


/// <summary>
/// 结构sActivityBattle_ForClient
/// </summary>
public class sActivityBattle_ForClient : sBaseActivity
{
	public sActivityBattle[] m_arrBattles;

	public sActivityBattle_ForClient(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(base.GetBytes());
		// Six is fixed in code and not sent, so m_arrBattles must hold at least six entries and
		// both sides must agree on the count.
		for (int i = 0; i < 6; i++)
			bytes.AddRange(m_arrBattles[i].GetBytes());
		
		return	bytes.ToArray();
	}
	
	
	protected override void Init(List<byte> _bytes)
	{
		// The base ID is read first because GetBytes writes it before the battles.
		base.Init(_bytes);
		m_arrBattles = new sActivityBattle[6];
		for (int i = 0; i < 6; i++)
			m_arrBattles[i] = new sActivityBattle(_bytes);
	}
}
