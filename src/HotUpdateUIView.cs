/*
 * Singleton popup that shows hot-update download progress as localized text with two numbers plus
 * a fill amount, with its depth raised by 500.
 */
using UnityEngine;
/// <summary>
/// 热更新时弹出框
/// </summary>
public class HotUpdateUIView : PopUpTypeUIViewBase
{
    static HotUpdateUIView m_instance;
    UIItemManager m_uiManager;
    /// <summary>
    /// 单例
    /// </summary>
    public static HotUpdateUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HotUpdateUIView();
            }
            return m_instance;
        }
    }

    public HotUpdateUIView()
    {
        UIInstance();
    }
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/UpdatePanel"));
        NGUITools.AdjustDepth(m_objSelf, 500);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();
    }
    
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// x and y fill the {0} and {1} arguments of the localized template.
    /// </summary>
    public void SetProgress(int x, int y)
    {
        m_uiManager["DownLoadLabel"] = string.Format(Localization.Get("110015"), x, y);
    }
    /// <summary>
    /// The value is written straight to the FrontAmount widget; no range is enforced here.
    /// </summary>
    public void SetProgress(float amount)
    {
        m_uiManager["FrontAmount"] = amount;
    }

}
