/*
 * Recruit animation screen that is created anew on each ShowUp and destroyed on Hide, rather than
 * built once in the constructor. A drag starts the draw animation, and 9.2 seconds later Hide
 * removes the panel and calls RecruitResultUIViewManager's Init to start revealing the results.
 */
using System;
using UnityEngine;


public class RecruitEffectUIView : UIViewBase
{
    UIItemManager m_uiManager = null;
    GameObject m_objTishi = null;
    Animation m_aniRenwu = null;
    bool m_bIsClick;

    public RecruitEffectUIView()
    {
    }

    static RecruitEffectUIView m_instance = null;

    public static RecruitEffectUIView instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = new RecruitEffectUIView();
            }

            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        base.UIInstance();

        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Effect/UI/RecruitEffect"));
        NGUITools.AdjustDepth(m_objSelf, 350);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_objTishi = (GameObject)m_uiManager["obj_tishi"];
        m_aniRenwu = (Animation)m_uiManager["ani_renwu"];
        m_uiManager["ondrag_Start"] = new EventDelegate(OnDragEnd);
    }

    void Init()
    {
        m_bIsClick = false;
        m_aniRenwu.Play("daiji");

    }

    public override void ShowUp()
    {
        UIInstance();
        Init();
    }

    public override void Hide()
    {
        UnityEngine.Object.Destroy(m_objSelf);
        RecruitResultUIViewManager.instance.Init();
    }

    void OnDragEnd()
    {
        // Ignores further drags once the animation has started, so the timer and Hide run only
        // once per showing; Init clears the flag for the next showing.
        if (m_bIsClick)
        {
            return;
        }
        m_bIsClick = true;

        m_objTishi.SetActive(false);
        m_objSelf.animation.Play();
        m_aniRenwu.Play("Anim");
        MyOneShotTimer _timer = new MyOneShotTimer(9.2f, Hide);
    }
}
