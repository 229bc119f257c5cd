/*
 * Notifies the client that a battle is about to open. One BattleScheduleForPacket makes up the
 * whole payload, and Init rebuilds it from the received list.
 */
using System.Collections.Generic;

/// <summary>
/// 通知玩家战场即将开启
/// </summary>
public class MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD(List<byte> _bytes):base(_bytes){}

    public BattleScheduleForPacket m_battleSceneState;
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(m_battleSceneState.GetBytes());
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_battleSceneState = new BattleScheduleForPacket(_bytes);
    }
}
