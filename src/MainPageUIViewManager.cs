/*
 * Builds the main page panel from the MianPage/MainPage prefab, wires its click handlers, and
 * keeps four feature buttons (fuben, guoguanzhanjiang, black market, PVP) greyed or active
 * according to GuideManager. The panel is created through the lazy instance getter, whose
 * constructor runs UIInstance. ShowUp then re-applies the grey state each time the page appears.
 * UIInstance also gives GuideManager one unlock callback per feature; each callback registers a
 * one-shot socket handler, sends a new NoviceStep value to the server, and on the reply lights the
 * button and advances the guide. Most navigation handlers open another page and then collapse the
 * bottom menu through MenuSceneButtomUIViewManager.HideBtn.
 */
using System;
using UnityEngine;

public class MainPageUIViewManager : MainTypeUIViewBase
{

    /// <summary>
    /// Activity ids used as keys into CoreDataManager.m_dicNoBattleActivity by OnTimeActivityBtn;
    /// LEIJICHONGZHI is also the second half of the message key that every unlock method listens
    /// on.
    /// </summary>
    private const int LEIJICHONGZHI = 10;
    private const int XINFULIANDENG = 11;
    private const int XIANSHIDUIHUAN = 12;

    private UIItemManager m_uiManager = null;

    private static MainPageUIViewManager m_instance = null;

    //置灰所需变量
    UISprite m_spriteFuben; 
    UISprite m_spriteGuoguanzhanjiang;
    UISprite m_spriteBlackMarket;
    UISprite m_spritePVP;

    /// <summary>
    /// Colliders of the same four buttons; disabling one stops NGUI from delivering clicks to that
    /// button while it shows the grey sprite.
    /// </summary>
    Collider2D m_collFuben;
    Collider2D m_collGuoguanzhanjiang;
    Collider2D m_collBlackMarket;
    Collider2D m_collPVP;

