/*
 * Defines the PVP request, reply and failure messages and the records nested in them. Each class
 * turns its public fields into a byte array in GetBytes and fills them back from a byte list in
 * Init. GetBytes appends fields one after another. Init reads them in the same order from the one
 * list it is given, and passes that same list to the constructors of nested records such as
 * sPlayerPVPBattleArray, sPVPRankingInfo and CARDSTREAMEX, so the order of calls alone fixes the
 * wire layout. A field added, removed or reordered in one method has to change the same way in the
 * other.
 */
using System.Collections.Generic;

/// <summary>
/// Reply to choosing an enemy, built here only from received bytes. Its layout is the position
/// index, then the flag, then the whole battle array.
/// </summary>
public class MSG_CG_PVP_CHOOSEENEMY_ACK : MSG_BASE {
	public ushort m_dwPosIndex;
	public bool m_bIsHave;
	public sPlayerPVPBattleArray m_sPlayerPVPBattleArray;
	#region struct变量{get;set;}

	#endregion
	//----------------------------------------------------
	public MSG_CG_PVP_CHOOSEENEMY_ACK(List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_dwPosIndex));
		bytes.AddRange(GetBytes(m_bIsHave));
		// The battle array is written whatever m_bIsHave holds, so m_sPlayerPVPBattleArray must be
		// set before GetBytes, or the call on null throws.
		bytes.AddRange(m_sPlayerPVPBattleArray.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_dwPosIndex    = GetUInt16(_bytes);
		m_bIsHave		= GetBool(_bytes);
		// Read without checking m_bIsHave, so the sender must always include a full battle array
		// after the flag, even when the flag is false.
		m_sPlayerPVPBattleArray = new sPlayerPVPBattleArray(_bytes);
	}
}
/// <summary>
/// Adds no fields; all of its content is parsed by CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CG_PVP_CHOOSEENEMY_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_PVP_CHOOSEENEMY_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_PVP_OVERBATTLE_SYN : MSG_BASE {

	public bool m_bWin;			// 胜利失败

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_OVERBATTLE_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// Used to build an outgoing message directly from a result, without parsing any bytes.
	/// </summary>
	public MSG_CG_PVP_OVERBATTLE_SYN (bool bWin) {
		m_bWin = bWin;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(GetBytes(m_bWin));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_bWin = GetBool(_bytes);
	} 
}
/// <summary>
/// The whole payload is one nested reward packet, which sGiveItemPacket_PVP parses from the list
/// and writes back.
/// </summary>
public class MSG_CG_PVP_OVERBATTLE_ACK : MSG_BASE {

	public sGiveItemPacket_PVP m_sGiveItemPacket_PVP;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_OVERBATTLE_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.AddRange(m_sGiveItemPacket_PVP.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
		m_sGiveItemPacket_PVP = new sGiveItemPacket_PVP(_bytes);
	} 
}
/// <summary>
/// Carries no fields: GetBytes returns an empty array and Init reads nothing, so the message type
/// alone makes the request.
/// </summary>
public class MSG_CG_PVP_BUYCOUNT_SYN : MSG_BASE {
	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_BUYCOUNT_SYN (List<byte> _bytes) : base(_bytes) {
	}
	public MSG_CG_PVP_BUYCOUNT_SYN () {	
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
public class MSG_CG_PVP_BUYCOUNT_ACK : MSG_BASE {

	public byte m_byBuyCount;       // 购买次数
	public byte m_byLeftPVPCount;      // 剩余次数

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_BUYCOUNT_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中
		bytes.Add(m_byBuyCount);
		// Each count is one raw byte, so it ranges from 0 to 255. Init reads the buy count first
		// and the remaining count second, matching this order.
		bytes.Add(m_byLeftPVPCount);
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_byBuyCount     = GetByte(_bytes);
		m_byLeftPVPCount	 = GetByte(_bytes);
	} 
}
public class MSG_CG_PVP_BUYCOUNT_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_PVP_BUYCOUNT_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN : MSG_BASE {

	public byte m_byPVEPos;			// PVE位置
	public bool m_bWin;				// 挑战是否胜利

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN (List<byte> _bytes) : base(_bytes) {

	}
	/// <summary>
	/// Builds the outgoing request; Init is not involved on this path.
	/// </summary>
	public MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN (byte byPVEPos, bool bWin) {
		m_byPVEPos = byPVEPos;
		m_bWin = bWin;
	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.Add(m_byPVEPos);
		// The position goes out as a single raw byte and the result flag through the base helper.
		// Init reads them back in this same order.
		bytes.AddRange(GetBytes(m_bWin));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_byPVEPos                = GetByte(_bytes);
		m_bWin	= GetBool(_bytes);
	} 
}
public class MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK : MSG_BASE {

