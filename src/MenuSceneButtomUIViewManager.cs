/*
 * Runs the bottom menu bar: it builds the MianPage/MainPageButtom prefab, routes each button to a
 * page's ShowUp, shows diamonds and energy, and handles the energy purchase prompt. A timer
 * created stopped in the constructor is restarted by ShowUp and stopped by Hide and
 * DeleteUIInstance, so OnTimer refreshes energy only while the bar is visible. SetEnergy
 * recomputes current energy from CoreDataManager.EndEnergyTime and writes it back to
 * CoreDataManager, so the stored value follows the clock. HideBtn reverses the main button's
 * tweens and is called by most navigation handlers here and on the main page after they open a
 * page.
 */
using System;
using UnityEngine;

public class MenuSceneButtomUIViewManager : UIViewBase
{
    private static MenuSceneButtomUIViewManager m_instance = null;

    private UIItemManager m_uiManager = null;

    private MyMultiTimeTimer m_timer = null;

    private UIPlayTween[] m_arrPlayTweens;

    public static MenuSceneButtomUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MenuSceneButtomUIViewManager();
            }
            return m_instance;
        }
    }

    public MenuSceneButtomUIViewManager()
    {
        UIInstance();

        // OnTimer is handed in as the callback; stopping right after creation keeps it idle until
        // ShowUp restarts it.
        m_timer = new MyMultiTimeTimer(1.0f, 0, OnTimer);
        m_timer.StopTimer();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("MianPage/MainPageButtom"));

        NGUITools.AdjustDepth(m_objSelf, 150);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["onClick_task"] = new EventDelegate(OnTask);
        m_uiManager["onclick_Achievement"] = new EventDelegate(OnAchievement);
        m_uiManager["onclick_MainPage"] = new EventDelegate(OnMainPage);
        m_uiManager["onclick_Battle"] = new EventDelegate(OnBattle);
        m_uiManager["onclick_Card"] = new EventDelegate(OnCardBag);
        m_uiManager["onclick_Item"] = new EventDelegate(OnItemBag);
        m_uiManager["onclick_Recruit"] = new EventDelegate(OnRecruit);
        m_uiManager["onclick_Friends"] = new EventDelegate(OnFriends);
        m_uiManager["onclick_Market"] = new EventDelegate(OnMarket);
        m_uiManager["btn_BuyDiamond"] = new EventDelegate(OnBuyDiamond);
        m_uiManager["btn_BuyEnergy"] = new EventDelegate(OnBuyEnergy);
        m_uiManager["onclick_Setting"] = new EventDelegate(OnSetting);
        m_uiManager["onclick_GongGao"] = new EventDelegate(OnGongGao);
        // Cached once; HideBtn walks these components each time it runs.
        m_arrPlayTweens = ((m_uiManager["obj_MainBtn"]) as GameObject).GetComponents<UIPlayTween>();//主按钮UIPlayTween
    }


    public override void ShowUp()
    {
        // Activating, restarting the timer and then running Init makes diamonds and energy correct
        // at once instead of waiting for the first tick.
        m_objSelf.SetActive(true);

        m_timer.ReStartTimer();

        Init();
    }

    private void Init()
    {
        SetDiamond();
        SetEnergy();
    }



    private void OnTimer()
    {
        SetEnergy();
    }


    private void OnMainPage()
    {
        MainPageUIViewManager.instance.ShowUp();

        HideBtn();

        // Unlike the other handlers, this also calls GuideManager.CheckGuideStart after collapsing
        // the menu.
        GuideManager.instance.CheckGuideStart();
    }


    private void OnBattle()
    {
        SelectModelUIManager.instance.ShowUp();

        HideBtn();
    }

    private void OnCardBag()
    {
        CardBagUIViewManager.instance.ShowUp();

        HideBtn();
    }

    private void OnItemBag()
    {
        ItemBagUIViewManager.instance.ShowUp();

        HideBtn();
    }

    private void OnRecruit()
    {
        RecruitUIViewManager.instance.ShowUp();

        HideBtn();
    }

    private void OnFriends()
    {
        FriendsFirstUIManager.instance.ShowUp();

        HideBtn();
    }

    private void OnMarket()
    {
        // Opens the market without calling HideBtn, so the menu stays as it was.
        MarketFirstUIManager.instance.ShowUp();
    }

    private void OnTask()
    {
        TaskUIManager.instance.ShowUp();

        HideBtn();
    }

    private void OnAchievement()
    {
        AchievementUIManager.instance.ShowUp();

        HideBtn();
    }
    public void OnSetting()
    {
        OptionUIManager.instance.ShowUp();

        HideBtn();
    }
    public void OnGongGao()//公告
    {
        // The notice page opens inside the callback with the text it delivers; HideBtn is called
        // right after the request without waiting for that callback.
        GetGonggao.instance.GetGonggaoContent((string _gonggao) =>
        {
            GonggaoUIView.instance.ShowUp(_gonggao);
        });

        HideBtn();
    }

    /// <summary>
    /// For every UIPlayTween on the main button, plays all UITweeners under its tweenTarget in
    /// reverse, sending them back toward their start state.
    /// </summary>
    public void HideBtn()
    {
        for (int j = 0; j < m_arrPlayTweens.Length; ++j)
        {
            UITweener[] tweens = m_arrPlayTweens[j].tweenTarget.GetComponentsInChildren<UITweener>();
            for (int i = 0; i < tweens.Length; ++i)
            {
                tweens[i].PlayReverse();
            }
        }
    }

    public void SetDiamond()
    {
        m_uiManager["label_Diamond"] = CoreDataManager.instance.Diamond.ToString();
    }

    public void SetTaskActive(bool isActive)
    {
        ((m_uiManager["obj_TaskNewPoint"]) as GameObject).SetActive(isActive);
    }

    public void SetAchActive(bool isActive)
    {
        ((m_uiManager["obj_AchNewPoint"]) as GameObject).SetActive(isActive);
    }

    public void SetEnergy()
    {
        // At or above max there is no countdown and CurrEnergy is left as stored, so a value above
        // max shows as is, for example 25/20.
        if (CoreDataManager.instance.CurrEnergy >= CoreDataManager.instance.MaxEnergy)
        {
            m_uiManager["label_EnergyTime"] = string.Empty;
        }
        else
        {
            // Time left until energy is full, measured against local DateTime.Now.
            TimeSpan _tsAddEnergyTime = CoreDataManager.instance.EndEnergyTime - (DateTime.Now);
            if (_tsAddEnergyTime.TotalSeconds > 0)
            {
                double CanAddP = (_tsAddEnergyTime.TotalSeconds) / CONST_DATA.TIME_ENARGY_INTERVAL;
                // Derives current stamina from time left to full, at one point per 180 seconds:
                // 400 seconds left gives 2.22, rounded up to 3, so 20 max shows 17.
                CoreDataManager.instance.CurrEnergy = (ushort)(CoreDataManager.instance.MaxEnergy - (ushort)(Math.Ceiling(CanAddP)));

                // The label shows time to the next single point: whole seconds left are cut down
                // by whole intervals. With a 180-second interval, 400 s becomes 220 then 40, shown
                // as 00:40; because the loop uses >, 360 s stops at 180 and shows 03:00.
                int te = (int)_tsAddEnergyTime.TotalSeconds;

                while (te > CONST_DATA.TIME_ENARGY_INTERVAL)
                {
                    te -= CONST_DATA.TIME_ENARGY_INTERVAL;
                }
                    
                _tsAddEnergyTime = new TimeSpan(0, 0, te);
                // Minutes include hours times 60, so a span over an hour still prints as
                // minutes:seconds.
                m_uiManager["label_EnergyTime"] = string.Format("{0}:{1}", (_tsAddEnergyTime.Hours * 60 + _tsAddEnergyTime.Minutes).ToString("00"), (_tsAddEnergyTime.Seconds).ToString("00"));
            }
            else
            {
                // The end time has passed, so energy counts as full and the countdown is cleared.
                CoreDataManager.instance.CurrEnergy = CoreDataManager.instance.MaxEnergy;
                m_uiManager["label_EnergyTime"] = string.Empty;
            }
        }
        // Written last so it shows CurrEnergy after any recomputation above.
        m_uiManager["label_Energy"] = string.Format("{0}/{1}", CoreDataManager.instance.CurrEnergy, CoreDataManager.instance.MaxEnergy);
    }

    public void OnBuyDiamond()
    {
        MarketUIManager.instance.ShowUp(1);
    }

    public void OnBuyEnergy()
    {
        // Ignores the click while MessageManager is waiting on an earlier message.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }



        // Fullness here is checked against LuaFormulae.StrengthMax rather than MaxEnergy.
        if (CoreDataManager.instance.CurrEnergy >= LuaFormulae.instance.StrengthMax())
        {
            WarnManager.instance.ShowUp(
                Localization.Get("tips_buyap_apfull"),
                Localization.Get("btn_ok")
                );
            return;
        }



        StaticMarketInfo smi = CoreStaticDataManager.instance.GetStoreByType(eGoodsType.eGoodsType_Energy);
        int count = 0;
        // If several entries match the energy goods id, the last one's count wins; no match leaves
        // the count at 0.
        for (int i = 0; i < CoreDataManager.instance.StoreBuyPack.Length; i++)//已购买次数
        {
            if (CoreDataManager.instance.StoreBuyPack[i].m_wGoodsID == smi.m_wGoodsID)
            {
                count = CoreDataManager.instance.StoreBuyPack[i].m_byBuyCount;
            }
        }
        // Allowed purchases are the goods' base limit plus the VIP table bonus for the current VIP
        // level: a base of 2 and a bonus of 3 allow 5, so a count of 5 is refused.
        if (count >= (smi.m_byOnlyBuy + CoreStaticDataManager.instance.m_playerVip[CoreDataManager.instance.VIP].m_byStoreEnergyCount))
        {
            WarnManager.instance.ShowUp(
                Localization.Get("tips_buyap_buyit_notimes"),
                Localization.Get("btn_ok")
                );
        }
        else
        {
            // Under 100 diamonds the recruit no-gold warning is reused; otherwise a confirmation
            // is shown and BuyStroe is sent only from the callback passed after the btn_ok label.
            if (CoreDataManager.instance.Diamond < 100)
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_recruit_nogold"), Localization.Get("btn_ok"));
            }
            else
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_buyap"), Localization.Get("btn_no"), null, Localization.Get("btn_ok"), () =>
                {
                    MarketManager.instance.BuyStroe(smi.m_wGoodsID);
                });

            }

        }

    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);

        // Stopping the timer keeps OnTimer from rewriting energy while the bar is hidden.
        m_timer.StopTimer();
    }

    public override void DeleteUIInstance()
    {
        base.DeleteUIInstance();


        // Stops the timer after the base teardown as well.
        m_timer.StopTimer();
    }
}
