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
