using UnityEngine;
using System;

/// <summary>
/// Tags that mark which UI objects may get clicks during the tutorial.
/// </summary>
public class TagManager
{
    public const string MSG_BOX = "msgbox";
    public const string NONE = "Untagged";
    public const string GUIDE_CLICK = "guide";
    public const string GUIDE_TALK = "guide_talk";
}

/// <summary>
/// Sits between NGUI input and its targets so tutorial mode can block or intercept clicks and
/// drags.
/// </summary>
public class NGUIEventManager 
{
    public Action m_onGuideCallBack;

    public NGUIEventManager()
    {
        // Replaces NGUI's own dispatch; each handler must call UICamera.Notify itself or the
        // target never gets the event.
        UICamera.onClick += OnClick;
        UICamera.onDrag += OnDrag;
        UICamera.onDragOver += OnDragOver;
    }

    private static NGUIEventManager m_instance = null;
    public static NGUIEventManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NGUIEventManager();
            }
            return m_instance;
        }
    }


    private void OnDragOver(GameObject go, GameObject obj)
    {
        // A drag-over outside tutorial mode runs and clears any pending step callback, so a
        // leftover step cannot fire on a later click.
        if (GuideManager.instance.m_bInGuideMode == false && m_onGuideCallBack != null)
        {
            m_onGuideCallBack();
            m_onGuideCallBack = null;
        }
        UICamera.Notify(go, "OnDragOver", obj);
    }

    private void OnDrag(GameObject go, Vector2 delta)
    {
        // During the tutorial, drags are dropped entirely.
        if (GuideManager.instance.m_bInGuideMode == false)
        {
            UICamera.Notify(go, "OnDrag", delta);
        }
    }

    private void OnClick(GameObject go)
    {
        SoundManager.instance.NormalBtnSound();
        if (GuideManager.instance.m_bInGuideMode == true)
        {
            // In tutorial mode only message boxes, talk views and the current target get clicks;
            // all else is ignored.
            if (go.tag == TagManager.MSG_BOX || go.tag == TagManager.GUIDE_TALK)
            {
                UICamera.Notify(go, "OnClick", null);
            }
            else if (go.tag == TagManager.GUIDE_CLICK)
            {
                // Clear the tag before anything else so the target works only once; the callback
                // may tag the next target.
                go.tag = TagManager.NONE;
                GuideClickUIView.instance.Hide();

                if (m_onGuideCallBack != null)
                {
                    // Cleared before the call, so the callback may set the next click step.
                    Action callBack = m_onGuideCallBack;
                    m_onGuideCallBack = null;
                    callBack();
                }
                UICamera.Notify(go, "OnClick", null);
            }
        }
        else
        {
            UICamera.Notify(go, "OnClick", null);
        }
    }
    
}
