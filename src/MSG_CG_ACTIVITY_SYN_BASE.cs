/*
 * Base for activity requests whose body is one ushort goods value. Derived requests only forward
 * their constructors here.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_SYN_BASE
/// </summary>
public abstract class MSG_CG_ACTIVITY_SYN_BASE : MSG_BASE
{
	public ushort m_wGoods;

	public MSG_CG_ACTIVITY_SYN_BASE(List<byte> _bytes) : base(_bytes) { }

	/// <summary>
	/// Builds an outgoing request; only m_wGoods is set, and it is all that GetBytes writes.
	/// </summary>
	public MSG_CG_ACTIVITY_SYN_BASE(ushort _good)
	{ 
		m_wGoods = _good;
	}
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wGoods));

		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wGoods = GetUInt16(_bytes);

	}
}
