/*
 * Messages for fetching the prestige reinforcement list. The request has no payload, and the
 * failure reply reuses the result base. The success reply writes a count byte and then that many
 * WeiWangReinforcement records. Each record holds a character ID, a nickname fixed at
 * CONST_DATA.MAX_NICKNAME, a nested CARDSTREAMEX and a VIP byte. Unlike Reinforcement it has no
 * reinforcement count or friend-point field, so the two record types are not interchangeable on
 * the wire.
 */
using System.Collections.Generic;

// Game Server to Client : 增援玩家

//增援玩家结构块
public class WeiWangReinforcement:MSG_BASE
{
    public WeiWangReinforcement(List<byte> _bytes):base(_bytes){}

    //威望增援玩家角色ID
    public uint m_dwWeiWangReinforcementCharID;
    //增援玩家昵称
    public string m_szNickName;
    //增援玩家英雄单卡牌数据流，填充
    public CARDSTREAMEX m_CardStream;
    //增援玩家vip等级
    public byte m_byVIP;
    //初始化数组结构
    public WeiWangReinforcement()
    { }

    /// <summary>
    /// m_CardStream must be non-null here; its bytes sit between the nickname and the VIP byte.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_dwWeiWangReinforcementCharID));
        _bytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));
        _bytes.AddRange(m_CardStream.GetBytes());
        _bytes.Add(m_byVIP);
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwWeiWangReinforcementCharID = GetUInt32(_bytes);
        m_szNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        m_CardStream = new CARDSTREAMEX(_bytes);
        m_byVIP = GetByte(_bytes);
    }
}

//客户端发送威望增援玩家列表同步消息
public class MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_SYN : MSG_BASE
{
    public MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_SYN(List<byte> _bytes):base(_bytes){}
    
    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
	    return _bytes.ToArray();
    }
    public MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_SYN()
    {}

    protected override void Init(List<byte> _bytes)
    { }
}
//客户端获得威望增援玩家列表成功
public class MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK : MSG_BASE
{
    public MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK(List<byte> _bytes):base(_bytes){}

    //威望增援玩家数目
    public byte m_byCount; 
    //威望增援玩家列表
    public WeiWangReinforcement[] m_arrWeiWangReinforcements;

    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
	    _bytes.Add(m_byCount);
	    // Sends m_byCount entries, so the array must hold at least that many; a count of 2 writes
	    // the count byte and then two records.
	    for (int i = 0; i < m_byCount; ++i)
        {
            _bytes.AddRange(m_arrWeiWangReinforcements[i].GetBytes());
        }
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount=GetByte(_bytes);
        m_arrWeiWangReinforcements=new WeiWangReinforcement[m_byCount];
        // Entries are read one after another from the same list, so each record's layout must
        // match what GetBytes wrote for the next one to line up.
        for(int i=0;i<m_byCount;++i)
        {
            m_arrWeiWangReinforcements[i]=new WeiWangReinforcement(_bytes);
        }
    }
}
//客户端获得威望增援玩家列表失败
public class MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK(List<byte> _bytes):base(_bytes){}
}
