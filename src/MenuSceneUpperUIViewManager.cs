/*
 * Runs the top bar: it builds the MianPage/MainPageUpper prefab, sends the player-info button to
 * PlayerInfoUIManager, and fills name, VIP, head icon, soul points, money, level bar and zhandouli
 * from CoreDataManager. ShowUp activates the bar and refills every field through Init, while each
 * public setter refreshes a single field.
 */
using UnityEngine;

public class MenuSceneUpperUIViewManager : UIViewBase
{
    private static MenuSceneUpperUIViewManager m_instance = null;

    private UIItemManager m_uiManager = null;

    public static MenuSceneUpperUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MenuSceneUpperUIViewManager();
            }
            return m_instance;
        }
    }

    public MenuSceneUpperUIViewManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("MianPage/MainPageUpper"));

        NGUITools.AdjustDepth(m_objSelf, 150);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_PlayerInfo"] = new EventDelegate(OnPlayerInfo);
    }

    private void Init()
    {
        m_uiManager["label_NickName"] = CoreDataManager.instance.NickName;
        m_uiManager["label_VipLevel"] = CoreDataManager.instance.VIP.ToString();
        // The head icon is chosen by player level, so it follows the level whenever Init runs
        // again.
        m_uiManager["sprite2d_PlayerHeadIcon"] = (CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.GetPlayerIconByLevel(CoreDataManager.instance.Level)));

        SetSoulPoint();
        SetMoney();
        SetExp();
        SetZhandouli();
    }

    public void OnPlayerInfo()
    {
        PlayerInfoUIManager.instance.ShowUp();
    }

    public void SetSoulPoint()
    {
        m_uiManager["label_Soul"] = (int)CoreDataManager.instance.SoulPoint;
    }

    public void SetMoney()
    {
        m_uiManager["label_Money"] = (int)CoreDataManager.instance.Money;
    }

    public void SetNickName()
    {
        m_uiManager["label_NickName"] = CoreDataManager.instance.NickName;
    }

    public void SetVipLevel()
    {
        m_uiManager["label_VipLevel"] = CoreDataManager.instance.VIP;
    }

    public void SetZhandouli()
    {
        m_uiManager["label_zhandouli"] = CoreDataManager.instance.GetPlayerZhandouli();
    }

    public void SetExp()
    {
        uint _currLevelMaxExp, _nextLevelMaxExp;
        byte _currLevel;

        _currLevel = CoreDataManager.instance.Level;

        m_uiManager["label_PlayerLevel"] = _currLevel.ToString();

        // Below level 99 the slider shows progress inside the current level from the exp table:
        // with table values 1000 for this level and 1500 for the next and Exp 1200, it is 200 /
        // 500 = 0.4. The table must hold both the current and the next level. At 99 or above the
        // bar is full.
        if (_currLevel < 99)
        {
            _currLevelMaxExp = CoreDataManager.instance.Exp - CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_dwExp;
            _nextLevelMaxExp = CoreStaticDataManager.instance.m_dicPlayerExp[(byte)(_currLevel + 1)].m_dwExp - CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_dwExp;

            m_uiManager["LevelSlider"] = _currLevelMaxExp / (float)_nextLevelMaxExp;
        }
        else
        {
            m_uiManager["LevelSlider"] = 1.0f;
        }

    }



    /// <summary>
    /// Activates before Init so every label is refreshed each time the bar appears.
    /// </summary>
    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        Init();

    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}
