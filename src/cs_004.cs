/*
 * Defines the store messages for the black market and one other shop purchase, each written field
 * by field in GetBytes and read back in the same order in Init. Requests carry at most a goods id.
 * The black market replies carry the refresh flag or the bought goods id, followed by a nested
 * packet that parses and writes its own part of the same byte list.
 */
using System.Collections.Generic;

/// <summary>
/// Carries no fields: GetBytes returns an empty array and Init reads nothing, so the message type
/// alone asks for the refresh.
/// </summary>
public class MSG_CG_STORE_REFRESHBLACKMARKET_SYN : MSG_BASE {
	#region struct变量{get;set;}

	#endregion
	public MSG_CG_STORE_REFRESHBLACKMARKET_SYN (List<byte> _bytes) : base(_bytes) {
	}
	public MSG_CG_STORE_REFRESHBLACKMARKET_SYN () {	
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
	} 
}
public class MSG_CG_STORE_REFRESHBLACKMARKET_ACK : MSG_BASE {

	public bool m_bRefreshTime;
	public BlackMarketForPacket m_BlackMarketForPacket;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_STORE_REFRESHBLACKMARKET_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_bRefreshTime));
		// The flag comes before the market data, so BlackMarketForPacket starts parsing right
		// after the flag. m_BlackMarketForPacket must be set before this call, or the call on null
		// throws.
		bytes.AddRange(m_BlackMarketForPacket.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
		m_bRefreshTime = GetBool(_bytes);
		m_BlackMarketForPacket = new BlackMarketForPacket(_bytes);
	} 
}
public class MSG_CG_STORE_REFRESHBLACKMARKET_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_STORE_REFRESHBLACKMARKET_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_STORE_BUYBLACKMARKET_SYN : MSG_BASE {
	public ushort m_wGoodsID;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_STORE_BUYBLACKMARKET_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// Builds the outgoing purchase request from a goods id; the wire form is that single unsigned
	/// 16-bit value.
	/// </summary>
	public MSG_CG_STORE_BUYBLACKMARKET_SYN (ushort wGoodsID) {
		m_wGoodsID = wGoodsID;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_wGoodsID));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wGoodsID = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Reply to a black market purchase: the goods id, then the nested item packet, in the same order
/// in both methods.
/// </summary>
public class MSG_CG_STORE_BUYBLACKMARKET_ACK : MSG_BASE {

	public ushort m_wGoods;      //购买的物品ID
	public sGiveItemPacket_BuyBlackMarket m_BuyBlackMarketForPacket;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_STORE_BUYBLACKMARKET_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_wGoods));
		bytes.AddRange(m_BuyBlackMarketForPacket.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
		m_wGoods = GetUInt16(_bytes);
		m_BuyBlackMarketForPacket = new sGiveItemPacket_BuyBlackMarket(_bytes);
	} 
	
}
public class MSG_CG_STORE_BUYBLACKMARKET_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_STORE_BUYBLACKMARKET_NAK (List<byte> _bytes) : base(_bytes) {
	}
}

/// <summary>
/// Same wire form as the black market purchase request: a single unsigned 16-bit goods id, with no
/// other fields.
/// </summary>
public class MSG_CG_STORE_BUYGUOGUANZHANJIANG_SYN : MSG_BASE {
	public ushort m_wGoodsID;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_STORE_BUYGUOGUANZHANJIANG_SYN (List<byte> _bytes) : base(_bytes) {

	}
	public MSG_CG_STORE_BUYGUOGUANZHANJIANG_SYN (ushort wGoodsID) {
		m_wGoodsID = wGoodsID;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_wGoodsID));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_wGoodsID = GetUInt16(_bytes);
	} 
}
/// <summary>
/// Adds no fields; all of its content is parsed by CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
