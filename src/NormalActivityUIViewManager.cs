/*
 * Builds and refreshes a panel of seven activity windows. The first access to instance creates the
 * singleton, and its constructor loads the panel prefab once and runs the Set* methods. These
 * register each window's UIItemManager under an activity key, create reusable icon cells and bind
 * click and server-response handlers. Each ShowUp runs Init, whose Init* methods re-read
 * CoreDataManager and CoreStaticDataManager to set texts, indicator points and button states.
 * Clicks are dropped while MessageManager reports a pending message; otherwise they send a request
 * through ActivityManager, and the matching SocketMessageEvent handler re-runs the relevant Init*
 * method.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalActivityUIViewManager:MainTypeUIViewBase
{
	/// <summary>
	/// Activity keys: one value selects both the window in m_arrWindowUIs and its data in
	/// CoreDataManager.instance.m_dicNoBattleActivity. Keys must stay distinct, because each Set*
	/// method calls Dictionary.Add, which throws on a duplicate key.
	/// </summary>
	const int LEIJIDENGLU = 2;
	/// <summary>
	/// Passed to the RewardTypeScrollView constructor; OnLeiJiDengLu fills only
	/// MAX_LEIJIDENGLU_INTANCE_ITEM_LINE_NUM reward slots per cell, so each cell shows one good.
	/// </summary>
	const int MAX_LEIJIDENGLU_INTANCE_ITEM_ROW_NUM = 5;
	const int MAX_LEIJIDENGLU_INTANCE_ITEM_LINE_NUM = 1;
	/// <summary>
	/// Number of sign-in cells created once in SetYueDuQianDaoUI; the scroll view reuses them for
	/// every row it shows.
	/// </summary>
	const int MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM = 31;
	const int YUEDUQIANDAO = 0;
	const int QIFUJIANGHUN = 6;
	const int SHOUCHONGLIBAO = 3;
	/// <summary>
	/// Fixed number of icon slots; SetShouChongLiBaoUI hides the slots past the item count.
	/// </summary>
	const int MAX_SHOUCHONG_PRIZE_INTANCE_ITEM_LINE_NUM = 5;
	const int LINQUTILI = 1;
	const int VIPLIBAO = 4;
	const int MAX_VIP_PRIZE_INTANCE_ITEM_ROW_NUM = 5;
	const int ZHAOCAIJINBAO = 5;

	/// <summary>
	/// UIItemManager on the panel root, used to look up each window and its indicator point objects
	/// by name.
	/// </summary>
	UIItemManager m_uiManager;
	//每日活动
	Dictionary<int, UIItemManager> m_arrWindowUIs = new Dictionary<int, UIItemManager>();
	//累积登录
	RewardTypeScrollView m_LeijiSV;
	//月度签到
	InfinityScroolView m_scrollYueDu;
	/// <summary>
	/// Parallel arrays indexed by cell position (arrIndex), not by data index; slot i of each array
	/// belongs to the same cell.
	/// </summary>
	GameObject[] m_arrYueDuItemObjs;
	GameObject[] m_arrYueDuItemIconObjs;
	UIItemManager[] m_arrYueDuItemUIs;
	UIItemManager[] m_arrYueDuItemIconUIs;
	UIEventTrigger[] m_arrYueDuItemETs;
	//祈福将魂
	uint m_iLastQifuCost;
	//首充礼包
	GameObject[] m_arrShouChongIconObjs;
	/// <summary>
	/// Icon slots for the static first-recharge items, filled once at construction.
	/// </summary>
	UIItemManager[] m_arrShouChongIconUIs;
	UIGrid m_ShouChongGrid;
	/// <summary>
	/// Cached by InitShouChong; the button's collider is never disabled, so OnShouChongGetBtn
	/// checks this flag instead.
	/// </summary>
	bool m_bCanGetShouChong;
	//VIP礼包
	RewardTypeScrollView m_VIPSV;
	//招财金宝
	uint m_iLastZhaoCaiCost;


	/// <summary>
	/// The panel is built here, so the first read of instance loads the prefab and wires all
	/// handlers.
	/// </summary>
	public NormalActivityUIViewManager()
	{
		UIInstance();
	}
	static NormalActivityUIViewManager m_instance = null;
	/// <summary>
	/// Created on first access and kept for the life of the program.
	/// </summary>
	public static NormalActivityUIViewManager instance
	{
		get{
			if(m_instance == null)
			{
				m_instance = new NormalActivityUIViewManager();
			}
			return m_instance;
		}
	}

	protected override void UIInstance ()
	{
		// Loads and instantiates the panel prefab, then raises its widget depth by 100.
		m_objSelf = UIManager.instance.InstanceUI((GameObject)Resources.Load("Activity/NormalActivityPanel"));
		NGUITools.AdjustDepth(m_objSelf, 100);
		
		// Must be read before the Set* calls, which find their windows through it.
		m_uiManager = m_objSelf.GetComponent<UIItemManager>();
		
		SetYueDuQianDaoUI();
		SetLeiJiDengLuUI();
		SetZhaoCaiJinBao();
		SetQiFuJiangHun();
		SetLingQuTiLiUI();
		SetVIPLiBaoUI();
		SetShouChongLiBaoUI();
	}
	
	/// <summary>
	/// Every showing refreshes all windows from current data, because the Set* methods only build
	/// the UI.
	/// </summary>
	public override void ShowUp ()
	{
        base.ShowUp();
		Init();
	}
	
	void Init()
	{
		InitYueDuQianDao();
		InitLeiJiDengLu();
		InitZhaoCaiJinBao();
		InitQiFuJiangHun();
		InitLinquTili();
		InitVIPLiBao();
		InitShouChong();
	}

    /// <summary>
    /// The handler for message (87, 36) is installed only just before a GetPrize request, and is
    /// cleared on the first response. Both the first-recharge and VIP windows share it, so the full
    /// Init redraws both.
    /// </summary>
    void OnPrizeCallBack(object sender, System.EventArgs e)
    {
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 36)] = null;
        Init();
    }
	
	#region Leiji
	void SetLeiJiDengLuUI()
	{
		// Window lookup and scroll view setup run once; each click binds to its window through the
		// delegates below.
		m_arrWindowUIs.Add(LEIJIDENGLU,((GameObject)m_uiManager["obj_leijidengliWindow"]).GetComponent<UIItemManager>());

		GameObject tParent = (GameObject)m_arrWindowUIs[LEIJIDENGLU]["obj_RewardParent"];
		m_LeijiSV = new RewardTypeScrollView(MAX_LEIJIDENGLU_INTANCE_ITEM_ROW_NUM,MAX_LEIJIDENGLU_INTANCE_ITEM_LINE_NUM);
		m_LeijiSV.Init(tParent);
		m_LeijiSV.m_deleOnClick = OnLeijiDengLuItemClick;
		m_LeijiSV.m_deleOnCellChange = OnLeiJiDengLu;

		// Assigning replaces any earlier handler for this message key.
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 31)] = OnLeiJiDengLuCallBack;
	}

	void InitLeiJiDengLu()
	{
		if(CoreDataManager.instance.CheckCanLeijiDenglu())
		{
			((GameObject)m_uiManager["obj_leijidengluPoint"]).SetActive(true);
		}
		else
		{
			((GameObject)m_uiManager["obj_leijidengluPoint"]).SetActive(false);
		}
		// The total cell count equals the number of goods in this activity.
		m_LeijiSV.SetScrollView(CoreDataManager.instance.m_dicNoBattleActivity[LEIJIDENGLU].m_arrGoodInfos.Length);
	}

	void OnLeijiDengLuItemClick(int index)
	{
		// A click during a pending message is dropped rather than queued.
		if(MessageManager.s_instance.m_bWaiting)return;
		// index is the data index of the clicked cell, so it selects the good directly.
		ActivityManager.instance.LeiJiDengLu(CoreDataManager.instance.m_dicNoBattleActivity[LEIJIDENGLU].m_arrGoodInfos[index].m_wGoodsID);
	}

	/// <summary>
	/// Fills the reused cell arrIndex with the good at realIndex. The button has three states. If
	/// CheckLeijiDengluState is true and the day index is at or past realIndex, the button is
	/// enabled with key 10005. If the state is true but the day index is lower, the button is grey
	/// and disabled with key 10008. Otherwise it is grey and disabled with key 10033. For example,
	/// day index 2 and realIndex 3 give the grey 10008 state.
	/// </summary>
	void OnLeiJiDengLu(int arrIndex, int realIndex)
	{
		for (int i = 0; i < MAX_LEIJIDENGLU_INTANCE_ITEM_LINE_NUM; i++)
		{
			CoreDataManager.instance.m_dicNoBattleActivity[LEIJIDENGLU].m_arrGoodInfos[realIndex].SetIcon(m_LeijiSV.m_arrRewardItemUIs[arrIndex,i]);
			m_LeijiSV.m_arrRewardItemUIs[arrIndex,i]["label_name"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[LEIJIDENGLU].m_arrGoodInfos[realIndex].m_wGoodsName);
		}
		m_LeijiSV.m_arrItemUIs[arrIndex]["label_RewardDescription"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[LEIJIDENGLU].m_arrGoodInfos[realIndex].m_wDiscribe);
		if(CoreDataManager.instance.CheckLeijiDengluState(realIndex))
		{
			if(CoreDataManager.instance.GetLeijiDengluDayIndex() >= realIndex)
			{
				m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most";
				m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = true;
				m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10005");
			}
			else
			{
				m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
				m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = false;
				m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10008");
			}
		}
		else
		{
			m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
			m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = false;
			m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10033");
		}
	}

	/// <summary>
	/// Redraws this window first, then opens the reward view; when the event is not an
	/// ActivityGetPriceResponse, "as" passes null.
	/// </summary>
	void OnLeiJiDengLuCallBack(object sender, System.EventArgs e)
	{
		InitLeiJiDengLu();
		RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
	}

	#endregion

	void SetYueDuQianDaoUI()
	{
		m_arrWindowUIs.Add(YUEDUQIANDAO,((GameObject)m_uiManager["obj_yueduqiandaoWindow"]).GetComponent<UIItemManager>());

		GameObject tParent = (GameObject)m_arrWindowUIs[YUEDUQIANDAO]["obj_headIconParent"];
		// The InfinityScroolView sits on the parent of the icon container, not on the container
		// itself.
		m_scrollYueDu = tParent.transform.parent.GetComponent<InfinityScroolView>();
		m_arrYueDuItemObjs = new GameObject[MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM];
		m_arrYueDuItemUIs = new UIItemManager[MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM];
		m_arrYueDuItemIconObjs = new GameObject[MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM];
		m_arrYueDuItemIconUIs = new UIItemManager[MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM];
		m_arrYueDuItemETs = new UIEventTrigger[MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM];
		for(int i = 0; i < MAX_YUEDUQIANDAO_INTANCE_ITEMICON_NUM; i++)
		{
			// Each cell gets its own GameIcon child, which is what tTargetGoodInfo.SetIcon draws
			// into later.
			m_arrYueDuItemObjs[i] = NGUITools.AddChild(tParent, (GameObject)Resources.Load("Activity/SinginSigninObject"));
			m_arrYueDuItemUIs[i] = m_arrYueDuItemObjs[i].GetComponent<UIItemManager>();
			m_arrYueDuItemETs[i] = m_arrYueDuItemObjs[i].GetComponent<UIEventTrigger>();
			m_arrYueDuItemIconObjs[i] = NGUITools.AddChild(m_arrYueDuItemObjs[i], (GameObject)Resources.Load("Other/GameIcon"));
			m_arrYueDuItemIconUIs[i] = m_arrYueDuItemIconObjs[i].GetComponent<UIItemManager>();
		}
		// Lays out all 31 cells once, after they have all been added.
		tParent.GetComponent<UIGrid>().Reposition();

		m_scrollYueDu.OnCellChange = OnYueDeQianDao;
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 17)] = OnSiginCallBack;
	}

	void InitYueDuQianDao()
	{
		if(CoreDataManager.instance.CheckCanSignin())
		{
			((GameObject)m_uiManager["obj_yuqduqiandaoPoint"]).SetActive(true);
		}
		else
		{
			((GameObject)m_uiManager["obj_yuqduqiandaoPoint"]).SetActive(false);
		}
		// Converts the goods count into rows of five, rounding up: 31 goods give (31+4)/5 = 7 rows
		// and 30 give 34/5 = 6.
		m_scrollYueDu.Init((CoreDataManager.instance.m_dicNoBattleActivity[YUEDUQIANDAO].m_arrGoodInfos.Length + 4) / 5);
	}

	void OnYueDeQianDao(int arrIndex,int realIndex)
	{

		// Cells are reused as the view scrolls, so the click delegate left from an earlier row
		// must be removed before a new one is set.
		m_arrYueDuItemETs[arrIndex].onClick.Clear();
		// A realIndex at or beyond the goods count hides the cell and leaves it with no click
		// handler.
		if(realIndex >= CoreDataManager.instance.m_dicNoBattleActivity[YUEDUQIANDAO].m_arrGoodInfos.Length)
		{
			m_arrYueDuItemObjs[arrIndex].SetActive(false);
			return;
		}
		m_arrYueDuItemObjs[arrIndex].SetActive(true);
		
		SingleStoreGood tTargetGoodInfo = CoreDataManager.instance.m_dicNoBattleActivity[YUEDUQIANDAO].m_arrGoodInfos[realIndex];
		tTargetGoodInfo.SetIcon(m_arrYueDuItemIconUIs[arrIndex]);
		// Four outcomes. If CheckSigninState is true and realIndex equals the sign-in day index,
		// obj_CanGet shows and the cell is clickable. If it is true and realIndex is before the
		// day index, obj_CantGet shows. If it is true and realIndex is after the day index, all
		// three markers hide. If it is false, obj_IsGet shows.
		if(CoreDataManager.instance.CheckSigninState(realIndex))
		{
			if(CoreDataManager.instance.GetSignInDayIndex() == realIndex)
			{
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_IsGet"]).SetActive(false);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CanGet"]).SetActive(true);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CantGet"]).SetActive(false);
				m_arrYueDuItemETs[arrIndex].onClick.Add(new EventDelegate(
					delegate()
					{
						// The delegate captures realIndex, and it reads the goods ID from the data
						// when the click happens.
						ActivityManager.instance.PlayerSignin(CoreDataManager.instance.m_dicNoBattleActivity[YUEDUQIANDAO].m_arrGoodInfos[realIndex].m_wGoodsID);
					}));
			}
			else if(CoreDataManager.instance.GetSignInDayIndex() > realIndex)
			{
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_IsGet"]).SetActive(false);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CanGet"]).SetActive(false);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CantGet"]).SetActive(true);
			}
			else
			{
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_IsGet"]).SetActive(false);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CanGet"]).SetActive(false);
				((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CantGet"]).SetActive(false);
			}
		}
		else
		{
			((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_IsGet"]).SetActive(true);
			((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CanGet"]).SetActive(false);
			((GameObject)m_arrYueDuItemUIs[arrIndex]["obj_CantGet"]).SetActive(false);
		}
	}

	/// <summary>
	/// Sends a sign-in request for goodID.
	/// </summary>
	void OnSigninEvent(ushort goodID)
	{
		ActivityManager.instance.PlayerSignin(goodID);
	}

	/// <summary>
	/// Re-runs Init so the point and every visible cell reflect the new state, then shows the
	/// reward.
	/// </summary>
	void OnSiginCallBack(object sender, System.EventArgs e)
	{
		InitYueDuQianDao();
		RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
	}

	void SetQiFuJiangHun()
	{
		m_arrWindowUIs.Add(QIFUJIANGHUN,((GameObject)m_uiManager["obj_qifujianghunWindow"]).GetComponent<UIItemManager>());
		// Binds the window's get button; the click handler checks all limits itself.
		m_arrWindowUIs[QIFUJIANGHUN]["onclick_GetBtn"] = new EventDelegate(OnQiFuJiangHunGetBtn);

		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 21)] = OnQiFuJiangHunCallBack;
	}

	void InitQiFuJiangHun()
	{
		// The three localized parts are joined into one format string. Its placeholders are {0}
		// the cost, {1} the current count, {2} the maximum count and {3} the VIP level.
		m_arrWindowUIs[QIFUJIANGHUN]["label_Description"] = string.Format(Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[QIFUJIANGHUN].m_szDescription_1) + 
		                                                                  Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[QIFUJIANGHUN].m_szDescription_2) + 
		                                                                  Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[QIFUJIANGHUN].m_szDescription_3),
		                                                                  CoreDataManager.instance.GetNowQiFuJiangHunCost(),
		                                                                  CoreDataManager.instance.GetNowQiFuJiangHunCount(),
		                                                                  CoreDataManager.instance.GetMaxQiFuJiangHunCount(),
		                                                                  CoreDataManager.instance.VIP) ;
	}

	void OnQiFuJiangHunGetBtn()
	{
		// Remaining uses are max minus current; with max 5 and current 5 the click does nothing.
		if(CoreDataManager.instance.GetMaxQiFuJiangHunCount() - CoreDataManager.instance.GetNowQiFuJiangHunCount() <= 0)return;
		if(MessageManager.s_instance.m_bWaiting)return;

		uint tCost = CoreDataManager.instance.GetNowQiFuJiangHunCost();

		if(CoreDataManager.instance.Diamond < tCost)
		{
			WarnManager.instance.ShowUp(Localization.Get("tips_buyap_buyit_nogold") , Localization.Get("btn_ok"),null);
			return;
		}
		// Asks the player to confirm the cost; the request is only sent from the confirm delegate.
		WarnManager.instance.ShowUp(string.Format(Localization.Get("tips_buysoultimes") , tCost),Localization.Get("btn_no"),null,Localization.Get("btn_ok"),
		                            delegate()
		                            {
			// Stored so that OnQiFuJiangHunCallBack can report the amount actually confirmed.
			m_iLastQifuCost = tCost;
			// The current count selects the good; with a count of 2, m_arrGoodInfos[2] is
			// requested.
			ActivityManager.instance.QifuJianghun(CoreDataManager.instance.m_dicNoBattleActivity[QIFUJIANGHUN].m_arrGoodInfos[CoreDataManager.instance.GetNowQiFuJiangHunCount()].m_wGoodsID);
		});
	}

	void OnQiFuJiangHunCallBack(object sender, System.EventArgs e)
	{
		InitQiFuJiangHun();
		RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
		// Reports one purchase at the cost remembered from the confirm step.
		TDGAItem.OnPurchase("QiFuJiangHun" , 1 , m_iLastQifuCost);
	}

	void SetShouChongLiBaoUI()
	{
		m_arrWindowUIs.Add(SHOUCHONGLIBAO,((GameObject)m_uiManager["obj_shouchonglibaoWindow"]).GetComponent<UIItemManager>());

		GameObject tParent = (GameObject)m_arrWindowUIs[SHOUCHONGLIBAO]["obj_HeadIconParent"];
		m_ShouChongGrid = tParent.GetComponent<UIGrid>();
		m_arrShouChongIconObjs = new GameObject[MAX_SHOUCHONG_PRIZE_INTANCE_ITEM_LINE_NUM];
		m_arrShouChongIconUIs = new UIItemManager[MAX_SHOUCHONG_PRIZE_INTANCE_ITEM_LINE_NUM];
		for(int i = 0; i < MAX_SHOUCHONG_PRIZE_INTANCE_ITEM_LINE_NUM; i++)
		{
			m_arrShouChongIconObjs[i] = NGUITools.AddChild(tParent, (GameObject)Resources.Load("Other/GameIcon"));
			m_arrShouChongIconUIs[i] = m_arrShouChongIconObjs[i].GetComponent<UIItemManager>();
		}
		
		m_arrWindowUIs[SHOUCHONGLIBAO]["onclick_GetBtn"] = new EventDelegate(OnShouChongGetBtn);

		// Icons come from static data and are set once here, not on each ShowUp.
		for(int i = 0; i < CoreStaticDataManager.instance.m_arrShouChongItems.Length; i++)
		{
			CoreStaticDataManager.instance.m_arrShouChongItems[i].SetIcon(m_arrShouChongIconUIs[i]);
		}

		// Hides unused slots, so 3 items leave slots 3 and 4 inactive before the grid is
		// repositioned.
		for(int i = CoreStaticDataManager.instance.m_arrShouChongItems.Length; i < MAX_SHOUCHONG_PRIZE_INTANCE_ITEM_LINE_NUM; i++)
		{
			m_arrShouChongIconObjs[i].SetActive(false);
		}
		m_ShouChongGrid.Reposition();
	}

	void InitShouChong()
	{
		// The description stays unchanged when no first-recharge prize data is loaded.
		if(CoreStaticDataManager.instance.m_cShouChongPrizes != null)
			m_arrWindowUIs[SHOUCHONGLIBAO]["label_Description"] = Localization.Get(CoreStaticDataManager.instance.m_cShouChongPrizes.m_szContent);
		// Sets the flag, the button look and the indicator point together, so all three match
		// after each refresh.
		if(CoreDataManager.instance.CheckCanGetShouChongPrize())
		{
			m_bCanGetShouChong = true;
			m_arrWindowUIs[SHOUCHONGLIBAO]["sprite_GetBtn"] = "btn_most";
			m_arrWindowUIs[SHOUCHONGLIBAO]["label_GetBtn"] = Localization.Get("10005");
			((GameObject)m_uiManager["obj_shouchonglibaoPoint"]).SetActive(true);
		}
		else
		{
			m_bCanGetShouChong = false;
			m_arrWindowUIs[SHOUCHONGLIBAO]["sprite_GetBtn"] = "btn_most_grey";
			m_arrWindowUIs[SHOUCHONGLIBAO]["label_GetBtn"] = Localization.Get("10008");
			((GameObject)m_uiManager["obj_shouchonglibaoPoint"]).SetActive(false);
		}
	}

	void OnShouChongGetBtn()
	{
		if(MessageManager.s_instance.m_bWaiting)return;
		if(!m_bCanGetShouChong)return;
		// Registered before the request so that the response reaches OnPrizeCallBack, which then
		// unregisters it.
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 36)] = OnPrizeCallBack;
		ActivityManager.instance.GetPrize(CoreStaticDataManager.instance.m_cShouChongPrizes.m_wPrizeID);
	}

	void SetLingQuTiLiUI()
	{
		m_arrWindowUIs.Add(LINQUTILI,((GameObject)m_uiManager["obj_lingqutiliWindow"]).GetComponent<UIItemManager>());
		m_arrWindowUIs[LINQUTILI]["onclick_GetBtn"] = new EventDelegate(OnLinQuTiLiBtn);

		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 15)] = OnLingQuTiLiCallBack;
	}

	void InitLinquTili()
	{
		if(CoreDataManager.instance.CheckCanGetEnergy())
		{
			GameNoBattleActivity tDetail =  CoreDataManager.instance.m_dicNoBattleActivity[LINQUTILI];
			// The three description parts are shown on separate lines, and only while energy can
			// be claimed.
			m_arrWindowUIs[LINQUTILI]["label_Description"] = Localization.Get(tDetail.m_szDescription_1) + "\n" + Localization.Get(tDetail.m_szDescription_2) + "\n" + Localization.Get(tDetail.m_szDescription_3);
			((GameObject)m_arrWindowUIs[LINQUTILI]["obj_GetBtn"]).GetComponent<UISprite>().spriteName = "btn_most";
			((GameObject)m_arrWindowUIs[LINQUTILI]["obj_GetBtn"]).GetComponent<BoxCollider2D>().enabled = true;
			((GameObject)m_uiManager["obj_lingqutiliPoint"]).SetActive(true);
			// Returns early; the else branch below swaps the description for the key 110108 text
			// instead.
			return;
		}
		else
		{
			((GameObject)m_arrWindowUIs[LINQUTILI]["obj_GetBtn"]).GetComponent<UISprite>().spriteName = "btn_most_grey";
			((GameObject)m_arrWindowUIs[LINQUTILI]["obj_GetBtn"]).GetComponent<BoxCollider2D>().enabled = false;
			((GameObject)m_uiManager["obj_lingqutiliPoint"]).SetActive(false);
			m_arrWindowUIs[LINQUTILI]["label_Description"] = Localization.Get("110108");
		}
	}

	void OnLinQuTiLiBtn()
	{
		// Checks the claim condition again at click time, because the button state may be stale.
		if(CoreDataManager.instance.CheckCanGetEnergy())
		{
			if(MessageManager.s_instance.m_bWaiting)return;
			ActivityManager.instance.LinQuTiLi();
		}
	}

	void OnLingQuTiLiCallBack(object sender, System.EventArgs e)
	{
		// Only redraws the window; this activity opens no reward view.
		InitLinquTili();
	}

	void SetVIPLiBaoUI()
	{
		m_arrWindowUIs.Add(VIPLIBAO,((GameObject)m_uiManager["obj_viplibaoWindow"]).GetComponent<UIItemManager>());
		GameObject tParent = (GameObject)m_arrWindowUIs[VIPLIBAO]["obj_RewardParent"];
		// Both constructor arguments are 5, matching the five reward slots that OnVIPLiBao fills
		// per cell.
		m_VIPSV = new RewardTypeScrollView(MAX_VIP_PRIZE_INTANCE_ITEM_ROW_NUM,MAX_VIP_PRIZE_INTANCE_ITEM_ROW_NUM);
		m_VIPSV.Init(tParent);
		m_VIPSV.m_deleOnClick = OnVIPItemClick;
		m_VIPSV.m_deleOnCellChange = OnVIPLiBao;
	}

	void InitVIPLiBao()
	{
		if(CoreDataManager.instance.CheckCanGetVIPPrize())
		{
			((GameObject)m_uiManager["obj_viplibaoPoint"]).SetActive(true);
		}
		else
		{
			((GameObject)m_uiManager["obj_viplibaoPoint"]).SetActive(false);
		}
		// One cell per VIP prize defined in static data.
		m_VIPSV.SetScrollView(CoreStaticDataManager.instance.m_arrVipPrizes.Length);
	}
	
	void OnVIPItemClick(int index)
	{
		if(MessageManager.s_instance.m_bWaiting)return;
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 36)] = OnPrizeCallBack;
		// index selects the prize in m_arrVipPrizes; the shared prize handler is installed before
		// the request.
		ActivityManager.instance.GetPrize(CoreStaticDataManager.instance.m_arrVipPrizes[index].m_wPrizeID);
	}
	
	void OnVIPLiBao(int arrIndex, int realIndex)
	{
		// Each prize row has up to five item slots, and a null entry hides its slot, so rows can
		// show fewer items.
		for (int i = 0; i < MAX_VIP_PRIZE_INTANCE_ITEM_ROW_NUM; i++)
		{
			if(CoreStaticDataManager.instance.m_arrVIPPrizeItems[realIndex,i] != null)
			{
				m_VIPSV.m_arrRewardItemObjs[arrIndex,i].SetActive(true);
				CoreStaticDataManager.instance.m_arrVIPPrizeItems[realIndex,i].SetIcon(m_VIPSV.m_arrRewardItemUIs[arrIndex,i]);
				m_VIPSV.m_arrRewardItemUIs[arrIndex,i]["label_name"] = Localization.Get(CoreStaticDataManager.instance.m_arrVIPPrizeItems[realIndex,i].m_wGoodsName);
			}
			else
			{
				m_VIPSV.m_arrRewardItemObjs[arrIndex,i].SetActive(false);
			}
		}
		// If CheckVIPPrizeState is true and the VIP level reaches the prize's arg, the button is
		// enabled. If the state is true but the level is below arg, the button stays grey and
		// disabled. Otherwise the button is grey with key 10033.
		if(CoreDataManager.instance.CheckVIPPrizeState(realIndex))
		{
			if(CoreDataManager.instance.VIP >= CoreStaticDataManager.instance.m_arrVipPrizes[realIndex].arg)
			{
				m_VIPSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most";
				m_VIPSV.m_arrBtnColliders[arrIndex].enabled = true;
				m_VIPSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10005");
			}
			else
			{
				m_VIPSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
				m_VIPSV.m_arrBtnColliders[arrIndex].enabled = false;
				// Shows the required level, so arg 3 shows "VIP3".
				m_VIPSV.m_arrBtnLabels[arrIndex].text = string.Format("VIP{0}",CoreStaticDataManager.instance.m_arrVipPrizes[realIndex].arg);
			}
		}
		else
		{
			m_VIPSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
			m_VIPSV.m_arrBtnColliders[arrIndex].enabled = false;
			m_VIPSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10033");
		}
	}

	void SetZhaoCaiJinBao()
	{
		m_arrWindowUIs.Add(ZHAOCAIJINBAO,((GameObject)m_uiManager["obj_zhaocaijinbaoWindow"]).GetComponent<UIItemManager>());
		m_arrWindowUIs[ZHAOCAIJINBAO]["onclick_GetBtn"] = new EventDelegate(OnZhaoCaiJinBaoGetBtn);

		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 19)] = OnZhaoCaiJinBaoCallBack;
	}

	void InitZhaoCaiJinBao()
	{
		// Uses the same four placeholders as the other paid window: cost, current count, maximum
		// count and VIP level.
		m_arrWindowUIs[ZHAOCAIJINBAO]["label_Description"] = string.Format(Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[ZHAOCAIJINBAO].m_szDescription_1) + 
		                                                                  Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[ZHAOCAIJINBAO].m_szDescription_2) + 
		                                                                  Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[ZHAOCAIJINBAO].m_szDescription_3),
		                                                                  CoreDataManager.instance.GetNowZhaoCaiJinBaoCost(),
		                                                                  CoreDataManager.instance.GetNowZhaoCaiJinBaoCount(),
		                                                                  CoreDataManager.instance.GetMaxZhaoCaiJinBaoCount(),
		                                                                  CoreDataManager.instance.VIP) ;
	}
	
	void OnZhaoCaiJinBaoGetBtn()
	{
		// Same remaining-use check as OnQiFuJiangHunGetBtn: nothing happens once the current count
		// reaches the maximum.
		if(CoreDataManager.instance.GetMaxZhaoCaiJinBaoCount() - CoreDataManager.instance.GetNowZhaoCaiJinBaoCount() <= 0)return;
		if(MessageManager.s_instance.m_bWaiting)return;

		uint tCost = CoreDataManager.instance.GetNowZhaoCaiJinBaoCost();
		if(CoreDataManager.instance.Diamond < tCost)
		{
			WarnManager.instance.ShowUp(Localization.Get("tips_buyap_buyit_nogold") , Localization.Get("btn_ok"),null);
			return;
		}
		WarnManager.instance.ShowUp(string.Format(Localization.Get("tips_buymoneytimes"),tCost),Localization.Get("btn_no"),null,Localization.Get("btn_ok"),
		                            delegate()
		                            {
			m_iLastZhaoCaiCost = tCost;
			// The good at the current count index is requested, so each use moves to the next
			// entry.
			ActivityManager.instance.ZhaoCaiJingBao(CoreDataManager.instance.m_dicNoBattleActivity[ZHAOCAIJINBAO].m_arrGoodInfos[CoreDataManager.instance.GetNowZhaoCaiJinBaoCount()].m_wGoodsID);
		});
	}
	
	void OnZhaoCaiJinBaoCallBack(object sender, System.EventArgs e)
	{
		InitZhaoCaiJinBao();
		RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
		// Reports one purchase at the cost saved when the player confirmed.
		TDGAItem.OnPurchase("ZhaoCaiJinBao" , 1 , m_iLastZhaoCaiCost);
	}
}
