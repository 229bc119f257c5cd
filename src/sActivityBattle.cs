/*
 * One activity battle entry: a ushort battle ID followed by a one-byte parameter. Init reads them
 * back in the order GetBytes writes them.
 */
using System.Collections.Generic;


/// <summary>
/// 结构sActivityBattle
/// </summary>
public class sActivityBattle : MSG_BASE
{
	public ushort m_wActivityBattleID;
	public byte m_iParam;
	
	public sActivityBattle(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wActivityBattleID));
		bytes.Add(this.m_iParam);
	
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wActivityBattleID = GetUInt16(_bytes);
		this.m_iParam = GetByte(_bytes);
	}
}
