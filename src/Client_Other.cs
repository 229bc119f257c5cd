/*
 * Client and game-server messages for the day-change notice, the novice-guide step sync and
 * acknowledgement, and the recharge request and reply. Each type writes its fields to a byte array
 * in GetBytes and restores them in Init in the same order. The day-change notice and the novice
 * acknowledgement carry no payload, so GetBytes returns an empty array and Init reads nothing.
 */
using System.Collections.Generic;

#region 跨天消息

/// <summary>
/// 自然日更新通知
/// 收到此消息后，客户端需立即发送刷新其他在线功能消息
/// 包括刷新其他角色基本信息消息
/// </summary>
public class MSG_CG_OTHER_NEWDAYUPDATE_CMD : MSG_BASE
{
    public MSG_CG_OTHER_NEWDAYUPDATE_CMD(List<byte> _bytes)
        : base(_bytes)
    {

    }

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}
#endregion

#region 新手引导

public class MSG_CG_OTHER_NOVICESTEP_SYN : MSG_BASE
{
    public MSG_CG_OTHER_NOVICESTEP_SYN(List<byte> _bytes)
        : base(_bytes)
    {
    }

    /// <summary>
    /// Sets the step for an outgoing sync; the single long field is written here and read back with
    /// GetInt64.
    /// </summary>
    public MSG_CG_OTHER_NOVICESTEP_SYN(long step)
    {
        m_lNoviceStep = step;
    }

    public long m_lNoviceStep;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_lNoviceStep));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_lNoviceStep = GetInt64(_bytes);
    }
}

public class MSG_CG_OTHER_NOVICESTEP_ACK : MSG_BASE
{
    public MSG_CG_OTHER_NOVICESTEP_ACK(List<byte> _bytes)
        : base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}
#endregion

#region
public class MSG_CG_OTHER_RECHARGE_SYN : MSG_BASE
{
    public MSG_CG_OTHER_RECHARGE_SYN(List<byte> _bytes)
        : base(_bytes)
    {

    }
    /// <summary>
    /// Sets the requested diamond amount for an outgoing recharge request.
    /// </summary>
    public MSG_CG_OTHER_RECHARGE_SYN(uint dwRechargeDiamond)
    {
        m_dwRechargeDiamond = dwRechargeDiamond;
    }

    public uint m_dwRechargeDiamond;

    public override byte[] GetBytes()
    {
      List<byte> _bytes = new List<byte>();
      _bytes.AddRange(GetBytes(m_dwRechargeDiamond));
      return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
      m_dwRechargeDiamond = GetUInt32(_bytes);
    }
}
public class MSG_CG_OTHER_RECHARGE_ACK : MSG_BASE
{
    public MSG_CG_OTHER_RECHARGE_ACK(List<byte> _bytes)
        : base(_bytes)
    {
    }

    public uint m_dwRMB;

    public override byte[] GetBytes()
    {
       List<byte> _bytes = new List<byte>();
       _bytes.AddRange(GetBytes(m_dwRMB));
       return _bytes.ToArray();
    }

    /// <summary>
    /// The reply carries one unsigned value, read with GetUInt32 to match the write in GetBytes.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
      m_dwRMB = GetUInt32(_bytes);
    }
}
#endregion
