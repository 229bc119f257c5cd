/*
 * Popup that shows the player's name, account number, level and progress inside the current level.
 * The singleton constructor builds it once from a prefab, and Init refreshes it on every ShowUp.
 * The OK button hides it and the change-name button opens the nickname dialog.
 */
using UnityEngine;

public class PlayerInfoUIManager : PopUpTypeUIViewBase
{
    public UIItemManager m_uiManager = null;
    public PlayerInfoUIManager()
    {
        UIInstance();
    }

    static PlayerInfoUIManager m_instance = null;

    public static PlayerInfoUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PlayerInfoUIManager();
            }
            return m_instance;
        }
    }
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/PlayerInfoUIPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["onClick_OkBtn"] = new EventDelegate(Hide);
        m_uiManager["btn_ChangeName"] = new EventDelegate(OnChangeName);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        m_uiManager["label_PlayerName"] = CoreDataManager.instance.NickName;
        m_uiManager["label_PlayerAccount"] = CoreDataManager.instance.UserNumber;
        m_uiManager["label_PlayerLevel"] = CoreDataManager.instance.Level + Localization.Get("10032");

        // Experience gained since reaching the current level: the total Exp minus the cumulative
        // threshold stored for that level.
        uint _currLevelExp = CoreDataManager.instance.Exp - CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_dwExp;

        // Uses the table entry for Level + 1 when one exists; at the last level it stays 0.
        uint _thisLevelUpExp = 0;
        if (CoreDataManager.instance.Level + 1 <= byte.MaxValue && CoreStaticDataManager.instance.m_dicPlayerExp.ContainsKey((byte)(CoreDataManager.instance.Level + 1)))
        {
            _thisLevelUpExp = CoreStaticDataManager.instance.m_dicPlayerExp[(byte)(CoreDataManager.instance.Level + 1)].m_dwExp - CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_dwExp;
        }

        Debug.LogWarning("currLevelExp    " + _currLevelExp + "    thisLevelUpExp   " + _thisLevelUpExp);

        // Shows progress as gained/needed. For example, thresholds of 1000 for level 5 and 1500
        // for level 6, with Exp 1200 at level 5, give 200/500.
        m_uiManager["label_PlayerExp"] = _currLevelExp + "/" + _thisLevelUpExp;

    }

    public void OnChangeName()
    {
        ChangeNickNameUIManager.instance.ShowUp();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
