/*
 * Runs the diamond market panel: a scrolling list of paid goods that can switch to a page of
 * per-level VIP perks, with the player's progress toward the next VIP level. UIInstance runs once
 * from the constructor. It loads the panel, wires buttons, creates the scroll view sized to
 * PayGoods and builds sixteen VIP perk cards from static data. Each ShowUp sets m_Mark, which
 * decides where Back returns, then calls Init to refresh the VIP progress and show the page named
 * by currMarketPageType.
 */
using System;
using UnityEngine;
public class MarketUIManager : MainTypeUIViewBase
{



	/// <summary>
	/// Kept on the singleton between showings, so the market reopens on the page last chosen
	/// through OnVIP; None is handled the same as Diamond.
	/// </summary>
	public MarketPageType currMarketPageType = MarketPageType.Diamond;

	/// <summary>
	/// -1 after the parameterless ShowUp, which makes Back return to MarketFirstUIManager; any
	/// other value, set by ShowUp(int), makes Back go to the main page.
	/// </summary>
	public int m_Mark = -1;


	#region Field
	/// <summary>
	/// These two constants are the two size arguments given to the MarketScrollView constructor.
	/// </summary>
	public const int MAX_INTANCE_ITEM_ROW_NUM = 5;
	public const int MAX_INTANCE_ITEM_LINE_NUM = 1;
	/// <summary>
	/// Number of VIP cards built in UIInstance, for levels 0 to 15;
	/// CoreStaticDataManager.m_playerVip is indexed by level and must hold at least this many
	/// entries.
	/// </summary>
	public const uint MAX_VIP_NUM = 16;

	//对应UIItemManager  详见--General ->说明-->UIItemManager使用说明  使用

	private UIItemManager m_uiManager;

	private UIGrid m_Diamondgrid;

	private UIGrid m_VIPgrid;

	public MarketScrollView m_marketSV;
	//物品

	public GameObject[] m_arrObjVIPInfos;
	public UIItemManager[] m_arrUIVIPInfos;
	//VIPRootInfoTitle0  人物升级耐力上限+XX
	//VIPRootInfoTitle1  耐力储备上限+XXXX
	//VIPRootInfoTitle2  竞技场出战次数上限+XXXX
	//VIPRootInfoTitle3  国官战将花费减少XX
	//VIPRootInfoTitle4  卡牌库存数量+XXX
	//VIPRootInfoTitle5  摸金刷新次数上限+XX
	//VIPRootInfoTitle6  活动副本扫荡次数上限+X
	//VIPRootInfoTitle7  聚宝盆召唤次数上限+X
	//VIPRootInfoTitle8  副本挑战次数上限+XX
	//VIPRootInfoTitle9  将魂祈福开启+XX 
	//VIPRootInfoTitle10 启动玩家AI（false  true)
	//VIPRootInfoTitle11 开启活动副本扫荡
	//VIPRootInfoTitle12 购买PVP次数上限+X
	#endregion

