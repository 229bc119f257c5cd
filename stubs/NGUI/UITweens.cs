// Stand-in for NGUI (headless): tweens. An enabled tween runs over the frames in real time (after
// its delay), samples linearly from 'from' to 'to', and at the end of a one-shot run disables itself
// and runs onFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float m_fFactor;
    private float m_fDelayLeft = -1f;
    private Direction m_eDirection = Direction.Forward;

    internal float factor
    {
        get { return m_fFactor; }
    }

    protected void Update()
    {
        if (m_fDelayLeft < 0f)
        {
            m_fDelayLeft = delay;
        }
        if (m_fDelayLeft > 0f)
        {
            m_fDelayLeft -= Time.unscaledDeltaTime;
            return;
        }
        m_fFactor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * (int)m_eDirection;
        if (style == Style.Loop && (m_fFactor > 1f || m_fFactor < 0f))
        {
            m_fFactor -= Mathf.FloorToInt(m_fFactor);
        }
        else if (style == Style.PingPong && (m_fFactor > 1f || m_fFactor < 0f))
        {
            m_fFactor = m_fFactor > 1f ? 2f - m_fFactor : -m_fFactor;
            m_eDirection = m_fFactor > 0.5f ? Direction.Reverse : Direction.Forward;
        }
        else if (m_fFactor > 1f || m_fFactor < 0f)
        {
            m_fFactor = m_fFactor > 1f ? 1f : 0f;
            OnUpdate(m_fFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        OnUpdate(m_fFactor);
    }

    public void PlayForward()
    {
        Play(Direction.Forward);
    }

    public void PlayReverse()
    {
        Play(Direction.Reverse);
    }

    private void Play(Direction dir)
    {
        m_eDirection = dir;
        m_fDelayLeft = -1f;
        enabled = true;
    }

    /// <summary>
    /// Back to the start of the current direction (from, or to when reversed).
    /// </summary>
    public void ResetToBeginning()
    {
        m_fDelayLeft = -1f;
        m_fFactor = m_eDirection == Direction.Reverse ? 1f : 0f;
        OnUpdate(m_fFactor);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    /// <summary>
    /// Applies the value at factor (0 = from, 1 = to).
    /// </summary>
    protected abstract void OnUpdate(float factor);

    /// <summary>
    /// The tween of type T on go (added when missing), set to run forward from the start.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.m_eDirection = Direction.Forward;
        comp.m_fFactor = 0f;
        comp.m_fDelayLeft = -1f;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Fades the widget or panel on the same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        float a = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        UIPanel panel = GetComponent<UIPanel>();
        if (widget != null)
        {
            widget.alpha = a;
        }
        if (panel != null)
        {
            panel.alpha = a;
        }
    }
}

/// <summary>
/// A click plays the tweens under tweenTarget (itself by default) back when they are at their end,
/// forward otherwise.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    void Awake()
    {
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
    }

    void OnClick()
    {
        foreach (UITweener tw in tweenTarget.GetComponentsInChildren<UITweener>())
        {
            if (tw.factor >= 1f)
            {
                tw.PlayReverse();
            }
            else
            {
                tw.PlayForward();
            }
        }
    }
}