	public byte m_byLeftCount;			// PVE剩余次数
	public sGiveItemPacket_PVP m_sGiveItemPacket_PVP;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.Add(m_byLeftCount);
		// The count byte comes before the nested packet, so sGiveItemPacket_PVP starts parsing
		// right after that single byte.
		bytes.AddRange(m_sGiveItemPacket_PVP.GetBytes());
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_byLeftCount             = GetByte(_bytes);
		m_sGiveItemPacket_PVP	= new sGiveItemPacket_PVP(_bytes);
	} 
}
public class MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
public class MSG_CG_PVP_PVP_RANKING_SYN : MSG_BASE {
	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_PVP_RANKING_SYN (List<byte> _bytes) : base(_bytes) {
	}
	public MSG_CG_PVP_PVP_RANKING_SYN () {	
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
/// <summary>
/// Ranking reply: the caller's own ranking, a one-byte entry count, then that many ranking records
/// back to back, with no size for each record.
/// </summary>
public class MSG_CG_PVP_PVP_RANKING_ACK : MSG_BASE {

	public uint m_dwYourRanking;
	public byte m_byCount;					// 数量
	public sPVPRankingInfo[] m_sPVPRankingInfo;

	#region struct变量{get;set;}

	#endregion
	public MSG_CG_PVP_PVP_RANKING_ACK (List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_dwYourRanking));
		bytes.Add(m_byCount);
		// The loop runs on m_byCount, not on the array length, so the array must hold at least
		// m_byCount entries. For example, with a count of 0 only the ranking and the count byte
		// are written, and with a count of 3 the first three records follow them.
		for(int i = 0;i < m_byCount;i++) {
			bytes.AddRange(m_sPVPRankingInfo[i].GetBytes());
		}
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
		m_dwYourRanking = GetUInt32(_bytes);
		m_byCount	= GetByte(_bytes);
		// The array is sized from the received count, so it holds 0 to 255 entries. A count of
		// zero gives an empty array, not null.
		m_sPVPRankingInfo	= new sPVPRankingInfo[m_byCount];
		for(int i = 0;i < m_byCount;i++) {
			m_sPVPRankingInfo[i]	= new sPVPRankingInfo(_bytes);
		}
	} 
}
public class MSG_CG_PVP_PVP_RANKING_NAK : CG_RESULT_MSG_BASE {

	public MSG_CG_PVP_PVP_RANKING_NAK (List<byte> _bytes) : base(_bytes) {
	}
}
/// <summary>
/// Player summary record, written in the order name, ranking, icon, attack, char id, and read back
/// in that order.
/// </summary>
public class sPVPPlayerInfo : MSG_BASE {

	public string m_szName; 			// 名字 
	public ushort m_dwRanking; 			// 排名 
	public uint m_dwIcon; 				// 头像（同自己）
	public uint m_dwAttack; 			// 恭喜你打败某某

	public uint m_dwCharID;

	#region struct变量{get;set;}

	#endregion
	public	sPVPPlayerInfo(List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_szName,CONST_DATA.MAX_NICKNAME));
		bytes.AddRange(GetBytes(m_dwRanking));
		bytes.AddRange(GetBytes(m_dwIcon));
		bytes.AddRange(GetBytes(m_dwAttack));
		bytes.AddRange(GetBytes(m_dwCharID));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_szName             = GetString(_bytes,CONST_DATA.MAX_NICKNAME);
		m_dwRanking          = GetUInt16(_bytes);
		m_dwIcon             = GetUInt32(_bytes);
		m_dwAttack           = GetUInt32(_bytes);
		m_dwCharID           = GetUInt32(_bytes);
	} 
}
/// <summary>
/// A fixed run of card streams with no count on the wire; the slot count comes only from
/// CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT on both ends.
/// </summary>
public class sPlayerPVPBattleArray : MSG_BASE {
	public CARDSTREAMEX[] m_arrPlayerPVPBattleArray;	

	#region struct变量{get;set;}

	#endregion
	public	sPlayerPVPBattleArray(List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// The count must match the reader; an array holding fewer than three entries throws here.
		for(int i =0;i<CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT;i++) {
			bytes.AddRange(m_arrPlayerPVPBattleArray[i].GetBytes());
		}
		// 将各字段内容添加到bytes[]中
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身
		m_arrPlayerPVPBattleArray = new CARDSTREAMEX[CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT];
		// Every slot is always parsed in turn, so the sender must supply exactly that many card
		// streams, one after another.
		for(int i =0;i<CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT;i++) {
			m_arrPlayerPVPBattleArray[i] = new CARDSTREAMEX(_bytes);
		}
	} 
}
/// <summary>
/// Ranking entry. The nested card stream sits between the level and the fighting value, so
/// m_dwFighting and m_wPVPRanking are read only after CARDSTREAMEX has consumed its share of the
/// list.
/// </summary>
public class sPVPRankingInfo : MSG_BASE {
	public uint m_dwCharID;
	public string m_szNickName;
	public byte m_byLevel;
	public CARDSTREAMEX m_CardStream;
	public uint m_dwFighting;
	public ushort m_wPVPRanking;

	#region struct变量{get;set;}

	#endregion
	public	sPVPRankingInfo(List<byte> _bytes) : base(_bytes) {

	}
	//----------------------------------------------------
	public override byte[] GetBytes() {
		var bytes = new List<byte>();
		// 将各字段内容添加到bytes[]中

		bytes.AddRange(GetBytes(m_dwCharID));
		bytes.AddRange(GetBytes(m_szNickName,CONST_DATA.MAX_NICKNAME));
		bytes.Add(m_byLevel);
		bytes.AddRange(m_CardStream.GetBytes());
		bytes.AddRange(GetBytes(m_dwFighting));
		bytes.AddRange(GetBytes(m_wPVPRanking));
		return bytes.ToArray();
	}
	//----------------------------------------------------
	protected override void Init(List<byte> _bytes) {
		// 用提供的byte[]初始化自身

		m_dwCharID           = GetUInt32(_bytes);
		m_szNickName         = GetString(_bytes,CONST_DATA.MAX_NICKNAME);
		m_byLevel            = GetByte(_bytes);
		m_CardStream        = new CARDSTREAMEX(_bytes);
		m_dwFighting         = GetUInt32(_bytes);
		m_wPVPRanking        = GetUInt16(_bytes);
	} 
}
