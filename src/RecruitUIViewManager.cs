/*
 * Drives the recruit screen: a lazily created single instance loads the panel, wires four recruit
 * buttons and a back button, and registers OnRecuitResult for the recruit result socket message.
 * Each recruit handler ignores clicks while a message is pending, checks card-bag space and the
 * needed currency, sends CardManager.inatance.CardRecruit, and then records whether the pull used
 * diamonds and how many cards it asked for. When the result message arrives, OnRecuitResult reads
 * those two fields to choose which analytics calls to make, then opens the effect view and the
 * result view. Each ShowUp refreshes the friend point count and the banner textures.
 */
using UnityEngine;
using System;

public class RecruitUIViewManager : MainTypeUIViewBase
{
    /// <summary>
    /// Keyed access to the panel's widgets; the code assigns delegates to onclick_ keys, text and
    /// numbers to label_ keys, and textures to the two recruit banner keys.
    /// </summary>
    UIItemManager m_uiManager = null;
    
    /// <summary>
    /// Set by the last handler that sent a request and read by OnRecuitResult to pick the diamond
    /// or friend point analytics branch.
    /// </summary>
    bool m_bLastIsDiamond = false;
    /// <summary>
    /// Count asked for by the last request, 1 or 10; OnRecuitResult sends a purchase event only for
    /// these two values, and only for diamond pulls.
    /// </summary>
    int m_iLastCount = 0;
    /// <summary>
    /// The panel is built and the result handler registered when the object is constructed, so
    /// results reach this object whether or not the panel is currently shown.
    /// </summary>
    public RecruitUIViewManager()
        : base()
    {
        UIInstance();
        // 注册招募结果消息
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(81, 1)] = OnRecuitResult;
    }

    static RecruitUIViewManager m_instance = null;
    public static RecruitUIViewManager instance
    {
        get
        {
            // Created on first access, which also instantiates the panel and registers the result
            // handler.
            if (m_instance == null)
                m_instance = new RecruitUIViewManager();
            return m_instance;
        }
    }   

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI((GameObject)Resources.Load("Other/RecruitPanel"));
        // Shifts the panel's widget depths by 100; the reward popup and the server list use 250.
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["onclick_FriendlyOne"] = new EventDelegate(OnFriendlyOne);
        m_uiManager["onclick_FriendlyTen"] = new EventDelegate(OnFriendlyTen);
        m_uiManager["onclick_DiamondOne"] = new EventDelegate(OnDiamondOne);
        m_uiManager["onclick_DiamondTen"] = new EventDelegate(OnDiamondTen);
        m_uiManager["onclick_BackBtn"] = new EventDelegate(OnBackBtn);

        // Price labels are filled once, at construction, while the balance and the banners are
        // refreshed on every ShowUp.
        m_uiManager["label_DiamondOne"] = LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_One, eRecruitConsumeType.eRecruitConsumeType_Diamond);
        m_uiManager["label_DiamondTen"] = LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_Ten, eRecruitConsumeType.eRecruitConsumeType_Diamond);
        m_uiManager["label_FriendlyOne"] = LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_One, eRecruitConsumeType.eRecruitConsumeType_FriendPoint);
        m_uiManager["label_FriendlyTen"] = LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_Ten, eRecruitConsumeType.eRecruitConsumeType_FriendPoint);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        // Refreshes the balance and banners on every show, not just the first.
        Init();
    }

    public void Init()
    {
        m_uiManager["label_FPointNum"] = CoreDataManager.instance.FriendPoint.ToString();

        ushort activityId = CoreDataManager.instance.GetLimitRecruit();
        // An id of 0 is treated as no limited recruit, and the fixed texture 910001 is used; any
        // other id looks up the activity and passes its m_iParamLimit to backgroundPicture.
        if (activityId != 0)
        {
            GameActivity activity = CoreStaticDataManager.instance.GetActivityByID(activityId);

            m_uiManager["DiamondRecruit"] = CoreStaticDataManager.instance.GetResourceTextureById( LuaFormulae.instance.backgroundPicture(activity.m_iParamLimit) );
        }
        else
        {
            m_uiManager["DiamondRecruit"] = CoreStaticDataManager.instance.GetResourceTextureById(910001);
        }
        m_uiManager["FriendlyRecruit"] = CoreStaticDataManager.instance.GetResourceTextureById(920003);
    }

    void OnBackBtn()
    {
        // Returns by showing the main page; no Hide call is made here.
        MainPageUIViewManager.instance.ShowUp();
    }

    void OnFriendlyOne()
    {
        // While MessageManager is waiting on a reply, clicks are ignored so a second recruit
        // request is not sent on top of the first.
        if (MessageManager.s_instance.m_bWaiting) return;

		// 检查是否可以招募（卡牌包数量是否有空位）
        if (CheckCanRecruit(1))
        {
            // 检查仙缘是否足够
            if (CoreDataManager.instance.FriendPoint < 
                LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_One, eRecruitConsumeType.eRecruitConsumeType_FriendPoint))
            {
                // When friend points fall short, nothing is sent and the last-request fields keep
                // their old values.
                WarnManager.instance.ShowUp(Localization.Get("tips_recruit_nofriendship"),
                                            Localization.Get("btn_ok"),
                                            null);
                return;
            }
		
            // The third argument is the free flag; friend point pulls always pass false.
            CardManager.inatance.CardRecruit(eRecruitCardType.eRecruitCardType_One,
                                             eRecruitConsumeType.eRecruitConsumeType_FriendPoint,
                                             false );

            // Recorded only after the request is sent, so refused clicks never change what
            // OnRecuitResult will log.
            m_bLastIsDiamond = false;
            m_iLastCount = 1;
        }
    }

    void OnFriendlyTen()
    {
        if (MessageManager.s_instance.m_bWaiting) return;

		// 检查是否可以招募（卡牌包数量是否有空位）
        if (CheckCanRecruit(10))
        {
		    // 检查仙缘是否足够
            if (CoreDataManager.instance.FriendPoint < 
                LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_Ten, eRecruitConsumeType.eRecruitConsumeType_FriendPoint))
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_recruit_nofriendship"),
                                            Localization.Get("btn_ok"),
                                            null);
                return;
            }

            CardManager.inatance.CardRecruit(eRecruitCardType.eRecruitCardType_Ten,
                                             eRecruitConsumeType.eRecruitConsumeType_FriendPoint,
                                             false );

            m_bLastIsDiamond = false;
            m_iLastCount = 10;
        }
    }

    void OnDiamondOne()
    {
        if (MessageManager.s_instance.m_bWaiting) return;

        // 检查是否可以招募（卡牌包数量是否有空位）
        if (CheckCanRecruit(1))
        {
            // 判断是否是免费
            bool isFree = false;
            // Free when the stored free time is already past: with DiamondFree at 10:00:00 and now
            // at 10:00:05 the difference is -5 seconds and the pull is free; at exactly 10:00:00
            // it is 0 and not free.
            if ((CoreDataManager.instance.DiamondFree - DateTime.Now).TotalSeconds < 0)
            {
                isFree = true;
            }

            // A free pull skips the diamond check entirely, so it goes through even with 0
            // diamonds.
            if(isFree == false)
            {
                // 检查钻石是否足够
                if (CoreDataManager.instance.Diamond < 
                    LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_One, eRecruitConsumeType.eRecruitConsumeType_Diamond))
                {
                    WarnManager.instance.ShowUp(Localization.Get("tips_buyleads_buyit_nogold"),
                                                Localization.Get("btn_ok"),
                                                null);
                    return;
                }
            }

            CardManager.inatance.CardRecruit(eRecruitCardType.eRecruitCardType_One,
                                             eRecruitConsumeType.eRecruitConsumeType_Diamond,
                                             isFree);

            m_bLastIsDiamond = true;
            m_iLastCount = 1;
        }
    }

    void OnDiamondTen()
    {
        // Unlike the single pull, the ten pull has no free path: it always checks diamonds and
        // passes false.
        if (MessageManager.s_instance.m_bWaiting) return;
        // 检查是否可以招募（卡牌包数量是否有空位）
        if (CheckCanRecruit(10))
        {
            // 检查钻石是否足够
            if (CoreDataManager.instance.Diamond < 
                LuaFormulae.instance.CardExpendFriend(eRecruitCardType.eRecruitCardType_Ten, eRecruitConsumeType.eRecruitConsumeType_Diamond))
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_buyleads_buyit_nogold"),
                                            Localization.Get("btn_ok"),
                                            null);
                return;
            }

            CardManager.inatance.CardRecruit(eRecruitCardType.eRecruitCardType_Ten,
                                             eRecruitConsumeType.eRecruitConsumeType_Diamond,
                                             false );

            m_bLastIsDiamond = true;
            m_iLastCount = 10;
        }
    }

	// 检查是否可以招募（卡牌包数量是否有空位）
    public bool CheckCanRecruit(int recruitNum)
    {
		// 卡牌包已满时提示整理
        if (CoreDataManager.instance.GetPlayerCards().Count >= CoreDataManager.instance.CardInventoryNum)
        {
            // The warning's button hides this view and opens the card bag so the player can make
            // room.
            WarnManager.instance.ShowUp(Localization.Get("tips_full"),
                                        Localization.Get("btn_arrange"),
                                        () => {  this.Hide(); CardBagUIViewManager.instance.ShowUp(); });
            // Blocks when the bag is at or over capacity: 100 cards with CardInventoryNum 100
            // shows the warning and returns false, while 99 returns true.
            return false;
        }
        return true;
    }

    void OnRecuitResult(object sender, EventArgs e)
    {
        // The response comes in as EventArgs and is cast here; the loops below read its cards and
        // items arrays.
        CardRecruitResponse res = e as CardRecruitResponse;

		// 统计一下
        if (m_bLastIsDiamond)
        {
            if (m_iLastCount == 1)
            {
                // Purchase events carry the fixed amounts 300 and 2800 for the one and ten diamond
                // pulls.
                TDGAItem.OnPurchase("Diamond_1", 1, 300);
            }
            else if (m_iLastCount == 10)
            {
                TDGAItem.OnPurchase("Diamond_10", 1, 2800);
            }


            // One event is logged for each granted card, and one for each item with its m_wNum
            // quantity.
            for (int i = 0; i < res.cards.Length; ++i)
            {
                MyDataAnalytics.instance.CardRecruit_D_Event_Card(res.cards[i].m_ID);
            }
            for (int i = 0; i < res.items.Length; ++i)
            {
                MyDataAnalytics.instance.CardRecruit_D_Event_Item(res.items[i].m_id, res.items[i].m_wNum);
            }
        }
        else
        {
            for (int i = 0; i < res.cards.Length; ++i)
            {
                MyDataAnalytics.instance.CardRecruit_F_Event_Card(res.cards[i].m_ID);
            }
            for (int i = 0; i < res.items.Length; ++i)
            {
                MyDataAnalytics.instance.CardRecruit_F_Event_Item(res.items[i].m_id, res.items[i].m_wNum);
            }
        }


        // 打开动画窗口 RecruitEffectUIView
        RecruitEffectUIView.instance.ShowUp();
        // 打开结果窗口 RecruitResultUIViewManager
        RecruitResultUIViewManager.instance.ShowUp(res);
    }
}
