/*
 * Level-up popup that reveals, in 0.2-second steps, the old and new level, the old and new maximum
 * energy, the old and new maximum strategy, and at most one newly unlocked feature. ShowUp(int)
 * stores how many levels were gained. Init hides the four sections and starts the coroutine on the
 * panel's UIItemManager. The old values are rebuilt from the current totals by subtracting the
 * per-level gains in the experience table.
 */
using UnityEngine;
using System.Collections;

public class PlayerLevelUpUIManager : UIViewBase
{
    public UIItemManager m_uiManager = null;

    public int m_iLevelUpNumber;
    public PlayerLevelUpUIManager()
    {
        UIInstance();
    }

    static PlayerLevelUpUIManager m_instance = null;

    public static PlayerLevelUpUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PlayerLevelUpUIManager();
            }
            return m_instance;
        }
    }
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject> ("UI/Other/PlayerLevelUP"));
        NGUITools.AdjustDepth(m_objSelf , 251);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["OkButton"] = new EventDelegate(Hide);
    }

    public void ShowUp(int levelNumber)
    {
        m_iLevelUpNumber = levelNumber;
        ShowUp();
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);

        Init();
    }

    public void Init()
    {
        SoundManager.instance.PlaySound(100007);
        
        m_uiManager["LevelObj"] = false;
        m_uiManager["StrengthenObj"] = false;
        m_uiManager["RuseObj"] = false;
        m_uiManager["SystemObj"] = false;

        // All four sections start hidden, so each reappears only when the coroutine reaches its
        // step.
        m_uiManager.StartCoroutine(LevelUpContentEffect(m_iLevelUpNumber));
    }

    IEnumerator LevelUpContentEffect(int levelUpNumber)
    {
        // The old level is derived from the current one: Level 12 after gaining 2 levels gives 10.
        byte _currLevel = (byte)(CoreDataManager.instance.Level - levelUpNumber);

        byte _nextLevel = CoreDataManager.instance.Level;

        m_uiManager["CurrLevel"] = _currLevel;

        m_uiManager["NextLevel"] = _nextLevel;


        yield return new WaitForSeconds(0.2f);
        m_uiManager["LevelObj"] = true;



        int _nextStrengthen = CoreDataManager.instance.MaxEnergy;
        int _energy = 0;
        // Sums the energy granted by every level passed, from one above the old level up to the
        // new one. From 10 to 12 that is entries 11 and 12, and the old maximum is MaxEnergy minus
        // that sum.
        for (byte _byCount = (byte)(_currLevel + 1); _byCount <= _nextLevel; _byCount++)
        {
            _energy += (int)CoreStaticDataManager.instance.m_dicPlayerExp[_byCount].m_dwEnergy;
        }

        int _currStrengthen = CoreDataManager.instance.MaxEnergy - _energy;


        m_uiManager["CurrStrengthen"] = _currStrengthen;

        m_uiManager["NextStrengthen"] = _nextStrengthen;




        yield return new WaitForSeconds(0.2f);
        m_uiManager["StrengthenObj"] = true;

        int _nextRuse = CoreDataManager.instance.MaxStrategy;
        int _ruse = 0;
        // Same derivation for strategy, using each passed level's m_wStrategy.
        for (byte _byCount = (byte)(_currLevel + 1); _byCount <= _nextLevel; _byCount++)
        {
            _ruse += CoreStaticDataManager.instance.m_dicPlayerExp[_byCount].m_wStrategy;
        }

        int _currRuse = CoreDataManager.instance.MaxStrategy - _ruse;


        m_uiManager["CurrRuse"] = _currRuse;

        m_uiManager["NextRuse"] = _nextRuse;



        yield return new WaitForSeconds(0.2f);
        m_uiManager["RuseObj"] = true;



        // Checks the features in a fixed order and shows only the first whose unlock flag is false
        // at the old level and true at the new one; once one matches, the later checks are
        // skipped.
        if (!CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_bStartActivity && CoreStaticDataManager.instance.m_dicPlayerExp[_nextLevel].m_bStartActivity)
        {
            yield return new WaitForSeconds(0.2f);
            m_uiManager["SystemObj"] = true;
            m_uiManager["SystemLabel"] = Localization.Get("11119");
        }
        else if (!CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_bStartGuoGuan && CoreStaticDataManager.instance.m_dicPlayerExp[_nextLevel].m_bStartGuoGuan)
        {
            yield return new WaitForSeconds(0.2f);
            m_uiManager["SystemObj"] = true;
            m_uiManager["SystemLabel"] = Localization.Get("11117");
        }
        else if (!CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_bStartBlackMarket && CoreStaticDataManager.instance.m_dicPlayerExp[_nextLevel].m_bStartBlackMarket)
        {
            yield return new WaitForSeconds(0.2f);
            m_uiManager["SystemObj"] = true;
            m_uiManager["SystemLabel"] = Localization.Get("11120");
        }
        else if (!CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_bStartPVP && CoreStaticDataManager.instance.m_dicPlayerExp[_nextLevel].m_bStartPVP)
        {
            yield return new WaitForSeconds(0.2f);
            m_uiManager["SystemObj"] = true;
            m_uiManager["SystemLabel"] = Localization.Get("11116");
        }
        else if (!CoreStaticDataManager.instance.m_dicPlayerExp[_currLevel].m_bStartStrengthen && CoreStaticDataManager.instance.m_dicPlayerExp[_nextLevel].m_bStartStrengthen)
        {
            yield return new WaitForSeconds(0.2f);
            m_uiManager["SystemObj"] = true;
            m_uiManager["SystemLabel"] = Localization.Get("11118");
        }
        else
        {
            // No feature unlocked in this span, so the system section stays hidden and no extra
            // delay is added.
            m_uiManager["SystemObj"] = false;
        }
    }
    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}
