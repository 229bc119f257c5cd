/*
 * Handles the server's replies for the black market, the regular store, recharge, CD keys, daily
 * reset, login completion, nickname changes and PVP, and keeps the matching CoreDataManager state
 * in step. Each handler builds a typed message from the cached buffer and updates fields such as
 * the black market pack, store pack, PVP counters or rankings. It then shows a localized warning
 * for failure codes, or raises the SocketMessageEvent callback keyed by
 * SocketMessageConverter.MakeWord so UI listeners can refresh. The black market pack array and the
 * goods list built from it share one index order, so every rebuild or update must keep that order.
 * Most handlers also call MessageManager.s_instance.DisposeTimer, some before their work and some
 * after.
 */
using System;
using UnityEngine;

public partial class CoreDataManager
{
	#region 商店

	#region 黑市数据

	/// <summary>
	/// Next time the black market refreshes on its own; the refresh ACK sets it to now plus
	/// CONST_DATA.TIME_REFRESHBLACKMARKET_INTERVAL seconds when the server reports a timed refresh.
	/// </summary>
	public DateTime AutoRefreshBlackMarketTime
	{
		get{
			return m_tAutoRefreshBlackMarketTime;
		}
		set{
			m_tAutoRefreshBlackMarketTime = value;
		}
	}

	/// <summary>
	/// Raw black market slots as sent by the server, with zero goods IDs for empty slots. Assigning
	/// through this property does not rebuild m_lstPlayerBlackMarketGoods, so callers must run
	/// InitBlackMarketData afterward.
	/// </summary>
	public sGoodsBuyPack[] BlackMarketBuyPack
	{
		get
		{
			return m_BlackMarketBuyPack;
		}
		set
		{
			m_BlackMarketBuyPack = value;
		}
	}

	#endregion

	/// <summary>
	/// 改变玩家邮件状态
	/// </summary>
	/// <param name="mailID">Mail I.</param>
	public void ChangeMailReadState(uint mailID)
	{
		// The first pass marks every mail with this ID as read rather than stopping at the first
		// match. The second pass lights the main page mail dot if any unread mail remains, and an
		// empty list turns it off.
		for(int i = 0; i < m_lstMails.Count; i++)
		{
			if(m_lstMails[i].m_dwMailID == mailID)
			{
				m_lstMails[i].m_bReadFlag = true;
			}
		}

		for(int i = 0; i < m_lstMails.Count; i++)
		{
			if(!m_lstMails[i].m_bReadFlag)
			{
				MainPageUIViewManager.instance.SetMailPoint(true);
				return;
			}
		}

		MainPageUIViewManager.instance.SetMailPoint(false);
	}

