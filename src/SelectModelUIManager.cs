/*
 * Shows a mode choice panel with a battle entry and a biography entry, each with its own texture
 * and button. The battle button opens SelectChapterManager for normal battles, the biography
 * button opens ChapterSelectLegendManager, and back returns to MainPageUIViewManager. The panel is
 * built once, on the first read of instance.
 */
using UnityEngine;

/// <summary>
/// 关卡选择
/// </summary>
public class SelectModelUIManager : MainTypeUIViewBase
{
    #region 控件
    public UIItemManager m_uiManager;
    #endregion

    #region 单例

    public SelectModelUIManager()
    {
        UIInstance();
    }
    private static SelectModelUIManager m_instance = null;
    public static SelectModelUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SelectModelUIManager();
            }
            return m_instance;
        }
    }

    #endregion
    #region 方法
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/SelectModelUIManager"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_back"] = new EventDelegate(Back);
        m_uiManager["btn_battle"] = new EventDelegate(this.ShowBattle);
        m_uiManager["btn_biographies"] =new EventDelegate(ShowBiographies);

        // Both entry images come from resource IDs 921001 and 921002, loaded when the panel is
        // built rather than on each ShowUp.
        m_uiManager["sprite2d_battle"] = CoreStaticDataManager.instance.GetResourceTextureById(921001);
        m_uiManager["sprite2d_biopraphies"] = CoreStaticDataManager.instance.GetResourceTextureById(921002);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    /// <summary>
    /// 显示页面函数
    /// </summary>
    public void Init()
    {
    }

    public override void Hide()
    {
        base.Hide();
    }
    #endregion
    #region 页面跳转

    public void ShowBattle()
    {
        // Always opens chapters of the normal battle type.
        SelectChapterManager.instance.ShowUp(BattleSceneType.NormalBattle);
    }

    public void ShowBiographies()
    {
        ChapterSelectLegendManager.instance.ShowUp();
    }


    public void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
    #endregion
}
