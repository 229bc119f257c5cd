/*
 * Messages for fetching the list of reinforcement players before a battle. The sync request has no
 * payload, and the failure reply reuses the result base. The success reply is a count byte
 * followed by that many Reinforcement records, each built from the same byte list in turn. Each
 * record nests a CARDSTREAMEX between its nickname and friend points, so its layout also depends
 * on that type's encoding.
 */
using System.Collections.Generic;

//增援玩家结构块
public class Reinforcement:MSG_BASE
{
    public Reinforcement(List<byte> _bytes):base(_bytes){}
    //增援玩家角色ID
    public uint m_dwCharID;
    //增援玩家累计增援次数
    public uint m_dwReinforcementNumber;
    //增援玩家昵称
    public string m_szNickName;
    //增援玩家英雄单卡牌数据流，填充
    public CARDSTREAMEX m_CardStream;
    //可赠送的友情点
    public uint m_dwFriendPoint;
    //增援玩家VIP等级
    public byte m_byVIP;
    //初始化数组结构
    public Reinforcement()
    {}

    /// <summary>
    /// m_CardStream must be set before calling, since its bytes are written in place between the
    /// nickname and the friend points.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
        _bytes.AddRange(GetBytes(m_dwCharID));
        _bytes.AddRange(GetBytes(m_dwReinforcementNumber));
        _bytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));
        _bytes.AddRange(m_CardStream.GetBytes());
        _bytes.AddRange(GetBytes(m_dwFriendPoint));
        _bytes.Add(m_byVIP);
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwCharID=GetUInt32(_bytes);
        m_dwReinforcementNumber = GetUInt32(_bytes);
        m_szNickName=GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        m_CardStream=new CARDSTREAMEX(_bytes);
        m_dwFriendPoint=GetUInt32(_bytes);
        m_byVIP=GetByte(_bytes);
    }
}


//客户端发送增援玩家列表同步消息
public class MSG_CG_BATTLE_REINFORCEMENTSLIST_SYN : MSG_BASE
{
    public MSG_CG_BATTLE_REINFORCEMENTSLIST_SYN(List<byte> _bytes):base(_bytes){}
    
    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
        return _bytes.ToArray();
    }
    public MSG_CG_BATTLE_REINFORCEMENTSLIST_SYN()
    { }

    protected override void Init(List<byte> _bytes)
    { }
}
//客户端获得增援玩家列表成功
public class MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK : MSG_BASE
{
    public MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK(List<byte> _bytes):base(_bytes){}

    //增援玩家数目
    public byte m_byCount; 
    //增援玩家列表
    public Reinforcement[] m_arrReinforcements;

    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
	    _bytes.Add(m_byCount);
	    // Writes m_byCount records, not the array length, so the array must hold at least
	    // m_byCount entries; with a count of 0 only the count byte is sent.
	    for (int i=0; i<m_byCount; ++i)
        {
            _bytes.AddRange(m_arrReinforcements[i].GetBytes());
        }
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount=GetByte(_bytes);
        m_arrReinforcements=new Reinforcement[m_byCount];
        // Records are built from the shared list in order; with a count of 3, three records are
        // read one after another.
        for(int i=0;i<m_byCount;++i)
        {
            m_arrReinforcements[i]=new Reinforcement(_bytes);
        }
    }
}
//客户端获得增援玩家列表失败
public class MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK(List<byte> _bytes):base(_bytes){}
}
