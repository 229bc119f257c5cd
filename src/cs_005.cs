/*
 * Defines the card and equipment messages for recruiting, devouring, intensifying, ranking up,
 * selling, baptizing and evolving. Each request carries ids, positions or enum choices. Each reply
 * carries the changed card slot, item slot or equipment stream as a nested record parsed from the
 * same byte list. Init must read fields in exactly the order GetBytes writes them, because nothing
 * on the wire marks where one field ends. The NAK classes add nothing to CG_RESULT_MSG_BASE.
 */
using System.Collections.Generic;

public class MSG_CG_ITEM_CARDRECRUIT_SYN : MSG_BASE {
	public eRecruitCardType m_eRecruitCardType;				//卡牌类型
	public eRecruitConsumeType m_eRecruitConsumeType;			//消费类型
	public bool m_bIsNothing;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDRECRUIT_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// Builds the outgoing recruit request; the three arguments are copied straight into the fields
	/// that GetBytes writes.
	/// </summary>
	public MSG_CG_ITEM_CARDRECRUIT_SYN (eRecruitCardType _rType, eRecruitConsumeType _cType, bool _isNothing) {
		m_eRecruitCardType = _rType;
		m_eRecruitConsumeType = _cType;
		m_bIsNothing = _isNothing;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes((int)m_eRecruitCardType));
		bytes.AddRange(GetBytes((int)m_eRecruitConsumeType));
		bytes.AddRange(GetBytes(m_bIsNothing));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_eRecruitCardType             = (eRecruitCardType)GetInt32(_bytes);
		m_eRecruitConsumeType          = (eRecruitConsumeType)GetInt32(_bytes);
		m_bIsNothing         	  	= GetBool(_bytes);
	} 
}
/// <summary>
/// Recruit reply: two 64-bit time values, diamond time before friend point time, followed by the
/// nested recruit packet.
/// </summary>
public class MSG_CG_ITEM_CARDRECRUIT_ACK : MSG_BASE {

	public long m_tDiamondTime;
	public long m_tFriendPointTime;
	public sGiveItemPacket_Recruit m_Recruit;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDRECRUIT_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_tDiamondTime));
		bytes.AddRange(GetBytes(m_tFriendPointTime));
		// m_Recruit must be set before GetBytes, or the call on null throws.
		bytes.AddRange(m_Recruit.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_tDiamondTime = GetInt64(_bytes);
		m_tFriendPointTime = GetInt64(_bytes);
		m_Recruit = new sGiveItemPacket_Recruit(_bytes);
	} 
}
public class MSG_CG_ITEM_CARDRECRUIT_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDRECRUIT_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_ITEM_CARDDEVOUR_SYN : MSG_BASE {

	public ushort m_wTargetPos;			//卡牌ID
	public uint m_dwNeedItemCode;		//需要道具ID
	public ushort m_wNeedItemNum;			//数量

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDDEVOUR_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// _num defaults to 1, so callers that pass only the target and item code send a quantity of
	/// one.
	/// </summary>
	public MSG_CG_ITEM_CARDDEVOUR_SYN (ushort _target, uint _itemCode, ushort _num = 1) {
		m_wTargetPos = _target;
		m_dwNeedItemCode = _itemCode;
		m_wNeedItemNum = _num;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_wTargetPos));
		bytes.AddRange(GetBytes(m_dwNeedItemCode));
		bytes.AddRange(GetBytes(m_wNeedItemNum));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
		m_dwNeedItemCode             = GetUInt32(_bytes);
		m_wNeedItemNum             = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Devour reply: its only payload is the updated card slot, parsed entirely by CARDSLOTEX.
/// </summary>
public class MSG_CG_ITEM_CARDDEVOUR_ACK : MSG_BASE {

	public CARDSLOTEX m_cardLotex;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDDEVOUR_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(m_cardLotex.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_cardLotex = new CARDSLOTEX(_bytes);
	} 
}
public class MSG_CG_ITEM_CARDDEVOUR_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDDEVOUR_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
/// <summary>
/// Intensify request: a single unsigned 16-bit card position, the same layout as the rank-up and
/// sell requests.
/// </summary>
public class MSG_CG_ITEM_CARDINTENSIFY_SYN : MSG_BASE {
	public ushort m_wTargetPos;			//卡牌ID

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDINTENSIFY_SYN (List<byte> _bytes) : base(_bytes) {

	}
	public MSG_CG_ITEM_CARDINTENSIFY_SYN (ushort _pos) {
		m_wTargetPos = _pos;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_wTargetPos));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Intensify reply: the updated card slot as its only payload.
/// </summary>
public class MSG_CG_ITEM_CARDINTENSIFY_ACK : MSG_BASE {

