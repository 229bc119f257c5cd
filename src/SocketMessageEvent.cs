/*
 * Singleton table holding one EventHandler per ushort message key, where keys are built with
 * SocketMessageConverter.MakeWord. Handlers are stored and read through the indexer, and
 * DisposeSelf empties the table.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 服务器端主动发的消息事件管理器
/// </summary>
public class SocketMessageEvent
{
    //事件字典
    private Dictionary<ushort, EventHandler> m_dicEvents = new Dictionary<ushort, EventHandler>();

    #region 单例
    private static SocketMessageEvent m_instance = null;
    public static SocketMessageEvent instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SocketMessageEvent();
            };
            return m_instance;
        }
    }
    #endregion



    #region 索引器

    public EventHandler this[ushort key]
    {
        // A missing key logs and returns null, so callers must check before invoking.
        get {
            if (m_dicEvents.ContainsKey(key))
            {
                return m_dicEvents[key];
            }
            else
            {
                MyDebugger.Log(string.Format("The key : {0} you try to get dont contains in dictionary!", key));
                return null;
            }
        }
        set
        {
            // Assigning null removes the key; if the key is missing, it only logs.
            if (value == null)
            {
                if (m_dicEvents.ContainsKey(key))
                {
                    m_dicEvents.Remove(key);
                }
                else
                {
                    MyDebugger.Log(string.Format("The key : {0} you try to remove dont contains in dictionary!", key));
                }
                return;
            }
            // A new handler replaces the old one instead of combining with it, so each key has
            // exactly one handler.
            if (m_dicEvents.ContainsKey(key))
                m_dicEvents[key] = value;
            else
                m_dicEvents.Add(key, value);
        }
    }
    #endregion


    #region 清除事件池中得所有数据
    public void DisposeSelf()
    {
        m_dicEvents.Clear();
    }
    #endregion
}
