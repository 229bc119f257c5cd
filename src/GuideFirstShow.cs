/*
 * Shows the first guide story panel as a lazily created singleton and types its localized text out
 * one character per timer tick. Clicking during typing completes the text at once; clicking after
 * that hides the panel and advances the guide.
 */
using UnityEngine;

/// <summary>
/// 引导第一话
/// </summary>
public class GuideFirstShow : UIViewBase
{
    UIItemManager m_uiManager;

    bool m_isOver = false;

    MyMultiTimeTimer m_timer;

    /// <summary>
    /// Set by ShowUp(string); SetTalk reads its Length, so that overload has to run before the
    /// plain ShowUp.
    /// </summary>
    string m_szTalk;

    int m_iCount = 0;

    #region 构造

    public GuideFirstShow()
    {
        UIInstance();
    }
    #endregion
    #region 单例

    static GuideFirstShow m_instance = null;
    public static GuideFirstShow instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuideFirstShow();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/GuideFirstPanel"));
        NGUITools.AdjustDepth(m_objSelf, 300);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>(); ;
        //注册事件
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnClick);
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        Init();
    }
    public void ShowUp(string _talk)
    {
        m_szTalk = Localization.Get(_talk);
        ShowUp();
    }
    void Init()
    {
        m_iCount = 0;
        m_isOver = false;
        // The timer is created on the first show and restarted on later shows, so one timer is
        // reused.
        if (m_timer == null)
        {
            m_timer = new MyMultiTimeTimer(0.1f, -1, true, SetTalk);
        }
        else
        {
            m_timer.ReStartTimer();
        }
    }

    void OnClick()
    {
        if (m_isOver)
        {
            Hide();
            GuideManager.instance.GuideNextMove();
        }
        else
        {
            m_timer.StopTimer();
            m_uiManager["label_Text"] = m_szTalk;
            m_isOver = true;
        }
    }


    void SetTalk()
    {
        // Once every character is shown, the text counts as finished and the timer stops.
        if (m_iCount >= m_szTalk.Length)
        {
            m_isOver = true;
            m_timer.StopTimer();
            return;
        }
        // Shows the first m_iCount + 1 characters, so for "abc" successive ticks show a, ab, abc.
        string _szTalk = m_szTalk.Substring(0, m_iCount + 1);
        m_uiManager["label_Text"] = _szTalk;
        m_iCount++;
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}
