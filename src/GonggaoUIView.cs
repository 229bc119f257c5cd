/*
 * A popup that shows a notice string. ShowUp(string) stores the text and then calls ShowUp, which
 * shows the base popup and has Init copy the stored text into label_Content. The close button
 * hides the popup.
 */
using UnityEngine;

public class GonggaoUIView : PopUpTypeUIViewBase
{
    UIItemManager m_uiManager;
    string m_szNotice;

    public GonggaoUIView() { UIInstance(); }

    static GonggaoUIView m_instance = null;
    public static GonggaoUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GonggaoUIView();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/GonggaoPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// The text must be stored before ShowUp, because Init reads m_szNotice. A bare ShowUp call
    /// shows whatever text was stored last.
    /// </summary>
    public void ShowUp(string _gonggao)
    {
        m_szNotice = _gonggao;
        ShowUp();
    }

    void Init()
    {
        m_uiManager["label_Content"] = m_szNotice;
    }

    public override void Hide()
    {
        base.Hide();
    }

    void OnCloseBtn()
    {
        Hide();
    }
}