	/// <summary>
	/// Maps refresh failure codes to a warning or the generic unknown-error path; result codes not
	/// listed produce no message, and the timer is disposed in every case.
	/// </summary>
	private void On_MSG_CG_STORE_REFRESHBLACKMARKET_NAK(CacheMessage _msg)
	{
		// The result code is cast to eSTORE_RESULTCODE twice, once for the switch and once for the
		// error text, so the logged name matches the case taken.
		MSG_CG_STORE_REFRESHBLACKMARKET_NAK	kRecvFunctionMsg = new MSG_CG_STORE_REFRESHBLACKMARKET_NAK(_msg.msgBuffer);
		switch((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_FAILED:
		case eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_DEDUCTBUYBLACKMARKETPOINTFAILED:
		case eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_DEDUCT_DIAMOND_FAILED:
			UnknowError("eSTORE_RESULTCODE" + ((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode).ToString());
			break;
		case eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_NOREFRESH:
			WarnManager.instance.ShowUp(Localization.Get("118106"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_DIAMONDNOENOUGH:
			WarnManager.instance.ShowUp(Localization.Get("118102"), Localization.Get("btn_ok"), null);
			break;
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// A successful refresh replaces the whole black market pack, rebuilds the goods list and then
	/// notifies listeners.
	/// </summary>
	private void On_MSG_CG_STORE_REFRESHBLACKMARKET_ACK(CacheMessage _msg)
	{
		ushort	BLACKMARKET_REFRESH_ACK = SocketMessageConverter.MakeWord(85,4);	
		MessageManager.s_instance.DisposeTimer();
		
		MSG_CG_STORE_REFRESHBLACKMARKET_ACK	kRecvFunctionMsg = new MSG_CG_STORE_REFRESHBLACKMARKET_ACK(_msg.msgBuffer);

		// When the server flags a timed refresh, only the auto-refresh clock moves. Otherwise it
		// was a paid manual refresh, so one use is taken from BlackMarketCurrentCount and a
		// purchase is recorded for analytics.
		if( kRecvFunctionMsg.m_bRefreshTime )
		{
			this.AutoRefreshBlackMarketTime = DateTime.Now.AddSeconds(CONST_DATA.TIME_REFRESHBLACKMARKET_INTERVAL);
		}
		else
		{
			this.BlackMarketCurrentCount--;
			TDGAItem.OnPurchase("RereshBlackmarket",1, 10.0f);
		}

		// The new pack must be stored before InitBlackMarketData, which reads m_BlackMarketBuyPack
		// to rebuild m_lstPlayerBlackMarketGoods.
		this.BlackMarketBuyPack = kRecvFunctionMsg.m_BlackMarketForPacket.m_arrGoods;

		InitBlackMarketData();

		// The event fires last so listeners see the rebuilt goods list; the null check skips the
		// call when nothing is subscribed for this ID.
		if(SocketMessageEvent.instance[BLACKMARKET_REFRESH_ACK] != null)
		{
			SocketMessageEvent.instance[BLACKMARKET_REFRESH_ACK](this,null);
		}
	}

	/// <summary>
	/// Unlike the refresh NAK, this handler disposes the timer before parsing. Each currency
	/// shortfall code gets its own localized warning, while failure and missing-goods codes go to
	/// UnknowError.
	/// </summary>
	private void On_MSG_CG_STORE_BUYBLACKMARKET_NAK(CacheMessage _msg)
	{
		MessageManager.s_instance.DisposeTimer();
		MSG_CG_STORE_BUYBLACKMARKET_NAK	kRecvFunctionMsg = new MSG_CG_STORE_BUYBLACKMARKET_NAK(_msg.msgBuffer);
		switch((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_FAILED:
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSNOEXITS:
			UnknowError("eSTORE_RESULTCODE" + ((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode).ToString());
			break;
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSSOULPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSDIAMONDFAILED:
			WarnManager.instance.ShowUp(Localization.Get("118102"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSMONEYFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113103"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSFRIENDPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113111"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSPVPPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113112"), Localization.Get("btn_ok"), null);
			break;
		}
	}

	/// <summary>
	/// Any code other than the success value is routed to UnknowError with the code name appended;
	/// success does nothing further.
	/// </summary>
	private void On_MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK(CacheMessage _msg)
	{
		MessageManager.s_instance.DisposeTimer();
		MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK	kRecvFunctionMsg = new MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK(_msg.msgBuffer);
		if((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode != eSTORE_RESULTCODE.RC_BUY_GUOGUANZHANJIANG_SUCESS)
		{
			UnknowError("eSTORE_RESULTCODE" + ((eSTORE_RESULTCODE)kRecvFunctionMsg.m_iResultCode).ToString());
		}
	}

	/// <summary>
	/// After a black market purchase, this handler updates the bought slot, grants the cards and
	/// items, records analytics and passes the grants to listeners.
	/// </summary>
	private void On_MSG_CG_STORE_BUYBLACKMARKET_ACK(CacheMessage _msg)
	{
		MessageManager.s_instance.DisposeTimer();
		ushort	BUYBLACKMARKET_ACK = SocketMessageConverter.MakeWord(85, 7);
		
		MSG_CG_STORE_BUYBLACKMARKET_ACK	kRecvFunctionMsg = new MSG_CG_STORE_BUYBLACKMARKET_ACK(_msg.msgBuffer);

		// The buy count is raised first, so the slot in m_BlackMarketBuyPack and its matching
		// SingleStoreGood agree before any listener runs.
		ChangeBlackBuyCount(kRecvFunctionMsg.m_wGoods);

		// m_marketList is indexed by the goods ID from the reply, so the ID must exist in the
		// static market table; the diamond cost there is what gets reported.
		TDGAItem.OnPurchase(Localization.Get(CoreStaticDataManager.instance.m_marketList[kRecvFunctionMsg.m_wGoods].m_wGoodsName),1,CoreStaticDataManager.instance.m_marketList[kRecvFunctionMsg.m_wGoods].m_cost.m_dwDiamond);
		
		if(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_byCardCount > 0)
		{
			PlayerGetCards(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrCards);
			// The loop is bounded by m_byCardCount from the packet, so only that many leading
			// entries of m_arrCards are logged, even if the array is longer.
			for(int i = 0;i < kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_byCardCount;i++)
			{
				MyDataAnalytics.instance.BlackMarketGetCard(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrCards[i].m_Stream.ItemPart.dwCode);
			}
		}
		
		// The array starts empty rather than null, so the response object always gets a counts
		// array even when no items were granted.
		int[] dwCounts = new int[0];
		
		if(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_byItemCount > 0)
		{
			dwCounts = PlayerGetItem(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrItems);

			// dwCounts comes from PlayerGetItem, and its i-th count is paired with the i-th entry
			// of m_arrItems for analytics.
			for(int i = 0;i < dwCounts.Length;i++)
			{
				MyDataAnalytics.instance.BlackMarketGetItem(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrItems[i].m_Stream.ItemPart.dwCode,dwCounts[i]);
			}
		}

		// The response carries the raw card and item arrays plus the per-item counts, so listeners
		// can show what the purchase yielded.
		BlackMarketGetPriceResponse	response = new BlackMarketGetPriceResponse(kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrCards,kRecvFunctionMsg.m_BuyBlackMarketForPacket.m_arrItems,dwCounts);
		if(SocketMessageEvent.instance[BUYBLACKMARKET_ACK] != null)
		{
			SocketMessageEvent.instance[BUYBLACKMARKET_ACK](this,response);
		}

	}

	/// <summary>
	/// Each store failure code maps to a specific warning or to UnknowError; the timer is disposed
	/// after the message, whichever case applies.
	/// </summary>
	private void On_MSG_CG_STORE_BUYSTORE_NAK(CacheMessage _msg)
	{
		MSG_CG_STORE_BUYSTORE_NAK	response = new MSG_CG_STORE_BUYSTORE_NAK(_msg.msgBuffer);
		switch((eSTORE_RESULTCODE)response.m_iResultCode)
		{
		case eSTORE_RESULTCODE.RC_BUY_STORE_FAILED:
		case eSTORE_RESULTCODE.RC_BUY_STORE_CURRENTENERGYCOUNTFAILED:
		case eSTORE_RESULTCODE.RC_BUY_STORE_ENERGYENOUGH:
		case eSTORE_RESULTCODE.RC_BUY_STORE_NOGOODSPRIZE:
		case eSTORE_RESULTCODE.RC_BUY_STORE_BUYFAILED:
			UnknowError("eSTORE_RESULTCODE" + ((eSTORE_RESULTCODE)response.m_iResultCode).ToString());
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_CURRENTENERGYCOUNTNOTENOUGH:
			WarnManager.instance.ShowUp(Localization.Get("118103"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSPVPPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113112"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSFRIENDPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113111"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSSOULPOINTFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSMONEYFAILED:
			WarnManager.instance.ShowUp(Localization.Get("113103"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSDIAMONDFAILED:
			WarnManager.instance.ShowUp(Localization.Get("118102"), Localization.Get("btn_ok"), null);
			break;
		case eSTORE_RESULTCODE.RC_BUY_STORE_GOODSNOEXIST:
			WarnManager.instance.ShowUp(Localization.Get("118107"), Localization.Get("btn_ok"), null);
			break;
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// The server's store pack replaces StoreBuyPack wholesale before any rewards are granted.
	/// </summary>
	private void On_MSG_CG_STORE_BUYSTORE_ACK(CacheMessage _msg)
	{
		MSG_CG_STORE_BUYSTORE_ACK kRecvFunctionMsg = new MSG_CG_STORE_BUYSTORE_ACK(_msg.msgBuffer);
		
		this.StoreBuyPack = kRecvFunctionMsg.m_arrGoodsBuyPack;

		if(kRecvFunctionMsg.m_BuyStoreForPacket.m_byCardCount > 0)
		{
			PlayerGetCards(kRecvFunctionMsg.m_BuyStoreForPacket.m_arrCards);
		}
		
		// dwChangeCounts is filled by PlayerGetItem only when items are present, and is an empty
		// array otherwise; it is not used further in this method.
		int[] dwChangeCounts;

		if(kRecvFunctionMsg.m_BuyStoreForPacket.m_byItemCount > 0)
		{
			dwChangeCounts = PlayerGetItem(kRecvFunctionMsg.m_BuyStoreForPacket.m_arrItems);
		}
		else
		{
			dwChangeCounts = new int[0];
		}

		// The goods ID indexes the static market table to read the goods type that decides the
		// follow-up.
		StaticMarketInfo kData = CoreStaticDataManager.instance.m_marketList[kRecvFunctionMsg.m_wGoods];

		// Type 8 takes an empty branch, and type 2 shows the tips_buyap_buyit message and records
		// an Energy purchase; any other type gets no follow-up here.
		if(kData.m_byGoodsType == 8)
		{
		}
		else
		if(kData.m_byGoodsType == 2)
		{
			WarnManager.instance.ShowUp(Localization.Get("tips_buyap_buyit"), Localization.Get("btn_ok"), null);
			TDGAItem.OnPurchase("Energy",1, 100.0f);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// 初始化黑市数据
	/// </summary>
	private void InitBlackMarketData()
	{
		// Rebuilds the goods list from the pack, skipping slots whose goods ID is zero, so list
		// positions are pack positions with empty slots removed. For example, pack IDs [0, 12, 0,
		// 7] yield a two-entry list: 12, then 7.
		m_lstPlayerBlackMarketGoods.Clear();
		for(int i = 0; i < m_BlackMarketBuyPack.Length; i++)
		{
			if(m_BlackMarketBuyPack[i].m_wGoodsID != 0)
			{
				m_lstPlayerBlackMarketGoods.Add(new SingleStoreGood(CoreStaticDataManager.instance.m_marketList[m_BlackMarketBuyPack[i].m_wGoodsID],m_BlackMarketBuyPack[i]));
			}
		}
	}

	/// <summary>
	/// 黑市购买更新
	/// </summary>
	/// <param name="id">Identifier.黑市位置</param>
	private void ChangeBlackBuyCount(ushort id)
	{
		// goodsIndex counts only slots with a goods ID, matching how InitBlackMarketData builds
		// m_lstPlayerBlackMarketGoods. Only the first slot with the given goods ID
		// is updated.
		int goodsIndex = 0;
		// Trace with pack IDs [0, 12, 0, 7] and id 7: slot 0 is empty and not counted, slot 1
		// raises goodsIndex to 1, slot 2 is empty, and slot 3 matches, so list entry 1 receives
		// the updated pack. If no slot matches, nothing changes.
		for(int i = 0; i < m_BlackMarketBuyPack.Length; i++)
		{
			if(m_BlackMarketBuyPack[i].m_wGoodsID == id)
			{
				m_BlackMarketBuyPack[i].m_byBuyCount += 1;
				this.m_lstPlayerBlackMarketGoods[goodsIndex].m_BuyPack = m_BlackMarketBuyPack[i];
				break;
			}
			if(m_BlackMarketBuyPack[i].m_wGoodsID != 0)
			{
				goodsIndex++;
			}
		}
	}

	
	/// <summary>
	/// 改变大公告
	/// </summary>
	private void On_MSG_CG_OTHER_SSYSNOTIFY_CMD(CacheMessage _msg)
	{
		// Parses the broadcast notice, logs its content, occurrence time and show counter, and
		// hands it to AddNewNotify.
		MSG_CG_OTHER_SSYSNOTIFY_CMD	kRecvFunctionMsg = new MSG_CG_OTHER_SSYSNOTIFY_CMD(_msg.msgBuffer);
		MyDebugger.Log("   m_szContent   " + kRecvFunctionMsg.m_sNotify.m_szContent + "  m_wOccurTime  " + kRecvFunctionMsg.m_sNotify.m_wOccurTime + "  m_byShowCounter " + kRecvFunctionMsg.m_sNotify.m_byShowCounter);
		AddNewNotify(kRecvFunctionMsg.m_sNotify);
	}	

	/// <summary>
	/// 跨天
	/// </summary>
	/// <param name="_msg">Message.</param>
	private void On_MSG_CG_OTHER_NEWDAYUPDATE_CMD(CacheMessage _msg)
	{
		// On the day rollover, sweep and black market uses go back to their stored maxima, and PVP
		// attempts are set to five with the daily purchase count cleared.
		this.m_byBattleSweepCurrentCount	= instance.m_byBattleSweepMaxCount;
		this.m_byBlackMarketCurrentCount	= instance.m_byBlackMarketMaxCount;
		this.PVPTodayLeftCount				= 5;
		this.m_byPVPTodayBuyCount			= 0;
		this.m_byGuoGuanZhanJiang			= 0;
		// Array.Clear resets every element of both buy-pack arrays to its default value; the
		// arrays must already exist, since both lengths are read here.
		Array.Clear(this.m_arrStoreBuyPack, 0, this.m_arrStoreBuyPack.Length);
		Array.Clear(this.m_GuoGuanZhanJiangBuyPack, 0, this.m_GuoGuanZhanJiangBuyPack.Length);
	}

	/// <summary>
	/// 服务器模拟充值回调
	/// </summary>
	private void On_MSG_CG_OTHER_RECHARGE_ACK(CacheMessage _msg)
	{
		// Applies the server's recharge total and notifies listeners on the recharge event ID.
		ushort	BUYSTORE_RECHARGE = SocketMessageConverter.MakeWord(89,1);

		MSG_CG_OTHER_RECHARGE_ACK	kRecvFunctionMsg = new MSG_CG_OTHER_RECHARGE_ACK(_msg.msgBuffer);

		// m_dwRMB is updated before GetVipUpNumber, so that recalculation sees the new total and
		// listeners run after it.
		m_dwRMB	= kRecvFunctionMsg.m_dwRMB;

		GetVipUpNumber();

		if(SocketMessageEvent.instance[BUYSTORE_RECHARGE] != null)
		{
			SocketMessageEvent.instance[BUYSTORE_RECHARGE](this,null);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// The timer is disposed first and no payload is read; the event just tells listeners the key
	/// was accepted.
	/// </summary>
	private void On_MSG_CG_OTHER_USECDKEY_ACK(CacheMessage _msg)
	{
		MessageManager.s_instance.DisposeTimer();
		ushort CDKEY_USE_ACK = SocketMessageConverter.MakeWord(89,16);
		if(SocketMessageEvent.instance[CDKEY_USE_ACK] != null)
		{
			SocketMessageEvent.instance[CDKEY_USE_ACK](this,null);
		}
	}

	/// <summary>
	/// Success needs no message. Already-used, once-per-batch and expired codes each get their own
	/// warning, and every remaining listed failure shares one generic warning.
	/// </summary>
	private void On_MSG_CG_OTHER_USECDKEY_NAK(CacheMessage _msg)
	{
		MessageManager.s_instance.DisposeTimer();
		ushort NDKEY_USE_NAK = SocketMessageConverter.MakeWord(89,1);
		MSG_CG_OTHER_USECDKEY_NAK kRecvFunctionMsg = new MSG_CG_OTHER_USECDKEY_NAK(_msg.msgBuffer);
		switch((eGAME_GAIN_PRIZE_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_SUCCESS:
			break;
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_ALREADYUSED:
			WarnManager.instance.ShowUp(Localization.Get("23104"), Localization.Get("btn_ok"), null);
			break;
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_BATCH_ONLY_ONCE:
			WarnManager.instance.ShowUp(Localization.Get("23105"), Localization.Get("btn_ok"), null);
			break;
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_OVERDUE:
			WarnManager.instance.ShowUp(Localization.Get("23106"), Localization.Get("btn_ok"), null);
			break;
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_NOEXIST:
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_PRIZEID_ERROR:
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_FAILE:
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_TIME_NOT_YET:
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_BATCH_ERROR:
		case eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_UNKNOW_ERROR:
			WarnManager.instance.ShowUp(Localization.Get("23107"), Localization.Get("btn_ok"), null);
			break;
		}
	}

	#region PlayerInitOver重练玩家相关数据
	/// <summary>
	/// 玩家初始化
	/// </summary>
	private void On_MSG_CG_OTHER_NOVICESTEP_ACK(CacheMessage _msg)
	{
		// The reply body is parsed but not read; the handler only raises the event for this
		// function ID and then disposes the timer.
		ushort	MSG_FUNCTION_ID = SocketMessageConverter.MakeWord(89,LEIJICHONGZHI);
		MSG_CG_OTHER_NOVICESTEP_ACK	kRecvFunctionMsg = new MSG_CG_OTHER_NOVICESTEP_ACK(_msg.msgBuffer);
		if(SocketMessageEvent.instance[MSG_FUNCTION_ID] != null)
		{
			SocketMessageEvent.instance[MSG_FUNCTION_ID](this,null);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// 玩家数据初始化完毕
	/// </summary>
	private void On_MSG_CG_OTHER_PLAYERINITOVER_CMD(CacheMessage _msg)
	{
		// Runs when the server finishes sending the player's data.
		MessageManager.s_instance.DisposeTimer();
		ushort	LOADING_END = SocketMessageConverter.MakeWord(89,14);
		// The SDK receives the new-player flag as the string "1" or "0", alongside server ID,
		// server name, character ID, nickname and level.
		string sign = m_bIsNewPlayer ? "1" : "0";
		HTSDK.instance.OnPlayerEnterGame(m_wServerID.ToString(),LoginManager.inatance.server_Name,dwCharID.ToString(),this.m_szNickName,m_byLevel.ToString(), sign);
		// The reinforcement list is cleared before analytics logon and the loading-end event, so
		// listeners start from an empty list.
		reinforcementList.Clear();
		MyDataAnalytics.instance.OnLogon(dwCharID,m_szNickName,m_wServerID,m_byLevel);
		if(SocketMessageEvent.instance[LOADING_END] != null)
		{
			SocketMessageEvent.instance[LOADING_END](this,null);
		}
	}

	/// <summary>
	/// 修改名字
	/// </summary>
	/// <param name="_msg">Message.</param>
	private void On_MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK(CacheMessage _msg)
	{
		// Only success records a purchase and shows the success message.
		MessageManager.s_instance.DisposeTimer();
		ushort	MDY_NAME_ACK = SocketMessageConverter.MakeWord(100,3);

		MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK kRecvFunctionMsg = new MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK(_msg.msgBuffer);
		// Failed, illegal and duplicate-name codes reopen the nickname dialog through the
		// warning's confirm callback, so the player can try again; the unknown code goes to
		// UnknowError.
		switch ((eCLIENT_CHANGE_NICK_NAME)kRecvFunctionMsg.m_iResultCode)
		{
		case eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_SUCCESS:
			TDGAItem.OnPurchase("ChangeNickName",1, 200.0f);
			WarnManager.instance.ShowUp(Localization.Get("110005"),Localization.Get("10001"), null);
			break;
		case eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_FAILED:
		case eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_ILLEGAL:
			WarnManager.instance.ShowUp(Localization.Get("110009"),Localization.Get("10001"),()=>{ChangeNickNameUIManager.instance.ShowUp();});
			break;
		case eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_OVERLAP:
			WarnManager.instance.ShowUp(Localization.Get("110006"),Localization.Get("10001"),()=>{ChangeNickNameUIManager.instance.ShowUp();});
			break;
		case eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_UNKNOW:
			UnknowError("eCLIENT_CHANGE_NICK_NAME" + "RC_CLIENT_CHANGE_NICK_NAME_UNKNOW");
			break;
		}
	}

	/// <summary>
	/// 发送名字
	/// </summary>
	/// <param name="_msg">Message.</param>
	private void On_MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD(CacheMessage _msg)
	{
		// The server's nickname is stored first, so the top bar refresh and SDK call both use the
		// new value.
		MessageManager.s_instance.DisposeTimer();
		MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD kRecvFunctionMsg  = new MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD(_msg.msgBuffer);
		this.NickName = kRecvFunctionMsg.m_szNickName;
		MenuSceneUpperUIViewManager.instance.SetNickName();
		HTSDK.instance.OnRoleNameChanged(kRecvFunctionMsg.m_szNickName);
	}

	/// <summary>
	/// 初始化PVP排行榜
	/// </summary>
	/// <param name="m_PVPRank">Rank message.</param>
	public void InitPvpRanking(MSG_CG_PVP_PVP_RANKING_ACK m_PVPRank)
	{
		// Builds exactly 50 rows in rank order, filling each rank from the server list when
		// present and from the robot table otherwise.
		m_lstPVPRankingInfos.Clear();
		// Rank is i + 1, so slot 0 holds rank 1. For example, if the server sends ranks 1 and 3,
		// the rows are real, robot, real, and then robots for ranks 4 to 50. The inner loop breaks
		// at the first match, so a duplicated rank adds only one row.
		for(int i = 0; i < 50; i++)
		{
			bool	IsAddRobot = false;
			for(int j = 0; j < m_PVPRank.m_byCount; j++)
			{
				if(i + 1 == m_PVPRank.m_sPVPRankingInfo[j].m_wPVPRanking)
				{
					IsAddRobot = true;
					m_lstPVPRankingInfos.Add(new PVPRankingInfo(m_PVPRank.m_sPVPRankingInfo[j]));
					break;
				}
			}
			// m_dicRobots must hold an entry for every rank from 1 to 50 not covered by the server
			// list.
			if(!IsAddRobot)
			{
				m_lstPVPRankingInfos.Add(new PVPRankingInfo(CoreStaticDataManager.instance.m_dicRobots[(ushort)(i+1)]));
			}
		}
	}

	/// <summary>
	/// 初始化选人信息
	/// </summary>
	/// <param name="ranking">Ranking.</param>
	public void InitPlayer(ushort ranking, bool isHave, sPlayerPVPBattleArray sPlayerPVPBattleArray)
	{
		// When the server sent a real battle array it is used; otherwise the robot lineup for this
		// ranking is loaded, so m_dicRobots must have that key.
		if(isHave)
		{
			m_sPlayerPVPBattleArray = new PlayerPVPBattleArray(sPlayerPVPBattleArray);
		}
		else
		{
			m_sPlayerPVPBattleArray = new PlayerPVPBattleArray(CoreStaticDataManager.instance.m_dicRobots[ranking]);
		}
	}

	/// <summary>
	/// 初始化PVP对阵表
	/// </summary>
	/// <param name="result">Result.</param>
	public void InitPvpPlayers(MSG_CG_PVP_QUERYLIST_ACK result)
	{
		// The raw reply is kept in queryList, and the player list is rebuilt with one or more rows
		// per ranking in m_wTwentyRanking, in that array's order.
		queryList = result;
		m_lstPVPPlayerInfo.Clear();
		// The inner loop has no break, so every server entry whose ranking matches adds a row.
		// IsRobot becomes true on a match, and while it stays false the robot for that ranking
		// fills the slot.
		for(int i = 0; i < result.m_wTwentyRanking.Length; i++)
		{
			bool	IsRobot = false;
			for(int j = 0; j < result.m_byCount; j ++)
			{
				if(result.m_wTwentyRanking[i] == result.m_sPVPPlayerInfo[j].m_dwRanking)
				{
					IsRobot	= true;
					m_lstPVPPlayerInfo.Add(new PVPPlayerInfo(result.m_sPVPPlayerInfo[j]));
				}
			}
			if(!IsRobot)
			{
				string name = CoreStaticDataManager.instance.m_dicRobots[result.m_wTwentyRanking[i]].m_desRobotName;
				m_lstPVPPlayerInfo.Add(new PVPPlayerInfo(CoreStaticDataManager.instance.m_dicRobots[result.m_wTwentyRanking[i]]));
			}
		}
	}
	
	/// <summary>
	/// 检查PVE阵型摆放
	/// </summary>
	/// <returns><c>true</c>, if PVE lineup was checked, <c>false</c> otherwise.</returns>
	/// <param name="lineIndex">Line index.</param>
	public bool	CheckPVELineUp(int lineIndex)
	{
		// A row passes only if all three positions are filled.
		bool	IsAddLineSuccess = true;
		// Positions 0 to 2 of row lineIndex are checked, and any holding 65535 makes the result
		// false. For example, [4, 65535, 9] returns false.
		for(int i = 0; i < 3; i ++)
		{
			if(instance.m_arrBattleArray[lineIndex,i] == 65535)
			{
				IsAddLineSuccess = false;
			}
		}
		return IsAddLineSuccess;
	}

	/// <summary>
	/// The server's remaining and purchased PVP counts overwrite local values before listeners are
	/// told.
	/// </summary>
	private void On_MSG_CG_PVP_BUYCOUNT_ACK(CacheMessage _msg)
	{
		ushort	PVPBUYCOUNT_ACK = SocketMessageConverter.MakeWord(88,9);

		MSG_CG_PVP_BUYCOUNT_ACK kRecvFunctionMsg = new MSG_CG_PVP_BUYCOUNT_ACK(_msg.msgBuffer);

		this.PVPTodayLeftCount	= kRecvFunctionMsg.m_byLeftPVPCount;
		this.PVPTodayBuyCount	= kRecvFunctionMsg.m_byBuyCount;

		if(SocketMessageEvent.instance[PVPBUYCOUNT_ACK] != null)
		{
			SocketMessageEvent.instance[PVPBUYCOUNT_ACK](this,null);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// Saving a PVP lineup also returns the remaining attempts and a PVP point grant.
	/// </summary>
	private void On_MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK(CacheMessage _msg)
	{
		ushort		RCVPVPPOINT = SocketMessageConverter.MakeWord(88,XIANSHIDUIHUAN);
		MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK kRecvFunctionMsg = new MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK(_msg.msgBuffer);
		
		this.PVPTodayLeftCount = kRecvFunctionMsg.m_byLeftCount;
		
		// PlayerGetPVPPoint applies the granted points, and its return value is wrapped for
		// listeners of this event.
		PVPPointEventArgs _eventArgs = new PVPPointEventArgs(this.PlayerGetPVPPoint(kRecvFunctionMsg.m_sGiveItemPacket_PVP.m_dwPVPPoint));
		if(SocketMessageEvent.instance[RCVPVPPOINT] != null)
		{
			SocketMessageEvent.instance[RCVPVPPOINT](this,_eventArgs);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// The chosen opponent's lineup is stored through InitPlayer, using m_dwPosIndex as the robot
	/// ranking key, before listeners are notified.
	/// </summary>
	private void On_MSG_CG_PVP_CHOOSEENEMY_ACK(CacheMessage _msg)
	{
		ushort	RCVPVPENEMY = SocketMessageConverter.MakeWord(88,4);
		MSG_CG_PVP_CHOOSEENEMY_ACK kRecvFunctionMsg = new MSG_CG_PVP_CHOOSEENEMY_ACK(_msg.msgBuffer);

		InitPlayer(kRecvFunctionMsg.m_dwPosIndex, kRecvFunctionMsg.m_bIsHave, kRecvFunctionMsg.m_sPlayerPVPBattleArray);
		if(SocketMessageEvent.instance[RCVPVPENEMY] != null)
		{
			SocketMessageEvent.instance[RCVPVPENEMY](this,null);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// No local state changes here; the battle-end reward packet is forwarded to listeners.
	/// </summary>
	private void On_MSG_CG_PVP_OVERBATTLE_ACK(CacheMessage _msg)
	{
		ushort	RCVPVPENEMY = SocketMessageConverter.MakeWord(88, 7);
		
		MSG_CG_PVP_OVERBATTLE_ACK kRecvFunctionMsg = new MSG_CG_PVP_OVERBATTLE_ACK(_msg.msgBuffer);
		
		PVPOverBattleAck _eventArgs = new PVPOverBattleAck(kRecvFunctionMsg.m_sGiveItemPacket_PVP);

		if(SocketMessageEvent.instance[RCVPVPENEMY] != null)
		{
			SocketMessageEvent.instance[RCVPVPENEMY](this,_eventArgs);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// InitPvpPlayers runs before the event, so listeners read the rebuilt opponent list.
	/// </summary>
	private void On_MSG_CG_PVP_QUERYLIST_ACK(CacheMessage _msg)
	{
		ushort	RCVPVPLIST = SocketMessageConverter.MakeWord(88,1);

		MSG_CG_PVP_QUERYLIST_ACK kRecvFunctionMsg = new MSG_CG_PVP_QUERYLIST_ACK(_msg.msgBuffer);

		InitPvpPlayers(kRecvFunctionMsg);

		if(SocketMessageEvent.instance[RCVPVPLIST] != null)
		{
			SocketMessageEvent.instance[RCVPVPLIST](this,null);
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// Each buy-count failure gets its own warning, and success is a no-op; RCVPVPPOINTFAILED-style
	/// IDs built here are not raised.
	/// </summary>
	private void On_MSG_CG_PVP_BUYCOUNT_NAK(CacheMessage _msg)
	{
		ushort	PVPBUYCOUNT_FAILED = SocketMessageConverter.MakeWord(88,LEIJICHONGZHI);

		MSG_CG_PVP_BUYCOUNT_NAK kRecvFunctionMsg = new MSG_CG_PVP_BUYCOUNT_NAK(_msg.msgBuffer);
		switch((ePVP_BUY_COUNT_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_DiamondLess:
			WarnManager.instance.ShowUp(Localization.Get("tips_recruit_nogold"), Localization.Get("btn_ok"), null);
			break;

		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_FAILED:
			WarnManager.instance.ShowUp(Localization.Get("116117"), Localization.Get("btn_ok"), null);
			break;
		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_MAX:
			WarnManager.instance.ShowUp(Localization.Get("tips_nopvptimestobuy"), Localization.Get("btn_ok"), null);		
			break;
		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_PVPCountMore:
			WarnManager.instance.ShowUp(Localization.Get("tips_buypvptimestips"), Localization.Get("btn_ok"), null);
			break;
		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_UNKNOW_ERROR:
			WarnManager.instance.ShowUp(Localization.Get("119102"), Localization.Get("btn_ok"), null);
			break;
		case ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_SUCCESS:
			break;
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// Failed and unknown codes share one warning, and the already-settled code has its own;
	/// success shows nothing.
	/// </summary>
	private void On_MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK(CacheMessage _msg)
	{
		ushort	RCVPVPPOINTFAILED = SocketMessageConverter.MakeWord(88,LEIJICHONGZHI + 3);

		MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK kRecvFunctionMsg = new MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK(_msg.msgBuffer);
		switch((ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE.RC_DB_CLEINT_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SUCCESS:
			break;
		case ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE.RC_DB_CLEINT_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_FAILED:
		case ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE.RC_DB_CLEINT_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_UNKNOW_ERROR:
			WarnManager.instance.ShowUp(Localization.Get("119103"), Localization.Get("btn_ok"), null);
			break;
		case ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE.RC_DB_CLEINT_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_IsSettle:
			WarnManager.instance.ShowUp(Localization.Get("119105"), Localization.Get("btn_ok"), null);
			break;
		}
		MessageManager.s_instance.DisposeTimer();
	}

	/// <summary>
	/// Both the too-few-attempts and low-ranking codes show the same tips_nopvptimes message, and
	/// the timer is disposed after any case.
	/// </summary>
	private void On_MSG_CG_PVP_CHOOSEENEMY_NAK(CacheMessage _msg)
	{
		ushort	RCVPVPENEMYFAILED = SocketMessageConverter.MakeWord(88,5);

		MSG_CG_PVP_CHOOSEENEMY_NAK kRecvFunctionMsg = new MSG_CG_PVP_CHOOSEENEMY_NAK(_msg.msgBuffer);
		
		switch((ePVP_CHOOSEENEMY_RESULTCODE)kRecvFunctionMsg.m_iResultCode)
		{
		case ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_FAILED:
			WarnManager.instance.ShowUp(Localization.Get("119106"), Localization.Get("btn_ok"), null);
			break;
		
		case ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_PVPCountLess:
			WarnManager.instance.ShowUp(Localization.Get("tips_nopvptimes"), Localization.Get("btn_ok"), null);
			break;
		
		case ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_UNKNOW_ERROR:
			WarnManager.instance.ShowUp(Localization.Get("tips_allerror"), Localization.Get("btn_ok"), null);
			break;

		case ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_Your_Ranking_LOW:
			WarnManager.instance.ShowUp(Localization.Get("tips_nopvptimes"), Localization.Get("btn_ok"), null);
			break;
		}
		MessageManager.s_instance.DisposeTimer();
	}
	#endregion

	#endregion
}
