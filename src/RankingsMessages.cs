/*
 * Decodes a ranking list reply: a count byte followed by that many RANKINGLIST entries. Each entry
 * holds a nickname fixed at CONST_DATA.MAX_NICKNAME, a nested CARDSTREAMEX, a layer byte, a ushort
 * round and a VIP byte. The reply builds every entry from the same byte list in turn, so an
 * entry's field order must stay identical in GetBytes and Init.
 */
using System.Collections.Generic;

public class RANKINGLIST : MSG_BASE
{
    public RANKINGLIST(List<byte> _bytes) : base(_bytes) { }
    public string m_szName;
    public CARDSTREAMEX m_stream;
    public byte m_byLayer;
    public ushort m_wRound;
    public byte m_byVip;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_szName, CONST_DATA.MAX_NICKNAME));
        _bytes.AddRange(m_stream.GetBytes());
        _bytes.Add(m_byLayer);
        _bytes.AddRange(GetBytes(m_wRound));
        _bytes.Add(m_byVip);
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_szName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        m_stream = new CARDSTREAMEX(_bytes);
        m_byLayer = GetByte(_bytes);
        m_wRound = GetUInt16(_bytes);
        m_byVip = GetByte(_bytes);
    }
}

/// <summary>
/// 获取其他排行榜
/// </summary>
public class MSG_CG_OTHER_RANKINGLIST_ACK : MSG_BASE
{
    public MSG_CG_OTHER_RANKINGLIST_ACK(List<byte> _bytes) : base(_bytes)
    {

    }

    public byte m_byCount;
    public RANKINGLIST[] m_arrRankingList;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.Add(m_byCount);
        // Writes m_byCount entries, so the array needs at least that many; with a count of 0 only
        // the count byte goes out.
        for (int i = 0; i < m_byCount; ++i)
        {
            _bytes.AddRange(m_arrRankingList[i].GetBytes());
        }
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_arrRankingList = new RANKINGLIST[m_byCount];
        for (int i = 0; i < m_byCount; ++i)
        {
            m_arrRankingList[i] = new RANKINGLIST(_bytes);
        }
    }
}
