/*
 * Sends the two achievement requests to the server through MessageManager, each tagged with the
 * achievement category byte and its own subtype byte, and starts MessageManager's timer only when
 * the send reports success.
 */
using UnityEngine;

public class AchievementManager
{
    public AchievementManager() { }
    static AchievementManager m_instance = null;
    public static AchievementManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AchievementManager();
            }
            return m_instance;
        }
    }
    
    public bool InitAchievementData()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_ACHIEVEMENT_INIT_SYN(), (byte)eMsgType.MSG_CATEGORY_ACHIEVEMENT, (byte)eAchievementType.MSG_CG_ACHIEVEMENT_INIT_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        // Returns true even when SendMessage fails, so callers cannot tell a failed send from the
        // result.
        return true;
    }

    public bool GetAchievementPrize(ushort _id)
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN(_id), (byte)eMsgType.MSG_CATEGORY_ACHIEVEMENT, (byte)eAchievementType.MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