	private static MarketUIManager m_instance = null;
	public static MarketUIManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new MarketUIManager();
			}
			return m_instance;
		}
	}

	public MarketUIManager()
	{
		UIInstance();
	}

	protected override void UIInstance()
	{
		this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Market/MarketUIPanel"));
		NGUITools.AdjustDepth(this.m_objSelf, 100);
		this.m_uiManager = this.m_objSelf.GetComponent<UIItemManager>();
		this.m_uiManager["onclick_BackBtn"] = new EventDelegate(Back);
		this.m_uiManager["btn_VIP"] = new EventDelegate(OnVIP);

		GameObject tempItemParent = (GameObject)this.m_uiManager["obj_ItemParent"];

		m_marketSV = new MarketScrollView(MAX_INTANCE_ITEM_ROW_NUM, MAX_INTANCE_ITEM_LINE_NUM);

		m_marketSV.Init(tempItemParent);
		// Both callbacks are attached before SetScrollView at the end of this method sizes the
		// list.
		m_marketSV.m_deleOnClick = new Action<int>(OnItemClick);
		m_marketSV.m_deleOnCellChange = new Action<int, int>(OnScrollViewChange);

		GameObject tempVIPInfoParent = (GameObject)this.m_uiManager["obj_VIPInfo"];

		m_VIPgrid = tempVIPInfoParent.GetComponent<UIGrid>();

		this.m_arrObjVIPInfos = new GameObject[MAX_VIP_NUM];
		this.m_arrUIVIPInfos = new UIItemManager[MAX_VIP_NUM];

		GameObject tempVIPInfo = Resources.Load<GameObject>("Market/VIPInfo");

		// Builds one card per VIP level; i is both the card's sibling order and the index into
		// m_playerVip, so card 3 shows the perks of VIP3.
		for (int i = 0; i < MAX_VIP_NUM; i++)
		{
			m_arrObjVIPInfos[i] = NGUITools.AddChild(tempVIPInfoParent, tempVIPInfo);
			m_arrUIVIPInfos[i] = m_arrObjVIPInfos[i].GetComponent<UIItemManager>();
			// Sibling order keeps the cards in level order, and the grid is laid out once by
			// Reposition after the loop.
			m_arrObjVIPInfos[i].transform.SetSiblingIndex(i);
			GameObject RootInfoParent = m_arrUIVIPInfos[i]["RootInfoParent"] as GameObject;

			Transform tempTrans = RootInfoParent.transform;
			StaticPlayerVIP staticplayerVIP = CoreStaticDataManager.instance.m_playerVip[i];
			m_arrUIVIPInfos[i]["label_RootVIP"] = "VIP" + i;
			// Thirteen label rows per card; the prefab must hold children VIPRootInfoTitle0
			// through VIPRootInfoTitle12, since a missing one makes FindChild return null and the
			// .gameObject access throw.
			for (int j = 0; j < 13; j++)
			{
				GameObject VIPRootInfoTitle = tempTrans.FindChild("VIPRootInfoTitle" + j).gameObject;
				UILabel tempLabel = VIPRootInfoTitle.GetComponent<UILabel>();
				switch (j)
				{
					case 0:
						tempLabel.text = Localization.Get("18105") + "+" + staticplayerVIP.m_dwEnergy;
						break;
					case 1:
						tempLabel.text = Localization.Get("18106") + "+" + staticplayerVIP.m_byStoreEnergyCount;
						break;
					case 2:
						tempLabel.text = Localization.Get("18107") + "+" + staticplayerVIP.m_wStrategy;
						break;
					case 3:
						tempLabel.text = Localization.Get("18108") + "+" + staticplayerVIP.m_byGuoGuanZhanJiangTimes;
						break;
					case 4:
						tempLabel.text = Localization.Get("18109") + "+" + staticplayerVIP.m_wCardInventoryNum;
						break;
					case 5:
						tempLabel.text = Localization.Get("18110") + "+" + staticplayerVIP.m_byBlackMarketCount;
						break;
					case 6:
						tempLabel.text = Localization.Get("18111") + "+" + staticplayerVIP.m_byBattleSweepCount;
						break;
					case 7:
						tempLabel.text = Localization.Get("18112") + "+" + staticplayerVIP.m_byZhaoCaiJinBaoTimes;
						break;
					case 8:
						tempLabel.text = Localization.Get("18113") + "+" + staticplayerVIP.m_byFuBenBattleTimes;
						break;
					case 9:
						tempLabel.text = Localization.Get("18114") + "+" + staticplayerVIP.m_byQiFuJiangHunTimes;
						break;
					case 10:
						// Shows one of the localized strings 10003 or 10004, chosen by the m_bAI
						// flag, instead of a number.
						tempLabel.text = Localization.Get("18115") + (staticplayerVIP.m_bAI ? Localization.Get("10003") : Localization.Get("10004"));
						break;
					case 11:
						// The localization key is computed, so a difficulty of 2 gives 20107 + 2 =
						// 20109, looked up as the key "20109".
						tempLabel.text = Localization.Get("18116") + Localization.Get((20107 + staticplayerVIP.m_byActivityBattleSweepDifficulty).ToString());
						break;
					case 12:
						tempLabel.text = Localization.Get("18117") + "+" + staticplayerVIP.m_byCanBuyPVPTimes;
						break;
				}
			}


		}

		m_VIPgrid.Reposition();

		// The goods count is read only here, when the panel is built, and sets how many entries
		// the list scrolls through.
		m_marketSV.SetScrollView(CoreStaticDataManager.instance.PayGoods.Length);
	}




	public override void ShowUp()
	{
		// Reset before base.ShowUp so that Back from this entry returns to the first market panel.
		m_Mark = -1;
		base.ShowUp();
		Init();
	}

	public void ShowUp(int m_dwMark)
	{
		m_Mark = m_dwMark;
		base.ShowUp();
		Init();
	}

	public void Init()
	{
		byte currVip = CoreDataManager.instance.VIP;
		// Clamped to 15, the last VIP level, so at VIP15 nextVip equals currVip and the values
		// below fall back to 0 or empty.
		byte nextVip = (byte)Mathf.Clamp(currVip + 1, 0, 15);

		uint currRMB = CoreStaticDataManager.instance.m_playerVip[currVip].m_dwRMB;
		uint nextRMB = CoreStaticDataManager.instance.m_playerVip[nextVip].m_dwRMB;
		this.m_uiManager["label_CurrVip"] = "VIP" + currVip;

		// Remaining amount to the next level, times 10: with nextRMB 100 and RMB 60 the label
		// shows (100 - 60) * 10 = 400. The subtraction is unsigned, so it expects RMB below
		// nextRMB; VIP15 shows 0.
		uint needRMB = (currVip == 15 ? 0 : nextRMB - CoreDataManager.instance.RMB) * 10;
		Debug.LogWarning("nextVip     " + nextVip);
		this.m_uiManager["label_NeedMoney"] = string.Format(Localization.Get("18103"), needRMB, nextVip);

		// Amount paid beyond the current level's threshold: with currRMB 50 and RMB 60 this is 10,
		// again unsigned, so RMB is expected to be at least currRMB.
		uint curVIPCanUseRMB = CoreDataManager.instance.RMB - currRMB;

		// Fill fraction of the progress bar: with currRMB 50, nextRMB 100 and RMB 60 it is 10 / 50
		// = 0.2, and the label below shows 10/50. At VIP15 the bar is 0 and the label empty, which
		// also avoids dividing by nextRMB - currRMB = 0.
		this.m_uiManager["spriteWidth_VIPSlider"] = (currVip == 15 ? 0 : (float)curVIPCanUseRMB / (float)(nextRMB - currRMB));

		this.m_uiManager["label_VIPProportion"] = (currVip == 15 ? string.Empty : curVIPCanUseRMB + "/" + (nextRMB - currRMB));

		//切换界面
		switch (currMarketPageType)
		{
			case MarketPageType.None:
			case MarketPageType.Diamond:

				(this.m_uiManager["obj_DiamondScrollView"] as GameObject).SetActive(true);
				(this.m_uiManager["obj_VIPScrollView"] as GameObject).SetActive(false);
				this.m_uiManager["label_VIP"] = Localization.Get("18102");
				break;
			case MarketPageType.VIP:
				(this.m_uiManager["obj_DiamondScrollView"] as GameObject).SetActive(false);
				(this.m_uiManager["obj_VIPScrollView"] as GameObject).SetActive(true);
				this.m_uiManager["label_VIP"] = Localization.Get("10011");
				break;
		} 

	}
	/// <summary>
	/// 列表内容赋值
	/// </summary>
	/// <param name="index"></param>
	private void OnItemClick(int index)
	{
		// Hands the chosen goods entry straight to the HTSDK purchase; nothing goes through
		// MessageManager here.
		HTSDK.instance.BuyProduct(CoreStaticDataManager.instance.PayGoods[index]);

	}
	/// <summary>
	/// 列表内容刷新
	/// </summary>
	/// <param name="arrIndex"></param>
	/// <param name="realIndex"></param>
	private void OnScrollViewChange(int arrIndex, int realIndex)
	{
		// arrIndex picks one of the reused cell objects and realIndex the goods entry, so one cell
		// shows different goods as the list scrolls; only reward slot 0 of each cell is filled.
		CoreStaticDataManager.instance.PayGoods[realIndex].SetIcon(m_marketSV.m_arrRewardItemUIs[arrIndex, 0]);

		m_marketSV.m_arrItemUIs[arrIndex]["label_ItemName"] = Localization.Get(CoreStaticDataManager.instance.PayGoods[realIndex].m_wGoodsName);
		m_marketSV.m_arrItemUIs[arrIndex]["label_ItemContent"] = Localization.Get(CoreStaticDataManager.instance.PayGoods[realIndex].m_wDiscribe);

		// The currency symbol depends only on the language code: "zh" gives ¥, "TW" gives NT$ and
		// any other language keeps $; the number after it is m_cost.m_dwRMB as stored.
		string m_Pay = "$";

		if(Localization.language=="zh")
		{
			m_Pay = "¥";
		}
		else if(Localization.language=="TW")
		{
			m_Pay = "NT$";
		} 

		m_marketSV.m_arrItemUIs[arrIndex]["label_NeedRMB"] = string.Format("{0} {1}", m_Pay, CoreStaticDataManager.instance.PayGoods[realIndex].m_cost.m_dwRMB);
	}
	/// <summary>
	/// VIP  兑换按钮
	/// </summary>
	private void OnVIP()
	{
		// Toggles between the two pages, then re-runs Init, which redraws the VIP progress as well
		// as switching the scroll views.
		switch (currMarketPageType)
		{
			case MarketPageType.None:
			case MarketPageType.Diamond:
				currMarketPageType = MarketPageType.VIP;
				break;
			case MarketPageType.VIP:
				currMarketPageType = MarketPageType.Diamond;
				break;
		}
		Init();
	}
	/// <summary>
	/// 退出界面
	/// </summary>
	public void Back()
	{
		// -1 means the panel was opened with the parameterless ShowUp.
		if (m_Mark == -1)
		{
			MarketFirstUIManager.instance.ShowUp();
		}
		else
		{

		MainPageUIViewManager.instance.ShowUp();
		}
	}
	/// <summary>
	/// 界面隐藏
	/// </summary>
	public override void Hide()
	{
		base.Hide();
	}
}
