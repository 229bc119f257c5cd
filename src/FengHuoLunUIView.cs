/*
 * Shows and hides one overlay panel loaded from Other/FengHuoLunPanel at depth 400. The
 * constructor creates the panel once, and ShowUp and Hide only toggle its active state without
 * calling the base versions.
 */
using UnityEngine;

public class FengHuoLunUIView : UIViewBase
{

    private static FengHuoLunUIView m_instance = null;
    public static FengHuoLunUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FengHuoLunUIView();
            }
            return m_instance;
        }
    }

    public FengHuoLunUIView()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/FengHuoLunPanel"));

        NGUITools.AdjustDepth(m_objSelf,400);
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}
