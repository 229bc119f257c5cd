/*
 * Sends the two PVE formation requests, save and reset, through MessageManager under message group
 * 83 with sub-codes 2 and 4. A successful send starts MessageManager's timer; neither method waits
 * for or reads the reply. The shared instance is reached through the property inatance.
 */
using UnityEngine;

/// <summary>
/// 阵型管理器
/// </summary>
public class FormationManager
{
    #region 单例
    public FormationManager() { }
    private static FormationManager m_instance = null;
    public static FormationManager inatance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FormationManager();
            }
            return m_instance;
        }
    }
    #endregion

    #region 方法

    /// <summary>
    /// 保存玩家指定阵型
    /// </summary>
    /// <param name="bArrayIndex">阵型位置</param>
    /// <param name="bArrayPos">阵型号</param>
    /// <param name="targetPos">target</param>
    public bool SavePlayerPVEBattleArray(byte bArrayIndex, byte bArrayPos, ushort targetPos)
    {
        //sendmsg
        bool Msg = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN(bArrayIndex, bArrayPos, targetPos),
            (byte)83, (byte)2);
        // The timer starts only when SendMessage reports that the message went out.
        if (Msg)
        {
            MessageManager.s_instance.StartTimer();
        }

        // Returns true in every case; SendMessage's result decides only whether the timer starts.
        return true;
    }

    /// <summary>
    /// 重置玩家阵型请求
    /// </summary>
    /// <param name="bArrayIndex"></param>
    /// <returns></returns>
    public bool SendReSetPlayerPVEBattleArray(byte bArrayIndex)
    {
        bool Msg = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN(bArrayIndex),
            (byte)83, (byte)4);
        if (Msg)
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion
}
