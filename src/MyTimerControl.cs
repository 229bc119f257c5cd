using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the MyTimerBase timers: every registered timer is updated once a frame.
/// </summary>
public class MyTimerControl : MonoBehaviour
{
    public delegate void TimerDelegate();

    private static MyTimerControl m_instance = null;
    public static MyTimerControl instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject obj = new GameObject("MyTimerControl");
                DontDestroyOnLoad(obj);
                m_instance = obj.AddComponent<MyTimerControl>();
            }
            return m_instance;
        }
    }

    private Dictionary<Guid, TimerDelegate> m_dicTimers = new Dictionary<Guid, TimerDelegate>();

    public void RegistTimer(Guid _id, TimerDelegate _onUpdate)
    {
        m_dicTimers[_id] = _onUpdate;
    }

    public void UnRegistTimer(Guid _id)
    {
        m_dicTimers.Remove(_id);
    }

    /// <summary>
    /// A copy is walked, so a timer may stop or start timers from its callback; one stopped during
    /// this frame is not updated again.
    /// </summary>
    void Update()
    {
        foreach (KeyValuePair<Guid, TimerDelegate> kv in new List<KeyValuePair<Guid, TimerDelegate>>(m_dicTimers))
        {
            if (m_dicTimers.ContainsKey(kv.Key))
            {
                kv.Value();
            }
        }
    }
}
