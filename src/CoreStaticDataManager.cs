/*
 * Loads the game's static configuration tables once, in the constructor, and answers lookups
 * against them. Most tables come from GetStaticMultiRowTable, which reads text from AssetsManager
 * when it has the file and otherwise from a Resources TextAsset under Txt/; each DataTable row
 * becomes one typed record, kept in an array or in a dictionary keyed by that record's id.
 * Activities, tasks, achievements, market goods, prizes and the strength reply value come from
 * LuaFormulae instead. The static instance property creates the shared object on first read. The
 * VIP and first-recharge prize views are built only when InitVIPPrizes and InitShouChongPrize are
 * called, which read the server id from CoreDataManager; until then those fields are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CoreStaticDataManager
{
	/// <summary>
	/// Column count of m_arrVIPPrizeItems, so it caps how many goods one VIP prize can hold; a
	/// prize with more goods makes InitVIPPrizeGoods index past the row.
	/// </summary>
	public const int MAX_VIP_PRIZE_GOODS_ITEM_NUM = 5;
	/// <summary>
	/// Fills every readonly table; the readonly fields can only be assigned here. m_bInited is set
	/// before any table loads, so it reads true even while loading is still under way or if a
	/// loader throws.
	/// </summary>
	public CoreStaticDataManager()
	{
        m_bInited = true;
		
		m_dicCards 					= InitStaticCardInfo();
		m_dicNPCs 					= InitStaticNPCInfo();
		m_dicRobots 				= InitStaticRobot();
		m_dicPlayerExp 				= InitStaticPlayerExp();
		m_playerVip 				= InitStaticPlayerVip();
		m_cardExp 					= InitStaticCardExp();
		m_needMats 					= InitStaticNeedMaterials();
		m_dicBattleScenes 			= InitStaticBattleScene();
		// Must come after m_dicBattleScenes is filled on the line above, because
		// InitlegendBattleScene scans that dictionary.
		m_lstLegendBattleScenes 	= InitlegendBattleScene();
		m_dicParagraphs 			= InitStaticParagraph();
		m_dicChapters				= InitStaticChapter();
		m_dicResourcesContent 		= InitStaticResourcesContent();
		m_formations 				= InitStaticFormation();
		m_dicItems 					= InitStaticItemInfo();
		m_dicResources 				= InitStaticResource();
		m_dicAudioResources 		= InitStaticAudioResource();
		m_dicSkills					= InitStaticSkill();
		m_playerIconInfos 			= InitStaticPlayerIconInfo();
		m_guideInfos 				= InitStaticGuideInfo();
		m_guideFlows 				= InitStaticGuideFlow();
		m_gameTips					= InitStaticGameTips();
		m_arrTalkings 				= InitStaticTalkings();
		m_lstSurname 				= InitSurName();
		m_lstName 					= InitName();
		m_lstLocalizationTable 		= InitStaticLocalization();
		m_dicAllActivities 			= LuaFormulae.instance.GetAllActivitiesData();
		m_taskData 					= LuaFormulae.instance.GetTask().ToArray();
		m_arrAchievements 			= LuaFormulae.instance.GetAchievement().ToArray();
		m_marketList 				= LuaFormulae.instance.InitAllGoodsData();
		m_dicPrizes 				= LuaFormulae.instance.InitAllPrizeData();
		m_dwStrengthReply 			= LuaFormulae.instance.StrengthReply();
	}
	
	/// <summary>
	/// Backing field for the instance property; stays null until the first read of instance.
	/// </summary>
	private static CoreStaticDataManager m_instance = null;
	/// <summary>
	/// 获取指定的成就数据
	/// </summary>
	/// <returns>成就数据结构</returns>
	/// <param name="id">成就编号.</param>
	public StaticAchDataInfo GetAchievementInfoByID ( ushort id )
	{
		// Linear scan over the achievements array; the first entry with a matching id wins.
		for ( int i = 0 ; i < m_arrAchievements.Length; i ++)
		{
			if ( m_arrAchievements[i].m_wID == id )
				return m_arrAchievements[i];
		}
		// Reached only when no id matched; after the assertion the caller gets null.
		UnityAssert.Assert( false, string.Format( "找不到成就：{0}", id ) );
		return null;
	}
	
	/// <summary>
	/// 获取指定的活动数据
	/// </summary>
	/// <returns>活动数据结构</returns>
	/// <param name="_id">活动编号.</param>
	public GameActivity GetActivityByID( ushort _id )
	{
		// The assertion comes first; if execution continues with a missing key, the Dictionary
		// indexer on the next line throws KeyNotFoundException.
		UnityAssert.Assert(m_dicAllActivities.ContainsKey(_id), string.Format("找不到活动：{0}", _id));
		return m_dicAllActivities[_id];
	}
	
	/// <summary>
	/// Each row becomes one StaticAudioResource keyed by its m_id; Dictionary.Add throws
	/// ArgumentException if two rows share an id.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticAudioResource> InitStaticAudioResource()
	{
		DataTable data = GetStaticMultiRowTable( "AudioResource" );
		System.Collections.Generic.Dictionary<uint, StaticAudioResource> dic = new System.Collections.Generic.Dictionary<uint, StaticAudioResource>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticAudioResource splitedline = new StaticAudioResource( data[i] );
			dic.Add( splitedline.m_id, splitedline);
		}
		return dic;
	}
	
	/// <summary>
	/// Lets callers test an id before GetResourcesAudioById, which asserts on a missing id.
	/// </summary>
	public bool CheckAudioSource ( uint id )
	{
		return m_dicAudioResources.ContainsKey( id );
	}
	
	public AudioClip GetResourcesAudioById( uint id )
	{
		UnityAssert.Assert( m_dicAudioResources.ContainsKey( id ), string.Format("找不到这个资源'{0}'，策划干毛线呢！", id) );
		// Loads from Resources with the path "sound/" plus the row's resource name, with no
		// AssetsManager fallback, unlike GetResourceTextureById.
		return Resources.Load<AudioClip>("sound/" + m_dicAudioResources[id].m_szResourceName );
		
	}
	
	
	/// <summary>
	/// Battle scenes keyed by m_id; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<ushort, StaticBattleScene> InitStaticBattleScene()
	{
		DataTable data = GetStaticMultiRowTable( "BattleScene" );
		System.Collections.Generic.Dictionary<ushort, StaticBattleScene> dic = new System.Collections.Generic.Dictionary<ushort, StaticBattleScene>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticBattleScene splitedline = new StaticBattleScene( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	/// <summary>
	/// Collects the keys of every scene whose battle type is BiographyBattle, in dictionary
	/// enumeration order. Keys and Values of one Dictionary enumerate in matching order, so the key
	/// at i belongs to the value at i.
	/// </summary>
	private ushort[] InitlegendBattleScene()
	{
		List<ushort> result = new List<ushort>();
		for (int i = 0 ; i < m_dicBattleScenes.Count ; i++)
		{
			if( m_dicBattleScenes.Values.ElementAt(i).m_battleType == BattleSceneType.BiographyBattle )
			{
				result.Add(m_dicBattleScenes.Keys.ElementAt(i));
			}
			
		}
		return result.ToArray();
	}
	/// <summary>
	/// 根据章节查找充涵的所有关卡
	/// </summary>
	/// <returns>关卡的集合</returns>
	/// <param name="chapterId">章节编号.</param>
	public List<StaticBattleScene> GetBattleScenesByChapterId( ushort chapterId )
	{
		List<StaticBattleScene> result = new List<StaticBattleScene>();
		for (int i = 0 ; i < m_dicBattleScenes.Keys.Count ; i++)
		{
			if (m_dicBattleScenes.Values.ElementAt(i).m_chapterId == chapterId )
			{
				result.Add( m_dicBattleScenes.Values.ElementAt(i) );
			}
		}
		UnityAssert.Assert( result.Count > 0, string.Format("正在查找的章节'{0}'不存在或者没有关卡。", chapterId) );
		return result;
	}
	/// <summary>
	/// Returns the key of the first scene of type GuoGuanZhanJiangBattle in enumeration order, or 0
	/// when there is none, so 0 must not be a real scene id.
	/// </summary>
	public ushort GetGuoGuanZhanJiangID()
	{
		for (int i = 0; i < m_dicBattleScenes.Keys.Count; i++)
		{
			if (m_dicBattleScenes.Values.ElementAt(i).m_battleType == BattleSceneType.GuoGuanZhanJiangBattle)
			{
				return m_dicBattleScenes.Keys.ElementAt(i);
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Rows stay in table order. The card level lookups below index this array by position, so row
	/// i is expected to describe card level i.
	/// </summary>
	private StaticCardExp[] InitStaticCardExp()
	{
		DataTable data = GetStaticMultiRowTable( "CardLvExp" );
		List<StaticCardExp> result = new List<StaticCardExp>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticCardExp splitedline = new StaticCardExp( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// needExp[cardStar] is the exp threshold of a row for that star count, and 0 marks a level the
	/// star count cannot reach. The scan starts at row 2, and the first row that is unreachable or
	/// above exp gives the previous row's level. Example: row 2 needs 100 and row 3 needs 250; exp
	/// 180 passes row 2, stops at row 3 and returns row 2's level, while exp 50 returns row 1's
	/// level. If every row is passed, the star's highest level comes from GetCardMaxLv.
	/// </summary>
	public byte GetCardLvByExp( uint exp ,byte cardStar)
	{
		for (int i = 2; i < m_cardExp.Length; i++)
		{
			if( m_cardExp[i].needExp[cardStar] == 0 ) {
				return m_cardExp[i-1].cardLevel;
			} else if ( exp < m_cardExp[i].needExp[cardStar] ) {
				return m_cardExp[i-1].cardLevel;
			}
		}
		return GetCardMaxLv(cardStar);
	}
	/// <summary>
	/// Reads star index 5 of the last row, so it is the cap only for that fixed star column.
	/// </summary>
	public uint GetCardMaxExp()
	{
		uint maxExp = m_cardExp[m_cardExp.Length-1].needExp[5];
		return maxExp;
	}
	/// <summary>
	/// Scans from the last row down and stops at the first row that has a threshold for this star
	/// count. The loop stops above index 2, so a star count with no threshold past row 2 returns 0.
	/// </summary>
	public byte GetCardMaxLv(byte cardStar)
	{
		for (int i = m_cardExp.Length-1; i > 2; i--)
		{
			if(m_cardExp[i].needExp[cardStar]!=0)return m_cardExp[i].cardLevel;
		}
		return 0;
	}
	/// <summary>
	/// Returns {exp earned inside the current level, exp span of that level}. It uses the level
	/// number as a row index into m_cardExp, relying on rows being stored in level order. Example:
	/// the level row needs 100, the next row needs 250, and expNow is 180, so the result is {80,
	/// 150}. At the star's top level the span is 0.
	/// </summary>
	public uint[] GetCardRealExp(uint expNow, byte cardStar)
	{
		byte lv = GetCardLvByExp(expNow,cardStar);
		uint[] result = new uint[2];
		uint maxExp = m_cardExp[lv].needExp[cardStar];				
		result[0] = expNow - maxExp;
		// The level check keeps lv+1 inside the table; a next row with threshold 0 also counts as
		// the top, so the span becomes 0.
		if(lv < m_cardExp[m_cardExp.Length-1].cardLevel && m_cardExp[lv+1].needExp[cardStar] != 0){
			result[1] = m_cardExp[lv+1].needExp[cardStar] - maxExp;
		}else{
			result[1] = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Card definitions keyed by m_id; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticCardInfo> InitStaticCardInfo()
	{
		DataTable data = GetStaticMultiRowTable( "CardInfo" );
		System.Collections.Generic.Dictionary<uint, StaticCardInfo> dic = new System.Collections.Generic.Dictionary<uint, StaticCardInfo>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticCardInfo splitedline = new StaticCardInfo( data[i] );
			dic.Add( splitedline.m_id, splitedline);
		}
		return dic;
	}
	
	/// <summary>
	/// 查询图鉴武将数据
	/// </summary>
	public List<PlayerSingleCard> GetCardBookCards()
	{
		// Keeps only cards whose id is below 2000 and wraps each one in a PlayerSingleCard built
		// with the fixed arguments 5000000 and 0, in dictionary enumeration order.
		List<PlayerSingleCard> result = new List<PlayerSingleCard>();
		for (int i = 0, icount = m_dicCards.Count; i < icount; i++)
		{
			if(m_dicCards.Keys.ElementAt(i) >= 2000) continue;
			result.Add(new PlayerSingleCard(m_dicCards.ElementAt(i).Value,5000000,0));
		}
		return result;
	}
	
	
	
	
	
	/// <summary>
	/// Chapters keyed by m_id; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<ushort, StaticChapter> InitStaticChapter()
	{
		DataTable data = GetStaticMultiRowTable( "Chapter" );
		System.Collections.Generic.Dictionary<ushort, StaticChapter> dic = new System.Collections.Generic.Dictionary<ushort, StaticChapter>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticChapter splitedline = new StaticChapter( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	
	
	public static CoreStaticDataManager instance
	{
		get
        {
			// The first read runs the constructor, so every table loads on that call.
			if (m_instance == null)
            {
                m_instance = new CoreStaticDataManager();
            }
			return m_instance;
		}
	}
	
	/// <summary>
	/// 读取原始静态数据文件
	/// </summary>
	/// <returns>静态数据数组.</returns>
	/// <param name="tableName">静态数据的名称.</param>
	private T[] StaticMultiRowTableInit<T> ( string tableName )
	{
		string text = null;
		// A file known to AssetsManager takes priority over the copy built into Resources.
		if ( AssetsManager.s_instance.CheckFileExist( tableName ) )
		{
			text = AssetsManager.s_instance.LoadTxt( tableName ) ;
		}
		else
		{
			text = Resources.Load<TextAsset>("Txt/" + tableName).text ;
		}
		DataTable data = new DataTable( text );
		
		T[] result;
		
		result = (T [])Activator.CreateInstance ( typeof(T[]), new object[]{data.Count});
		for (int i = 0; i < result.Length; ++i)
		{
			try{
				result[i] = (T)Activator.CreateInstance ( typeof(T), new object[]{ data[i] });
			}catch(Exception e){
				Debug.Break();
				Debug.LogWarning("e   "+e.Message+ "  i "+i + "  tableName   "+tableName );
			}
		}
		return result;
	}
	/// <summary>
	/// 读取原始静态数据文件
	/// </summary>
	/// <returns>静态数据数组.</returns>
	/// <param name="tableName">静态数据的名称.</param>
	private DataTable GetStaticMultiRowTable ( string tableName )
	{
		string text = null;
		if ( AssetsManager.s_instance.CheckFileExist( tableName ) )
		{
			text = AssetsManager.s_instance.LoadTxt( tableName ) ;
		}
		else
		{
			text = Resources.Load<TextAsset>("Txt/" + tableName).text ;
		}
		return new DataTable( text );
		
	}
	/// <summary>
	/// 获取阵型静态数据
	/// </summary>
	/// <returns>阵型静态数据.</returns>
	/// <param name="formationId">阵型ID.</param>
	public StaticFormation GetFormationInfo( ushort formationId )
	{
		// Linear scan; an unknown formation id asserts and then returns null.
		for (int i = 0; i < m_formations.Length; ++i)
		{
			if ( m_formations[i].m_id == formationId )
			{
				return m_formations[i];
			}
		}
		UnityAssert.Assert(false, string.Format("阵型'{0}'获取失败，我竟无言以对！", formationId));
		return null;
	}
	private StaticFormation[] InitStaticFormation()
	{
		DataTable data = GetStaticMultiRowTable( "Formation" );
		List<StaticFormation> result = new List<StaticFormation>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticFormation splitedline = new StaticFormation( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// Gathers every tip of the requested type and picks one at random. Random.Range with int
	/// bounds excludes the upper bound, so with 3 matches the index is 0, 1 or 2. The stored
	/// description is used as a Localization key and is not shown as is. With no matches Range(0,0)
	/// gives 0, and list[0] throws.
	/// </summary>
	public string GetRandomGameTip( GameTipType type )
	{
		List<StaticGameTips> list = new List<StaticGameTips>();
		for (int i = 0; i < m_gameTips.Length; ++i)
		{
			if( m_gameTips[i].m_eType == type )
				list.Add( m_gameTips[i] );
		}
		UnityAssert.Assert( list.Count > 0, "找不到对应类型的游戏提示，喷策划去吧！！" );
						
		return Localization.Get( list[UnityEngine.Random.Range(0,list.Count)].m_szTipDescription );
	}
	private StaticGameTips[] InitStaticGameTips()
	{
		DataTable data = GetStaticMultiRowTable( "Tips" );
		List<StaticGameTips> result = new List<StaticGameTips>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticGameTips splitedline = new StaticGameTips( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	// 引导相关静态数据
	private StaticGuideInfo[] InitStaticGuideInfo()
	{
		DataTable data = GetStaticMultiRowTable( "GuideInfo" );
		List<StaticGuideInfo> result = new List<StaticGuideInfo>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticGuideInfo splitedline = new StaticGuideInfo( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// Flow rows in table order; a flow id can appear on several rows, one per condition.
	/// </summary>
	private StaticFlowInfo[] InitStaticGuideFlow()
	{
		DataTable data = GetStaticMultiRowTable( "GuideFlow" );
		List<StaticFlowInfo> result = new List<StaticFlowInfo>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticFlowInfo splitedline = new StaticFlowInfo( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// Distinct flow ids in the order they first appear in the table. Contains keeps a repeated id
	/// from being added again.
	/// </summary>
	public List<byte> GetFlowIDs()
	{
		List<byte> result = new List<byte>();
		for ( int i = 0; i < m_guideFlows.Length; i++)
		{
			if ( !result.Contains( m_guideFlows[i].m_FlowID  ) )
			{
				result.Add( m_guideFlows[i].m_FlowID );
			}
		}
		return result;
	}
	
	/// <summary>
	/// All condition rows for one flow, in table order; an unknown id gives an empty list.
	/// </summary>
	public List<StaticFlowInfo> GetGuideFlowConditionsByID( byte id )
	{
		List<StaticFlowInfo> result = new List<StaticFlowInfo>();
		for (int i = 0; i < m_guideFlows.Length; i++)
		{
			if (m_guideFlows[i].m_FlowID == id)
			{
				result.Add( m_guideFlows[i] );
			}
		}
		return result;
	}
	
	/// <summary>
	/// All guide steps that belong to one flow, in table order; an unknown id gives an empty list.
	/// </summary>
	public List<StaticGuideInfo> GetGuideInfoByFlowID( byte id )
	{
		List<StaticGuideInfo> result = new List<StaticGuideInfo>();
		for (int i = 0; i < m_guideInfos.Length; i++)
		{
			if ( m_guideInfos[i].m_bFlowID == id )
			{
				result.Add( m_guideInfos[i] );
			}
		}
		return result;

	}
	/// <summary>
	/// 物品静态数据
	/// </summary>
	/// <returns>物品静态数据.</returns>
	private System.Collections.Generic.Dictionary<uint, StaticItemInfo> InitStaticItemInfo()
	{
		DataTable data = GetStaticMultiRowTable( "ItemInfo" );
		System.Collections.Generic.Dictionary<uint, StaticItemInfo> dic = new System.Collections.Generic.Dictionary<uint, StaticItemInfo>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticItemInfo splitedline = new StaticItemInfo( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	
	/// <summary>
	/// Kept as a list in table order; nothing is pushed into Localization until SetLocalization
	/// runs.
	/// </summary>
	private List<StaticLocalization> InitStaticLocalization()
	{
		DataTable data = GetStaticMultiRowTable( "LocalizationTable" );
		List<StaticLocalization> dic = new List<StaticLocalization>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticLocalization splitedline = new StaticLocalization( data[i] );
			dic.Add( splitedline);
		}
		return dic;
	}
	
	/// <summary>
	/// Copies every loaded entry into Localization.dictionary under its id. Each call adds all the
	/// entries again, so it is meant to run once per loaded table.
	/// </summary>
	public void SetLocalization()
	{
		for (int i = 0; i < m_lstLocalizationTable.Count; i++)
		{
			Localization.dictionary.Add(m_lstLocalizationTable[i].m_id,m_lstLocalizationTable[i].m_arrValues);
		}
	}
	/// <summary>
	/// Built on the first read from m_marketList and cached, so later reads return the same array.
	/// </summary>
	public SingleStoreGood[] PayGoods
	{
		get
		{
			if(m_arrPayGoods == null)
				{
					m_arrPayGoods = GetPayGoods();
				}
			return m_arrPayGoods;
		}
	}
	//获取第一个商城栏里的商品
	public StaticMarketInfo GetStoreByType(eGoodsType gt)
	{
		// Reads the shared instance's market list, not this object's, and returns the first entry
		// of the type in dictionary enumeration order, or null when none matches.
		foreach(var v in instance.m_marketList)
		{
			if(v.Value.m_byGoodsType == (int)gt)
			{
				return v.Value;
			}
		}
		return null;
	}
	/// <summary>
	/// Wraps each market entry of type GOODSTYPE_BATTE in a SingleStoreGood built from its goods
	/// id. An empty result asserts and is still returned.
	/// </summary>
	private SingleStoreGood[] GetPayGoods()
	{
		List<SingleStoreGood> lstGood = new List<SingleStoreGood>();
		for (int i = 0; i < m_marketList.Count; i++)
		{
			StaticMarketInfo tempMarket = m_marketList.Values.ElementAt(i);
			if(tempMarket.m_byGoodsType == (int)eGoodsType.GOODSTYPE_BATTE)
			{
                SingleStoreGood goodTemp = new SingleStoreGood(tempMarket.m_wGoodsID);
                lstGood.Add(goodTemp);
			}
		}
		UnityAssert.Assert( lstGood.Count > 0, "没有找到充值数据" );
		return lstGood.ToArray();
	}
	/// <summary>
	/// Surname rows in table order, kept as an array for picks by index.
	/// </summary>
	public StaticSurname[] InitSurName()
	{
		DataTable data = GetStaticMultiRowTable( "RandomSurname" );
		List<StaticSurname> dic = new List<StaticSurname>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticSurname splitedline = new StaticSurname( data[i] );
			dic.Add( splitedline);
		}
		return dic.ToArray();
	}
	/// <summary>
	/// Given-name rows in table order, kept the same way as the surnames.
	/// </summary>
	public StaticName[] InitName()
	{
		DataTable data = GetStaticMultiRowTable( "Randomname" );
		List<StaticName> dic = new List<StaticName>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticName splitedline = new StaticName( data[i] );
			dic.Add( splitedline);
		}
		return dic.ToArray();
	}
	
	/// <summary>
	/// One flat array holds every material rule; the getters below tell the kinds apart by m_type
	/// and the meaning of m_arg1 to m_arg6.
	/// </summary>
	private StaticNeedMaterials[] InitStaticNeedMaterials()
		{
			DataTable data = GetStaticMultiRowTable( "NeedMaterials" );
			List<StaticNeedMaterials> result = new List<StaticNeedMaterials>();
			for (int i = 0; i < data.Count; ++i)
			{
				StaticNeedMaterials splitedline = new StaticNeedMaterials( data[i] );
				result.Add( splitedline );
			}
			return result.ToArray();
		}
	/// <summary>
	/// Every Advance rule whose first two args match, in table order; it may be empty.
	/// </summary>
	public List<StaticNeedMaterials> GetNeedMaterialsForCardStarUp( int param1, int param2 )
	{
		List<StaticNeedMaterials> temp = new List<StaticNeedMaterials>();
		for (int i = 0; i < m_needMats.Length; ++i)
		{
			if ( m_needMats[i].m_type == NeedMaterialType.eNeedMaterialType_Advance )
			{
				if( m_needMats[i].m_arg1 == param1 && m_needMats[i].m_arg2 == param2 )
				{
					temp.Add(m_needMats[i]);
				}
			}
		}
		return temp;
	}
	/// <summary>
	/// First Intensify rule whose first two args match, returning its third arg; 0 when no rule
	/// matches.
	/// </summary>
	public int GetNeedMaterialsForCardStrengthen( int param1, int param2 )
	{
		for (int i = 0; i < m_needMats.Length; ++i)
		{
			if( m_needMats[i].m_type == NeedMaterialType.eNeedMaterialType_Intensify )
			{
				if( m_needMats[i].m_arg1 == param1 && m_needMats[i].m_arg2 == param2 )
				{
					return m_needMats[i].m_arg3;
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Looks up the Intensify rule for a star count, card id and enhance group, and returns that
	/// rule's args 4, 5 and 6. {-1, -1, -1} means no rule matched.
	/// </summary>
	public int[] GetNeedMaterialsForIntensify( int m_dwStar, int m_dwCardID, int m_dwIntensify )
	{
			//arg1 星级 arg2 武将id arg3 进阶次数+1 arg4 卡牌id arg5 卡牌数量
			int[] arrNeed=new int[3]{-1,-1,-1};
			// Groups enhance counts in tens: 0 to 9 gives group 1, 10 to 19 gives 2, 25 gives 3.
			int intensifyGroup = m_dwIntensify/10 + 1; //如果wake之后强化书条件就不一致，所幸没有，否则直接传intensifyCount
			for (int i = 0; i < m_needMats.Length; ++i)
			{
				if ( m_needMats[i].m_type == NeedMaterialType.eNeedMaterialType_Intensify )
				{
					if( m_needMats[i].m_arg1 == m_dwStar && m_needMats[i].m_arg2 == m_dwCardID && m_needMats[i].m_arg3 == intensifyGroup )
					{
							arrNeed[0] = m_needMats[i].m_arg4 ;
							arrNeed[1] = m_needMats[i].m_arg5 ;
							arrNeed[2] = m_needMats[i].m_arg6 ;
							return arrNeed;
					}
				}
			}
			return arrNeed;
		}
	/// <summary>
	/// Every Material rule whose second arg equals the id, in table order. The uint is cast to int
	/// for the comparison.
	/// </summary>
	public StaticNeedMaterials[] GetNeedMaterialsForSymbol( uint param1 )
	{
		List<StaticNeedMaterials> temp = new List<StaticNeedMaterials>();
		for (int i = 0; i < m_needMats.Length; ++i)
		{
			if ( m_needMats[i].m_type == NeedMaterialType.eNeedMaterialType_Material)
			{
				if( m_needMats[i].m_arg2 == (int)param1 )
				{
					temp.Add(m_needMats[i]);
				}
			}
		}
		return temp.ToArray();
	}
	
	/// <summary>
	/// Only the first Evolve rule in table order is returned; null if the table has none.
	/// </summary>
	public StaticNeedMaterials GetNeedMaterialsForEvolve() 
	{
		for (int i = 0; i < m_needMats.Length; ++i)
		{
			if ( m_needMats[i].m_type == NeedMaterialType.eNeedMaterialType_Evolve)
			{
				return m_needMats[i];
			}
		}
		return null;
	}
	/// <summary>
	/// NPC definitions keyed by m_id; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticNPCInfo> InitStaticNPCInfo()
	{
		DataTable data = GetStaticMultiRowTable( "NPCInfo" );
		System.Collections.Generic.Dictionary<uint, StaticNPCInfo> dic = new System.Collections.Generic.Dictionary<uint, StaticNPCInfo>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticNPCInfo splitedline = new StaticNPCInfo( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	
	
	
	/// <summary>
	/// Paragraphs keyed by m_id; GetParagraphsByBattleSceneId filters them by scene.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticParagraph> InitStaticParagraph()
	{
		DataTable data = GetStaticMultiRowTable( "Paragraph" );
		System.Collections.Generic.Dictionary<uint, StaticParagraph> dic = new System.Collections.Generic.Dictionary<uint, StaticParagraph>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticParagraph splitedline = new StaticParagraph( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	/// <summary>
	/// 获取指定关卡内的所有段落
	/// </summary>
	/// <returns>段落结合.</returns>
	/// <param name="battleScnene">关卡id.</param>
	public List<StaticParagraph> GetParagraphsByBattleSceneId( ushort battleScnene )
	{
		List<StaticParagraph> result = new List<StaticParagraph>();
		
		for (int i = 0 ; i < m_dicParagraphs.Count ; i++)
		{
            if (m_dicParagraphs.Values.ElementAt(i).m_battleSceneId == battleScnene)
			{
				result.Add( m_dicParagraphs.Values.ElementAt(i) );
			}
		}
		UnityAssert.Assert( result.Count > 0, string.Format("正在查找的关卡'{0}'不存在或者没有段落。", battleScnene) );
		return result;
	}
		
	/// <summary>
	/// Keyed by each row's m_byLv, but GetPlayerLevelByExp uses enumeration position, so insertion
	/// order matters as well as the key.
	/// </summary>
	private System.Collections.Generic.Dictionary<byte, StaticPlayerExp> InitStaticPlayerExp()
	{
		DataTable data = GetStaticMultiRowTable( "LvExp" );
		System.Collections.Generic.Dictionary<byte, StaticPlayerExp> dic = new System.Collections.Generic.Dictionary<byte, StaticPlayerExp>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticPlayerExp splitedline = new StaticPlayerExp( data[i] );
			dic.Add( splitedline.m_byLv, splitedline );
		}
		return dic;
	}
	/// <summary>
	/// The level comes from the row's position in enumeration, not from m_byLv, so the LvExp rows
	/// must be listed in level order starting at the position that matches level 1. Exp below row
	/// 2's threshold gives 1. Exp past every threshold gives the level of the last row.
	/// </summary>
	public byte GetPlayerLevelByExp( uint exp )
	{
		// Example: row 2 needs 100 and row 3 needs 300; exp 150 passes row 2, fails row 3 and
		// returns 2.
		for (int i = 2; i < m_dicPlayerExp.Count; ++i)
		{
			if( exp < m_dicPlayerExp.Values.ElementAt(i).m_dwExp )
				return (byte)(i-1);
		}
		return (byte)(m_dicPlayerExp.Count - 1);
	}
	
	
	/// <summary>
	/// Icon ranges in table order; where ranges overlap, the earliest row wins.
	/// </summary>
	private StaticPlayerIcon[] InitStaticPlayerIconInfo()
	{
		DataTable data = GetStaticMultiRowTable( "headlv" );
		List<StaticPlayerIcon> result = new List<StaticPlayerIcon>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticPlayerIcon splitedline = new StaticPlayerIcon( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// Both range ends are inclusive; a level that no row covers gives 0.
	/// </summary>
	public uint GetPlayerIconByLevel( byte level )
	{
		for (int i = 0; i < m_playerIconInfos.Length; ++i)
		{
			if( m_playerIconInfos[i].m_dwMinLevel <= level && level <= m_playerIconInfos[i].M_dwMaxLevel)
			return m_playerIconInfos[i].m_dwTextureID;
		}
		return 0;
	}
	
    // 获取所有VIP奖励列表
    public void InitVIPPrizes()
    {
        // Keeps VIP-type prizes meant for every server (server id 0) or for the current
        // CoreDataManager server, in dictionary enumeration order.
        List<StaticPrizeInfo> lstPrizes = new List<StaticPrizeInfo>();
        for(int i=0;i<m_dicPrizes.Count;i++)
        {
            StaticPrizeInfo prize = m_dicPrizes.Values.ElementAt(i);
            if(prize.m_byPrizeType == (byte)ePrizeType.ePrizeType_VIP)
            {
                if (prize.m_wServerID == 0 || prize.m_wServerID == CoreDataManager.instance.ServerID)
                {
                    lstPrizes.Add(prize);
                }
            }
            
        }
        m_arrVipPrizes=lstPrizes.ToArray();

		// Must run after m_arrVipPrizes is assigned, because it sizes its grid from that array.
		InitVIPPrizeGoods();
    }
	/// <summary>
	/// One row per VIP prize and MAX_VIP_PRIZE_GOODS_ITEM_NUM columns. Slots after a prize's last
	/// goods stay null, and a prize with more than five goods throws IndexOutOfRangeException.
	/// </summary>
	void InitVIPPrizeGoods()
    {
		m_arrVIPPrizeItems = new SingleStoreGood[m_arrVipPrizes.Length, MAX_VIP_PRIZE_GOODS_ITEM_NUM];
		for (int i = 0; i < m_arrVipPrizes.Length; i++)
		{
            for (int j = 0; j < m_arrVipPrizes[i].m_lstGoods.Count; j++)
            {
                m_arrVIPPrizeItems[i, j] = new SingleStoreGood(m_arrVipPrizes[i].m_lstGoods[j]);
            }
		}
    }
    /// <summary>
    /// Takes the first first-pay prize that fits this server. If none fits, m_cShouChongPrizes
    /// keeps its earlier value (null at first, which gives no goods), and the goods step below
    /// reads that value.
    /// </summary>
    public void InitShouChongPrize()
    {
        // Same server rule as InitVIPPrizes; break keeps the first match in enumeration order.
        for (int i = 0; i < m_dicPrizes.Count; i++)
        {
            StaticPrizeInfo prize = m_dicPrizes.Values.ElementAt(i);
            if (prize.m_byPrizeType == (byte)ePrizeType.ePrizeType_FirstRecharge)
            {
                if (prize.m_wServerID == 0 || prize.m_wServerID == CoreDataManager.instance.ServerID)
                {
                    m_cShouChongPrizes = prize;
                    break;
                }
            }
            
        }
        InitShouChongPeizeGoods();
    }
    /// <summary>
    /// A missing prize gives an empty array, not null, so callers can iterate without a null check.
    /// Otherwise there is one SingleStoreGood per goods entry, in the same order.
    /// </summary>
    void InitShouChongPeizeGoods()
    {
        if (m_cShouChongPrizes == null)
        {
            m_arrShouChongItems = new SingleStoreGood[0];
            return;
        }
        m_arrShouChongItems=new SingleStoreGood[m_cShouChongPrizes.m_lstGoods.Count];
        for (int i = 0; i < m_cShouChongPrizes.m_lstGoods.Count; i++)
        {
            m_arrShouChongItems[i]=new SingleStoreGood(m_cShouChongPrizes.m_lstGoods[i]);
        }
    }
	/// <summary>
	/// Resource entries keyed by m_id; the texture and effect lookups below read names from here.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticResource> InitStaticResource()
	{
		DataTable data = GetStaticMultiRowTable( "Resource" );
		System.Collections.Generic.Dictionary<uint, StaticResource> dic = new System.Collections.Generic.Dictionary<uint, StaticResource>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticResource splitedline = new StaticResource( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	
	/// <summary>
	/// Effect prefabs come only from Resources under Effect/Skills/ plus the stored name.
	/// </summary>
	public GameObject GetResourcesGameObjectById( uint id )
	{
		UnityAssert.Assert( m_dicResources.ContainsKey( id ), string.Format("找不到这个资源'{0}'，策划干毛线呢！", id) );
		return Resources.Load<GameObject>("Effect/Skills/" + m_dicResources[id].m_szResourceName );
	}
	/// <summary>
	/// 获取Resource下的资源
	/// </summary>
	/// <returns>贴图Asset</returns>
	/// <param name="id">资源编号.</param>
	public Sprite GetResourceTextureById( uint id )
	{
		UnityAssert.Assert( m_dicResources.ContainsKey( id ), string.Format("找不到这个资源'{0}'，策划干毛线呢！", id) );
		if ( AssetsManager.s_instance.CheckFileExist( m_dicResources[id].m_szResourceName ) )
		{
			return AssetsManager.s_instance.LoadSprite( m_dicResources[id].m_szResourceName ) ;
		}
		return Resources.Load<Sprite>("Textures/" + m_dicResources[id].m_szResourceName );
	}
	
	
	/// <summary>
	/// Resource content rows keyed by m_id; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<ushort, StaticResourcesContent> InitStaticResourcesContent()
	{
		DataTable data = GetStaticMultiRowTable( "ResourcesContent" );
		System.Collections.Generic.Dictionary<ushort, StaticResourcesContent> dic = new System.Collections.Generic.Dictionary<ushort, StaticResourcesContent>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticResourcesContent splitedline = new StaticResourcesContent( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	
	/// <summary>
	/// Keyed by m_dwRobotIndex rather than an m_id field.
	/// </summary>
	private System.Collections.Generic.Dictionary<ushort, StaticRobot> InitStaticRobot()
	{
		DataTable data = GetStaticMultiRowTable( "Robot" );
		System.Collections.Generic.Dictionary<ushort, StaticRobot> dic = new System.Collections.Generic.Dictionary<ushort, StaticRobot>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticRobot splitedline = new StaticRobot( data[i] );
			dic.Add( splitedline.m_dwRobotIndex, splitedline);
		}
		return dic;
	}
	/// <summary>
	/// 随机获取10个不重复的机器人信息ID
	/// </summary>
	public List<ushort> GetRandomRobot()
	{
		List<ushort> result = new List<ushort>();
		for (int i = 0; i < 10; ++i)
		{
			ushort temp = ( ushort)UnityEngine.Random.Range(1,2000);
			while ( result.Contains( temp ) )
			{
				temp = ( ushort)UnityEngine.Random.Range(1,2000);
			}
			result.Add( temp );
		}
		return result;
	}
	
	
	
	/// <summary>
	/// Skills keyed by m_dwID; a duplicate id makes Dictionary.Add throw.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, StaticSkill> InitStaticSkill()
	{
		DataTable data = GetStaticMultiRowTable( "Skill" );
		System.Collections.Generic.Dictionary<uint, StaticSkill> dic = new System.Collections.Generic.Dictionary<uint, StaticSkill>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticSkill splitedline = new StaticSkill( data[i] );
			dic.Add( splitedline.m_dwID, splitedline );
		}
		return dic;
	}
	
	
	/// <summary>
	/// 对话类静态数据初始化
	/// </summary>
	/// <returns>对话类静态数据.</returns>
	private System.Collections.Generic.Dictionary<uint, StaticTalking> InitStaticTalkings()
	{
		DataTable data = GetStaticMultiRowTable( "Talking" );
		System.Collections.Generic.Dictionary<uint, StaticTalking> dic = new System.Collections.Generic.Dictionary<uint, StaticTalking>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticTalking splitedline = new StaticTalking( data[i] );
			dic.Add( splitedline.m_id, splitedline );
		}
		return dic;
	}
	/// <summary>
	/// 获取指定的对话
	/// </summary>
	/// <returns>指定的对话.</returns>
	/// <param name="show">显示时机.</param>
	/// <param name="id">显示时机对应的ID.</param>
	public List<StaticTalking> GetTalking( TalkingShowTime show, uint id )
	{
		List<StaticTalking> result = new List<StaticTalking>();
		for (int i = 0; i < m_arrTalkings.Count; i++)
		{
			StaticTalking temp = m_arrTalkings.Values.ElementAt( i );
			if( temp.m_eShowTime == show && temp.m_dwShowID == id )
			{
				result.Add( temp );
			}
		}
		return result;
	}
	
	
	/// <summary>
	/// 获取任务静态数据
	/// </summary>
	/// <returns>任务静态数据.</returns>
	/// <param name="id">任务Ｉｄ.</param>
	public StaticTaskDataInfo GetTaskInfoByID( ushort id )
	{
		for (int i = 0; i < m_taskData.Length; i++)
		{
			if( m_taskData[i].m_wTaskID == id )
			{
				return m_taskData[i];
			}
		}
		UnityAssert.Assert( false, string.Format("找不到任务：{0}", id) );
		return null;
	}	
	
	
	/// <summary>
	/// VIP rows in table order; the difficulty lookup returns the first matching row, so lower VIP
	/// rows should come first.
	/// </summary>
	private StaticPlayerVIP[] InitStaticPlayerVip()
	{
		DataTable data = GetStaticMultiRowTable( "VIP" );
		List<StaticPlayerVIP> result = new List<StaticPlayerVIP>();
		for (int i = 0; i < data.Count; ++i)
		{
			StaticPlayerVIP splitedline = new StaticPlayerVIP( data[i] );
			result.Add( splitedline );
		}
		return result.ToArray();
	}
	/// <summary>
	/// 根据活动关卡扫荡难度获取所需vip等级.
	/// </summary>
	/// <returns>vip等级.</returns>
	/// <param name="difficulty">扫荡难度.</param>
	public byte GetVIPLevelByActivityBattleDifficulty( byte difficulty )
	{
		for (int i = 0; i < m_playerVip.Length; ++i)
		{
			if( m_playerVip[i].m_byActivityBattleSweepDifficulty == difficulty )
				return m_playerVip[i].m_byVIPLv;
		}
		return 0;
	}
	/// <summary>
	/// The initialized.
	/// </summary>
	public static bool m_bInited = false;
	/// <summary>
	/// Filled from LuaFormulae's achievement list; GetAchievementInfoByID scans it linearly.
	/// </summary>
	public readonly StaticAchDataInfo[]						m_arrAchievements;
	public readonly System.Collections.Generic.Dictionary< ushort, GameActivity > 			m_dicAllActivities;
	public readonly System.Collections.Generic.Dictionary<uint, StaticAudioResource>	m_dicAudioResources;
	public readonly ushort[]									m_lstLegendBattleScenes;//"是否通过了传记副本"的判断变为列表表内配置，不然以后每个新的传记都得改代码
	public readonly System.Collections.Generic.Dictionary< ushort, StaticBattleScene > 	m_dicBattleScenes;
	public readonly StaticCardExp[]							m_cardExp;
	public readonly  System.Collections.Generic.Dictionary< uint,StaticCardInfo > 			m_dicCards;
	public readonly  System.Collections.Generic.Dictionary< ushort, StaticChapter > 		m_dicChapters;
	/// <summary>
	/// Set once in the constructor from LuaFormulae; not readonly, so other code may overwrite it.
	/// </summary>
	public uint m_dwStrengthReply;	//更新回体时间
	public readonly StaticFormation[]							m_formations;
	public readonly StaticGameTips[]							m_gameTips;
	public readonly StaticGuideInfo[]							m_guideInfos;
	public readonly StaticFlowInfo[]							m_guideFlows;
	//物品的静态数据
	public readonly System.Collections.Generic.Dictionary< uint, StaticItemInfo >			m_dicItems;
	public readonly List<StaticLocalization > m_lstLocalizationTable;
	/// <summary>
	/// 商城商品列表
	/// </summary>
	public readonly System.Collections.Generic.Dictionary< ushort, StaticMarketInfo > 		m_marketList;
	
	
	/// <summary>
	/// Null until the PayGoods getter first runs.
	/// </summary>
	private SingleStoreGood[] m_arrPayGoods;//充值物品数组
	/// <summary>
	/// Not readonly, unlike most tables; set by InitSurName in the constructor.
	/// </summary>
	public StaticSurname[] m_lstSurname; 
	public StaticName[] m_lstName;
	
	
	public readonly StaticNeedMaterials[] 						m_needMats;
	//所有Ｎｐｃ对话
	public readonly  System.Collections.Generic.Dictionary< uint, StaticNPCInfo > 			m_dicNPCs;
	//段落静态数据
	public readonly System.Collections.Generic.Dictionary< uint, StaticParagraph > 		m_dicParagraphs;
	
	//玩家经验静态数据
	public readonly System.Collections.Generic.Dictionary< byte, StaticPlayerExp > 			m_dicPlayerExp;
	public readonly StaticPlayerIcon[] 							m_playerIconInfos;
	/// <summary>
	/// 奖励列表
	/// </summary>
	public readonly System.Collections.Generic.Dictionary< ushort, StaticPrizeInfo > 		m_dicPrizes;					//奖励静态数据
	/// <summary>
	/// Null until InitVIPPrizes runs.
	/// </summary>
	public StaticPrizeInfo[] m_arrVipPrizes ;//VIP列表
	/// <summary>
	/// //vip奖励物品数据
	/// </summary>
	public SingleStoreGood[,] m_arrVIPPrizeItems;
    //-----------------首冲----------------
    public StaticPrizeInfo m_cShouChongPrizes;
    /// <summary>
    /// Null until InitShouChongPrize runs; after that it is never null, though it may be empty.
    /// </summary>
    public SingleStoreGood[] m_arrShouChongItems;
	//资源静态数据
	public readonly System.Collections.Generic.Dictionary< uint, StaticResource > 			m_dicResources;
	public readonly System.Collections.Generic.Dictionary< ushort, StaticResourcesContent> 	m_dicResourcesContent;	//资源配置
	/// <summary>
	/// 机器人静数据
	/// </summary>
	public readonly System.Collections.Generic.Dictionary< ushort, StaticRobot > 			m_dicRobots;
	public readonly System.Collections.Generic.Dictionary< uint, StaticSkill > 			m_dicSkills;
	//对话数据
	public readonly System.Collections.Generic.Dictionary< uint, StaticTalking > 			m_arrTalkings;			
	/// <summary>
	/// Filled from LuaFormulae's task list; GetTaskInfoByID scans it linearly.
	/// </summary>
	public readonly StaticTaskDataInfo[] 						m_taskData;
	
	/// <summary>
	/// 玩家Vip静态数据
	/// </summary>
	public readonly StaticPlayerVIP[] 							m_playerVip;
}
