// Stand-in for NGUI (headless): the components that answer the messages UICamera.Notify sends.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }

    void OnDragEnd()
    {
        EventDelegate.Execute(onDragEnd);
    }

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

/// <summary>
/// Scales its target while pressed in NGUI; headless it only exists to be enabled or disabled.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UISlider : MonoBehaviour
{
    private float m_fValue;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>
    /// The game's sliders are on/off switches: a tap moves the thumb to the other end.
    /// </summary>
    void OnClick()
    {
        value = value > 0.5f ? 0f : 1f;
    }

    public float value
    {
        get { return m_fValue; }
        set
        {
            if (m_fValue != value)
            {
                m_fValue = value;
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    private string m_szValue = "";
    private UILabel m_label;

    public string defaultText = "";

    public UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponentInChildren<UILabel>();
            }
            return m_label;
        }
        set { m_label = value; }
    }

    public string value
    {
        get { return m_szValue; }
        set
        {
            m_szValue = value ?? "";
            UpdateLabel();
        }
    }

    /// <summary>
    /// The label shows the value, or the default text while the value is empty.
    /// </summary>
    public void UpdateLabel()
    {
        if (label != null)
        {
            label.text = m_szValue.Length == 0 ? defaultText : m_szValue;
        }
    }
}