	public CARDSLOTEX m_CardSlot;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDINTENSIFY_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(m_CardSlot.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_CardSlot = new CARDSLOTEX(_bytes);
	} 
}
public class MSG_CG_ITEM_CARDINTENSIFY_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDINTENSIFY_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
/// <summary>
/// Rank-up request: a single unsigned 16-bit card position.
/// </summary>
public class MSG_CG_ITEM_CARDRANKUP_SYN : MSG_BASE {
	public ushort m_wTargetPos;			//卡牌ID

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDRANKUP_SYN (List<byte> _bytes) : base(_bytes) {

	}
	public MSG_CG_ITEM_CARDRANKUP_SYN (ushort _target) {
		m_wTargetPos = _target;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_wTargetPos));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Rank-up reply: the updated card slot as its only payload.
/// </summary>
public class MSG_CG_ITEM_CARDRANKUP_ACK : MSG_BASE {

	public CARDSLOTEX m_CardSlot;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDRANKUP_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(m_CardSlot.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_CardSlot = new CARDSLOTEX(_bytes);
	} 
}
public class MSG_CG_ITEM_CARDRANKUP_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDRANKUP_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
/// <summary>
/// Sell request: a single unsigned 16-bit card position.
/// </summary>
public class MSG_CG_ITEM_CARDSELL_SYN : MSG_BASE {
	public ushort m_wTargetPos;			//卡牌ID

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDSELL_SYN (List<byte> _bytes) : base(_bytes) {

	}
	public MSG_CG_ITEM_CARDSELL_SYN (ushort _pos) {
		m_wTargetPos = _pos;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_wTargetPos));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Sell reply: money and soul point as unsigned 32-bit values, then the nested item slot.
/// </summary>
public class MSG_CG_ITEM_CARDSELL_ACK : MSG_BASE {

	public uint m_dwMoney;
	public uint m_dwSoulPoint;
	public ITEMSLOTEX m_ItemSlot;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDSELL_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_dwMoney));
		bytes.AddRange(GetBytes(m_dwSoulPoint));
		// The item slot follows both numbers, so ITEMSLOTEX parses only what is left after them.
		// m_ItemSlot must be set before this call, or the call on null throws.
		bytes.AddRange(m_ItemSlot.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_dwMoney             = GetUInt32(_bytes);
		m_dwSoulPoint			= GetUInt32(_bytes);
		m_ItemSlot			= new ITEMSLOTEX(_bytes);
	} 
}
public class MSG_CG_ITEM_CARDSELL_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDSELL_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_ITEM_EQUIPBAPTIZE_SYN : MSG_BASE {
	public ushort m_wTargetPos;			
	public ushort m_wEquipPos;
	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_EQUIPBAPTIZE_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// Builds the baptize request from a target position and an equipment position, written in that
	/// order.
	/// </summary>
	public MSG_CG_ITEM_EQUIPBAPTIZE_SYN (ushort _tarPos, ushort _eiopPos) {
		m_wTargetPos = _tarPos;
		m_wEquipPos = _eiopPos;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_wTargetPos));
		bytes.AddRange(GetBytes(m_wEquipPos));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
		m_wEquipPos             = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Baptize reply: it repeats the target and equipment positions ahead of the resulting equipment
/// stream, so the receiver can tell which slot the stream belongs to.
/// </summary>
public class MSG_CG_ITEM_EQUIPBAPTIZE_ACK : MSG_BASE {
	public ushort m_wTargetPos;
	public ushort m_wEquipPos;
	public EQUIPSTREAMEX m_ItemStream;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_EQUIPBAPTIZE_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_wTargetPos));
		bytes.AddRange(GetBytes(m_wEquipPos));
		bytes.AddRange(m_ItemStream.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wTargetPos             = GetUInt16(_bytes);
		m_wEquipPos				= GetUInt16(_bytes);
		// Parsed last, after both positions, so EQUIPSTREAMEX reads from the list only after those
		// two values are taken.
		m_ItemStream				= new EQUIPSTREAMEX(_bytes);
	} 
}
public class MSG_CG_ITEM_EQUIPBAPTIZE_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_EQUIPBAPTIZE_NAK (List<byte> _bytes) : base(_bytes) {
	}
}

/// <summary>
/// Evolve command, built here only from received bytes. Its whole payload is the evolved card slot.
/// </summary>
public class MSG_CG_ITEM_CARDEVOLVE_CMD : MSG_BASE {

	public CARDSLOTEX m_CardSlot;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_ITEM_CARDEVOLVE_CMD (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(m_CardSlot.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_CardSlot = new CARDSLOTEX(_bytes);
	} 
}
/// <summary>
/// Adds no fields; all of its content is parsed by CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CG_ITEM_CARDEVOLVE_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_ITEM_CARDEVOLVE_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
