// Stand-in for NGUI (headless): EventDelegate, a callback held in the event lists of the widgets.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    /// <summary>
    /// As NGUI's: two delegates are equal when they call the same method on the same component
    /// (any other target, such as a closure, counts as none).
    /// </summary>
    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null || m_callback == null || other.m_callback == null)
        {
            return false;
        }
        return m_callback.Method == other.m_callback.Method && ReferenceEquals(m_callback.Target as UnityEngine.MonoBehaviour, other.m_callback.Target as UnityEngine.MonoBehaviour);
    }

    public override int GetHashCode()
    {
        return m_callback == null ? 0 : m_callback.Method.GetHashCode();
    }

    public bool Execute()
    {
        if (m_callback == null)
        {
            return false;
        }
        m_callback();
        return true;
    }

    /// <summary>
    /// Runs every delegate of the list; a copy is walked, so callbacks may change the list.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}