    /// <summary>
    /// Builds the instance on first access, which instantiates the prefab and registers the unlock
    /// callbacks; later accesses return the same object.
    /// </summary>
    public static MainPageUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MainPageUIViewManager();
            }
            return m_instance;
        }
    }

    public MainPageUIViewManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        // Each construction instantiates a new copy of the prefab and shifts its depth by 100,
        // less than the 150 applied to both menu bars.
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("MianPage/MainPage"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["onclick_TimeActivity"] = new EventDelegate(OnTimeActivityBtn);
        m_uiManager["onclick_Mail"] = new EventDelegate(OnMail);
        m_uiManager["onclick_PVP"] = new EventDelegate(OnPVP);
        m_uiManager["onclick_ZhanJiang"] = new EventDelegate(OnZhanJiang);
        m_uiManager["onclick_BlackMarket"] = new EventDelegate(OnBlackMarket);
        m_uiManager["onclick_FuBen"] = new EventDelegate(OnFuBen);
        m_uiManager["onclick_NormalActivity"] = new EventDelegate(OnNormalActivityBtn);
        m_uiManager["onclick_Chapter"] = new EventDelegate(OnChapterBtn);

        // The button objects are looked up once here and their sprite and collider cached, so Init
        // and the unlock callbacks can toggle them directly.
        GameObject fuben = (GameObject)m_uiManager["obj_fubenBtn"];
        m_spriteFuben = fuben.GetComponent<UISprite>();
        m_collFuben = fuben.collider2D;

        GameObject guanke = (GameObject)m_uiManager["obj_guoguanzhanjiangBtn"];
        m_spriteGuoguanzhanjiang = guanke.GetComponent<UISprite>();
        m_collGuoguanzhanjiang = guanke.collider2D;

        GameObject heishi = (GameObject)m_uiManager["obj_blackMarketBtn"];
        m_spriteBlackMarket = heishi.GetComponent<UISprite>();
        m_collBlackMarket = heishi.collider2D;

        GameObject pvp = (GameObject)m_uiManager["obj_pvpBtn"];
        m_spritePVP = pvp.GetComponent<UISprite>();
        m_collPVP = pvp.collider2D;

        // Registers one unlock callback per feature with GuideManager, keyed by BtnUnlockFunction;
        // because this sits in UIInstance, it runs once per construction of this class.
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.Fuben, UnlockFuben);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.Guoguanzhanjiang, UnlockGuoguanzhanjiang);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.BlackMarket, UnlockBlackmarket);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.PVP, UnlockPVP);
    }

    //置灰
    protected void Init()
    {
        // Runs on every ShowUp: an unlocked feature gets the normal sprite and an enabled
        // collider, a locked one the grey sprite and a disabled collider. The four blocks are
        // independent, so any mix of states can show.
        if (GuideManager.instance.CheckButtonState(GuideInfo.FuBen))
        {
            m_spriteFuben.spriteName = "btn_page_back";
            m_collFuben.enabled = true;
        }
        else
        {
            m_spriteFuben.spriteName = "btn_page_back_grey";
            m_collFuben.enabled = false;
        }

        if (GuideManager.instance.CheckButtonState(GuideInfo.GuoGuanZhanJiang))
        {
            m_spriteGuoguanzhanjiang.spriteName = "btn_page_back";
            m_collGuoguanzhanjiang.enabled = true;
        }
        else
        {
            m_spriteGuoguanzhanjiang.spriteName = "btn_page_back_grey";
            m_collGuoguanzhanjiang.enabled = false;
        }

        if (GuideManager.instance.CheckButtonState(GuideInfo.BlackMarket))
        {
            m_spriteBlackMarket.spriteName = "btn_page_back";
            m_collBlackMarket.enabled = true;
        }
        else
        {
            m_spriteBlackMarket.spriteName = "btn_page_back_grey";
            m_collBlackMarket.enabled = false;
        }

        if (GuideManager.instance.CheckButtonState(GuideInfo.PVP))
        {
            m_spritePVP.spriteName = "btn_page_back";
            m_collPVP.enabled = true;
        }
        else
        {
            m_spritePVP.spriteName = "btn_page_back_grey";
            m_collPVP.enabled = false;
        }


    }

    //解锁按钮功能
    private void UnlockFuben()
    {

        // The reply handler is put in place before the request is sent, so a reply cannot arrive
        // with no listener. All four unlock methods use this same key, MakeWord(89,
        // LEIJICHONGZHI).
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = (object sender, EventArgs e) =>
        {
            // Clearing the slot first makes the handler run once; then the local NoviceStep gets
            // the same 64 bit the request sent, the button is lit, and the guide moves on.
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = null;
            CoreDataManager.instance.NoviceStep |= 64L;
            m_spriteFuben.spriteName = "btn_page_back";
            m_collFuben.enabled = true;
            GuideManager.instance.GuideNextMove();
        };


        // Sends the current NoviceStep with bit 64 set without changing the local value; the local
        // copy is updated only when the reply arrives.
        OtherManager.inatance.NoviceStep(
            CoreDataManager.instance.NoviceStep | 64L
            );
    }

    /// <summary>
    /// Same request-then-reply pattern as UnlockFuben, using bit 512 and the guoguanzhanjiang
    /// button; UnlockBlackmarket and UnlockPVP below repeat it with bits 256 and 128.
    /// </summary>
    private void UnlockGuoguanzhanjiang()
    {
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = (object sender, EventArgs e) =>
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = null;
            CoreDataManager.instance.NoviceStep |= 512L;
            m_spriteGuoguanzhanjiang.spriteName = "btn_page_back";
            m_collGuoguanzhanjiang.enabled = true;
            GuideManager.instance.GuideNextMove();
        };


        OtherManager.inatance.NoviceStep(
            CoreDataManager.instance.NoviceStep | 512L
        );
    }

    private void UnlockBlackmarket()
    {
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = (object sender, EventArgs e) =>
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = null;
            CoreDataManager.instance.NoviceStep |= 256L;
            m_spriteBlackMarket.spriteName = "btn_page_back";
            m_collBlackMarket.enabled = true;
            GuideManager.instance.GuideNextMove();
        };


        OtherManager.inatance.NoviceStep(
            CoreDataManager.instance.NoviceStep | 256L
        );
    }

    private void UnlockPVP()
    {
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = (object sender, EventArgs e) =>
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, LEIJICHONGZHI)] = null;
            CoreDataManager.instance.NoviceStep |= 128L;
            m_spritePVP.spriteName = "btn_page_back";
            m_collPVP.enabled = true;
            GuideManager.instance.GuideNextMove();
        };


        OtherManager.inatance.NoviceStep(
            CoreDataManager.instance.NoviceStep | 128L
        );
    }

    private void OnMail()
    {
        MailUIManager.instance.ShowUp();
    }

    private void OnPVP()
    {
        // Collapses the bottom menu before any check, so it closes even when one of the returns
        // below is taken.
        MenuSceneButtomUIViewManager.instance.HideBtn();

        // Ignores the click while MessageManager is waiting on an earlier message.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // CheckPVELineUp(0) gates the whole flow; when it fails the 119111 warning is shown and no
        // query is made.
        if (CoreDataManager.instance.CheckPVELineUp(0))
        {
            // Opening the enemy list waits for the MakeWord(88, 1) message; the handler clears its
            // own slot so it runs once. When GetPVPQueryList returns false only a debug log is
            // written.
            if (PVPManager.instance.GetPVPQueryList())
            {
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord(88, 1)] = (object sender, EventArgs e) =>
                {
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(88, 1)] = null;
                    SelectPVPEnemyManager.instance.ShowUp();
                };
            }
            else
            {
                MyDebugger.Log("conntion error!");
            }
        }
        else
        {
            WarnManager.instance.ShowUp(Localization.Get("119111"), Localization.Get("btn_ok"));
            return;
        }
    }

    private void OnNormalActivityBtn()
    {
        NormalActivityUIViewManager.instance.ShowUp();
        MenuSceneButtomUIViewManager.instance.HideBtn();
    }

    private void OnChapterBtn()
    {
        SelectModelUIManager.instance.ShowUp();
        MenuSceneButtomUIViewManager.instance.HideBtn();
    }


    private void OnBlackMarket()
    {
        BlackMarketUIViewManager.instance.ShowUp();
        MenuSceneButtomUIViewManager.instance.HideBtn();
    }



    private void OnFuBen()
    {
        // Opens chapter selection in ActivityBattle mode, whereas OnChapterBtn opens
        // SelectModelUIManager.
        SelectChapterManager.instance.ShowUp(BattleSceneType.ActivityBattle);
        MenuSceneButtomUIViewManager.instance.HideBtn();

    }

    private void OnZhanJiang()
    {
        GuoGuanZhanJiangUIManager.instance.ShowUp();
        MenuSceneButtomUIViewManager.instance.HideBtn();
    }

    /// <summary>
    /// Calls the base ShowUp first and then Init, so the grey state reflects GuideManager at the
    /// moment the page opens.
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();

        Init();
    }

    /// <summary>
    /// Shows or hides a red-point object; this and the two activity setters below only toggle
    /// visibility and change no data.
    /// </summary>
    public void SetMailPoint(bool isActive)
    {
        ((m_uiManager["obj_MailNewPoint"]) as GameObject).SetActive(isActive);
    }

    private void OnTimeActivityBtn()
    {
        // The page opens when at least one of the three activity ids is present; if none is, the
        // 116116 warning shows instead.
        if (CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(XIANSHIDUIHUAN) ||
            CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(XINFULIANDENG) ||
            CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(LEIJICHONGZHI))
        {
            TimeActivityUIViewManager.instance.ShowUp();
        }
        else
        {
            WarnManager.instance.ShowUp(Localization.Get("116116"), Localization.Get("btn_ok"));
        }
    }

    public void SetNormalActivityPoint(bool state)
    {
         ((GameObject)m_uiManager["obj_NormalActivityNewPoint"]).SetActive(state);
    }

    public void SetTimeActivityPoint(bool state)
    {
        ((GameObject)m_uiManager["obj_TimeActivityNewPoint"]).SetActive(state);
    }
}
