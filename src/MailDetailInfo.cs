/*
 * Holds one mail's ID, title, body and two flag values, and turns them into bytes and back.
 * GetBytes writes the fields in the same order Init reads them from the list.
 */
using System.Collections.Generic;

public class MailDetailInfo : MSG_BASE
{
	public uint m_dwMailID;

	public string m_szTitle;

	public string m_szContent;

	public bool m_bReadFlag;

	public bool m_bGetPrize;

	public MailDetailInfo(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(GetBytes(m_dwMailID));
		// The title and the content are each bounded by their own CONST_DATA limit, so the sender
		// and the reader must use the same limits for the fields after them to line up.
		list.AddRange(GetBytes(m_szTitle, CONST_DATA.MAX_MAIL_TITLE_LEN));
		list.AddRange(GetBytes(m_szContent, CONST_DATA.MAX_MAIL_CONTENT_LEN));
		list.AddRange(GetBytes(m_bReadFlag));
		list.AddRange(GetBytes(m_bGetPrize));
		return list.ToArray();
	}

	protected override void Init(List<byte> _bytes)
	{
		m_dwMailID = GetUInt32(_bytes);
		m_szTitle = GetString(_bytes, CONST_DATA.MAX_MAIL_TITLE_LEN);
		m_szContent = GetString(_bytes, CONST_DATA.MAX_MAIL_CONTENT_LEN);
		m_bReadFlag = GetBool(_bytes);
		m_bGetPrize = GetBool(_bytes);
	}
}
