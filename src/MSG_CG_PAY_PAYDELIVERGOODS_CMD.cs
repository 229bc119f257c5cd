/*
 * Carries a payment order serial followed by an immediate item grant. Init reads the two in the
 * same order GetBytes writes them.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_PAY_PAYDELIVERGOODS_CMD
/// </summary>
public class MSG_CG_PAY_PAYDELIVERGOODS_CMD : MSG_BASE
{
	public string m_szPayOrderSerial;
	public sGiveItemPacket_Immediately m_sGiveItemPacket_Immediately;
	
	public MSG_CG_PAY_PAYDELIVERGOODS_CMD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		// CONST_DATA.PAY_ORDER_SERIAL_MAX is passed both here and to GetString in Init, so both
		// sides must use the same bound for the grant that follows to be read from the right
		// place.
		bytes.AddRange(GetBytes(this.m_szPayOrderSerial, CONST_DATA.PAY_ORDER_SERIAL_MAX));
		bytes.AddRange(this.m_sGiveItemPacket_Immediately.GetBytes());
		
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_szPayOrderSerial = GetString(_bytes, CONST_DATA.PAY_ORDER_SERIAL_MAX);
		this.m_sGiveItemPacket_Immediately = new sGiveItemPacket_Immediately(_bytes);
	}
}
