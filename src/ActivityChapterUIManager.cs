/*
 * Lazily creates one chapter-selection panel: the constructor loads the panel prefab, instantiates
 * it through UIManager, raises its depth by 100 and binds the back button to the main page's
 * ShowUp.
 */
using UnityEngine;

public class ActivityChapterUIManager : MainTypeUIViewBase 
{
    private UIItemManager m_uiManager;
    
    #region 属性
    /// <summary>
    /// Set on first access of instance, which also builds the panel, so nothing is loaded before
    /// then.
    /// </summary>
    private static ActivityChapterUIManager m_instance = null;

    public static ActivityChapterUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ActivityChapterUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    public ActivityChapterUIManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/SelectChapterPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_back"] = new EventDelegate(MainPageUIViewManager.instance.ShowUp);
    }

    public override void ShowUp()
    {
        base.ShowUp();
    }
}
