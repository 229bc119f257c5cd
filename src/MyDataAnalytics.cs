/*
 * Reports game actions to TalkingData through one lazily created shared instance. Creating that
 * instance also spawns a persistent GameObject carrying TalkingDataScript, which ends the session
 * when the app quits. OnLogon must run first: it starts the session and stores the account that
 * TalkingDataScript checks before ending it. Each event method then builds a fresh dictionary of
 * parameters, turning IDs into text and keeping counts as integers, and sends it under a name from
 * AnalyticsEventID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyDataAnalytics 
{
	/// <summary>
	/// Runs only from the instance getter, so one "TalkingData" object is made; DontDestroyOnLoad
	/// keeps it, and its quit handler, alive across scene changes.
	/// </summary>
	public MyDataAnalytics()
	{
		GameObject obj = new GameObject("TalkingData");
		UnityEngine.Object.DontDestroyOnLoad(obj);
		obj.AddComponent<TalkingDataScript>();
	}
	
	private static MyDataAnalytics m_instance = null;
	public static MyDataAnalytics instance
	{
		get 
		{
			// Creation happens on first access, so the GameObject appears the first time any
			// caller touches instance.
			if( m_instance == null )
			{
				m_instance = new MyDataAnalytics();
			}

			return m_instance;
		}
	}

	/// <summary>
	/// Event names passed to TalkingDataGA.OnEvent; the class is private, so callers pick an event
	/// only by calling the matching method below.
	/// </summary>
	private class AnalyticsEventID
	{
		public const string EventCardDevour				= "CardDevour";
		public const string EventCardRankUp				= "CardRankUp";
		public const string EventCardIntensify			= "CardIntensify";

		public const string EventCardRecruit_D_Card		= "CardRecruit_D_Card";
		public const string EventCardRecruit_D_Item		= "CardRecruit_D_Item";
		public const string EventCardRecruit_F_Card		= "CardRecruit_F_Card";
		public const string EventCardRecruit_F_Item		= "CardRecruit_F_Item";

		//装备洗练
		public const string EventEquipBaptize			= "EquipBaptize";

		//消耗铜钱
		public const string EventSliverCoin				= "SliverCoin";
		//消耗魂三
		public const string EventSoulPoint				= "SoulPoint";
		//消耗友情点
		public const string EventFriendPoint			= "FriendPoint";
		//消耗PVP点
		public const string EventPVPPoint				= "PVPPoint";
		//消耗威名点
		public const string EventWeiMingPoint			= "WeiMingPoint";

		//战斗结束获得卡片(每个战斗结束都算一次)
		public const string EventBattleGetCard			= "BattleGetCard";
		//战斗结束获得物品(每个战斗结束都算一次)
		public const string EventBattleGetItem			= "BattleGetItem";

		//战斗扫荡获得卡片
		public const string EventBattleSwapGetCard		= "BattleGetCard";
		//战斗扫荡获得物品
		public const string EventBattleSwapGetItem		= "BattleGetItem";

		//系统商店获得卡片
		public const string EventBlackMarketGetCard		= "BlackMarketGetCard";
		//系统商店获得物品
		public const string EventBlackMarketGetItem		= "BlackMarketGetItem";

		//扫荡
		public const string EventBattleSwap				= "BattleSwap";

		//探索
		public const string EventExplore				= "Explore";
		//探索获得卡片
		public const string EventExploreGetCard			= "ExploreGetCard";
		//探索获得物品
		public const string EventExploreGetItem			= "ExploreGetItem";

		//签到
		public const string EventSignin					= "Signin";
		//签到获得卡片
		public const string EventSigninGetCard			= "SigninGetCard";
		//签到获得物品
		public const string EventSigninGetItem			= "SigninGetItem";

		//威名获得卡片
		public const string EventWeiMingGetCard			= "WeiMingGetCard";
		//威名获得物品
		public const string EventWeiMingGetItem			= "WeiMingGetItem";

		//设置阵型
		public const string EventSetFormation			= "SetFormation";
		//启用阵型
		public const string EventUseFormation			= "UseFormation";
	}

	/// <summary>
	/// Stays null until OnLogon runs; TalkingDataScript reads it to decide whether a session was
	/// started and must be ended.
	/// </summary>
	public TDGAAccount		m_cAccount;

	private const string m_szAppID 					= "YOUR_TALKINGDATA_APP_ID";
	private const string m_szChannel 				= "HT";

	/// <summary>
	/// Starts the session with the fixed app ID and channel, then registers the player; the numeric
	/// ID becomes the account key as text, for example 10025 becomes "10025", and the server number
	/// is also sent as text. Calling it again repeats OnStart and replaces m_cAccount.
	/// </summary>
	public void OnLogon(uint NumID, string nickName, ushort serverName, int lv)
	{
		TalkingDataGA.OnStart(m_szAppID, m_szChannel);
		m_cAccount		=	TDGAAccount.SetAccount(NumID.ToString());
		m_cAccount.SetAccountType(AccountType.TYPE1);
		m_cAccount.SetGameServer(serverName.ToString());
		m_cAccount.SetAccountName(nickName);
		m_cAccount.SetLevel(lv);
	}

	//卡片吞噬
	public void CardDevourEvent(uint cardID)
	{
		// Devour, rank-up and intensify events all use the key TargetCard with the card ID as
		// text.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("TargetCard", cardID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardDevour, eventData);

	}

	//卡片升阶
	public void CardRankUpEvent(uint cardID)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("TargetCard", cardID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardRankUp, eventData);
	}

	//卡牌强化
	public void CardIntensifyEvent(uint cardID)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("TargetCard", cardID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardIntensify, eventData);
	}

	//装备洗练
	public void EquipBaptizeEvent(uint cardID, uint equipID)
	{
		// Sends the card and equipment IDs together as text under separate keys.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("TargetCard", cardID.ToString());
		eventData.Add("TargetEquip", equipID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventEquipBaptize, eventData);
	}

	//系统商店获得卡片
	public void BlackMarketGetCard(uint cardID)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetCard", cardID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventBlackMarketGetCard, eventData);
	}

	//系统商店获得物品
	public void BlackMarketGetItem(uint itemID, int num)
	{
		// GetItem holds the item ID as text while Num keeps the quantity as a number, the same
		// pair every item-reward method here uses.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetItem", itemID.ToString());
		eventData.Add("Num", num);
		TalkingDataGA.OnEvent(AnalyticsEventID.EventBlackMarketGetItem, eventData);
	}

	//战斗扫荡
	public void BattleSweep(ushort battleID)
	{
		// The battle ID goes out as text under BattleScene.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("BattleScene", battleID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventBattleSwap, eventData);
	}

	//战斗奖励
	public void BattleReward(CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemCount)
	{
		// Sends one event per card and one per item, so a battle with 2 cards and 3 items produces
		// 5 events; cards and items both take their ID from m_Stream.ItemPart.dwCode.
		for(int i=0; i<cards.Length; i++)
		{
			Dictionary<string, object> eventData = new Dictionary<string, object>();
			eventData.Add("GetCard", cards[i].m_Stream.ItemPart.dwCode.ToString());
			TalkingDataGA.OnEvent(AnalyticsEventID.EventBattleGetCard, eventData);
		}

		for(int i=0; i<items.Length; i++)
		{
			Dictionary<string, object> eventData = new Dictionary<string, object>();
			eventData.Add("GetItem", items[i].m_Stream.ItemPart.dwCode.ToString());
			// itemCount is read in step with items, so it needs at least items.Length entries or
			// an IndexOutOfRangeException stops the loop; with 2 items and itemCount {3, 1}, the
			// events carry Num 3 and Num 1.
			eventData.Add("Num", itemCount[i]);
			TalkingDataGA.OnEvent(AnalyticsEventID.EventBattleGetItem, eventData);
		}
	}

	//卡片招魂D系列获得卡片
	public void CardRecruit_D_Event_Card(uint card)
	{
		// The D and F recruit methods send the same parameters and differ only in event name.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetCard", card.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardRecruit_D_Card, eventData);
	}

	//卡片招魂D系列获得物品
	public void CardRecruit_D_Event_Item(uint item, int num)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetItem", item.ToString());
		eventData.Add("Num", num);
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardRecruit_D_Item, eventData);
	}
	
	//卡片招魂F系列获得卡片
	public void CardRecruit_F_Event_Card(uint card)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetCard", card.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardRecruit_F_Card, eventData);
	}
	
	//卡片招魂F系列获得物品
	public void CardRecruit_F_Event_Item(uint item, int num)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("GetItem", item.ToString());
		eventData.Add("Num", num);
		TalkingDataGA.OnEvent(AnalyticsEventID.EventCardRecruit_F_Item, eventData);
	}

	//设置阵型
	public void SetFormation(byte formationID)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		// The byte ID is sent as text, so 3 becomes "3"; SetFormation and UseFormation differ only
		// in event name.
		eventData.Add("FormationID", formationID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventSetFormation, eventData);
	}

	//启用阵型
	public void UseFormation(byte formationID)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("FormationID", formationID.ToString());
		TalkingDataGA.OnEvent(AnalyticsEventID.EventUseFormation, eventData);
	}
}
