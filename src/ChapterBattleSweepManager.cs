/*
 * Runs the chapter sweep panel. It builds the panel and a fixed grid of reward icons once, then
 * shows a scene's energy cost, sweep count, name and picture, and fills the grid from the last
 * sweep response. The constructor registers OnBattleSweepSuccess for the sweep reply, so the panel
 * refreshes when a result arrives. OnBattleSweep checks energy, card space, sweep count and
 * activity tries before asking BattleManager to sweep. m_currBattleScene must be set through
 * ShowUp(StaticBattleScene) before Init runs, and Hide clears the stored response.
 */
using System;
using UnityEngine;

public class ChapterBattleSweepManager : MainTypeUIViewBase
{
    /// <summary>
    /// Icon slots shared by items and cards. Items take the first slots and cards follow, so their
    /// combined count must stay at or below 17, or Init indexes past the arrays.
    /// </summary>
    public const int MAX_REWARDICON_NUM = 17;

    public UIItemManager m_uiManager;
    public GameObject m_objTable;
    public UITable m_uiTable;

    public StaticBattleScene m_currBattleScene;     // 当前正在扫荡的章节
    public GameObject m_objPlayerTexture;           // 章节显示部分的obj
    public UI2DSprite m_sprite2dPlayerTextrue;      // 章节显示部分的2Dsprite 
    public GameObject[] m_objItemIcon;
    public UIItemManager[] m_uiItemIcon;
    public BattleSweepResponse battleSweepResponse;

    #region 属性
    private static ChapterBattleSweepManager m_instance = null;
    public static ChapterBattleSweepManager instance
    {
        get
        {
            if ( m_instance == null )
            {
                m_instance = new ChapterBattleSweepManager();
            }
            return m_instance;
        }
    }
    #endregion

    public ChapterBattleSweepManager()
    {
        UIInstance();

        // The handler is keyed by the battle message type combined with the sweep reply subtype
        // through MakeWord.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_BATTLESWEEP_A)] = OnBattleSweepSuccess;
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/ChapterBattleSweepPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_back"] = new EventDelegate(Back);
        m_uiManager["btn_BattleSweep"] = new EventDelegate(OnBattleSweep);

        // 章节显示
        m_objPlayerTexture = m_uiManager["obj_PlayerIcon"] as GameObject;
        m_sprite2dPlayerTextrue = m_objPlayerTexture.GetComponent<UI2DSprite>();

        // 奖励显示
        m_objTable = m_uiManager["obj_Grid"] as GameObject;
        m_uiTable = m_objTable.GetComponent<UITable>();

        // 生成表格
        m_objItemIcon = new GameObject[MAX_REWARDICON_NUM];
        m_uiItemIcon = new UIItemManager[MAX_REWARDICON_NUM];
        // All icons are created up front and later only shown or hidden; SetSiblingIndex keeps
        // child order equal to the array index.
        for ( int i = 0; i < MAX_REWARDICON_NUM; i++ )
        {
            GameObject tResource = NGUITools.AddChild(m_objTable, Resources.Load<GameObject>("Other/GameIcon"));
            m_objItemIcon[i] = tResource;
            m_uiItemIcon[i] = tResource.GetComponent<UIItemManager>();
            m_objItemIcon[i].transform.SetSiblingIndex(i);
        }

        m_uiTable.Reposition();
    }

    public void ShowUp( StaticBattleScene battleScene)
    {
        m_currBattleScene = battleScene;
        ShowUp();
    }

    
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        m_uiManager["label_Energy"] = m_currBattleScene.m_energyCost;
        m_uiManager["label_BattleSweepNum"] = CoreDataManager.instance.BattleSweepCurrentCount + "/" + CoreDataManager.instance.BattleSweepMaxCount;
        m_uiManager["label_LevelName"] = Localization.Get(m_currBattleScene.m_description);

        Sprite tSprite = CoreStaticDataManager.instance.GetResourceTextureById(m_currBattleScene.m_textureSourceId);
        m_sprite2dPlayerTextrue.sprite2D = tSprite;
        // The sprite width follows the texture, and the border's second component is the texture
        // height minus 302; a 402-pixel-tall texture gives 100.
        m_sprite2dPlayerTextrue.border = new Vector4(0, tSprite.textureRect.height - 302, 0, 0);
        m_sprite2dPlayerTextrue.width = (int)tSprite.textureRect.width;

        if ( battleSweepResponse != null )
        {
            
            // 填充奖励道具部分
            for ( int i = 0; i < battleSweepResponse.m_itemSlotex.Length; i++ )
            {
                PlayerSingleItem tItem = new PlayerSingleItem( battleSweepResponse.m_itemSlotex[i].m_Stream.ItemPart.dwCode, (ushort)battleSweepResponse.m_itemNumber[i] );
                m_objItemIcon[i].SetActive(true);
                tItem.SetIcon(m_uiItemIcon[i]);
            }

            // 填充奖励卡片部分
            for ( int i = battleSweepResponse.m_itemSlotex.Length; i < battleSweepResponse.m_itemSlotex.Length + battleSweepResponse.m_cardLotex.Length; i++ )
            {
                PlayerSingleCard tCard = new PlayerSingleCard(battleSweepResponse.m_cardLotex[i - battleSweepResponse.m_itemSlotex.Length].m_Stream);
                m_objItemIcon[i].SetActive(true);
                tCard.SetIcon(m_uiItemIcon[i]);
            }

            // 不足行数的清空
            for ( int i = battleSweepResponse.m_itemSlotex.Length + battleSweepResponse.m_cardLotex.Length; i < MAX_REWARDICON_NUM; i++ )
            {
                m_objItemIcon[i].SetActive(false);
            }
            m_uiTable.Reposition();

            m_uiManager["label_Exp"] = battleSweepResponse.m_dwExp;
            m_uiManager["label_Money"] = battleSweepResponse.m_dwMoney;
            m_uiManager["label_FriendPoint"] = battleSweepResponse.m_friendlyPoint;

            // Subtracting this sweep's experience from the current total gives the level before
            // the sweep. Example: current level 10 and a pre-sweep level of 9 shows a level-up of
            // 1.
            byte tLevel = CoreStaticDataManager.instance.GetPlayerLevelByExp(CoreDataManager.instance.Exp - battleSweepResponse.m_dwExp);

            // 如果当前人物等级大于战前等级则显示等级提升对话框
            if ( tLevel != CoreDataManager.instance.Level )
            {
                PlayerLevelUpUIManager.instance.ShowUp(CoreDataManager.instance.Level - tLevel);
            }
        }
        else // 没有通关过或者没有扫荡
        {
            for ( int i = 0; i < MAX_REWARDICON_NUM; i++ )
            {
                m_objItemIcon[i].SetActive(false);
            }
            m_uiManager["label_Exp"] = string.Empty;
            m_uiManager["label_Money"] = string.Empty;
            m_uiManager["label_FriendPoint"] = string.Empty;
        }
    }

    /// <summary>
    /// Opens the panel with a known sweep result; m_currBattleScene must already be set, since Init
    /// reads it.
    /// </summary>
    public void ShowUp(BattleSweepResponse m_cBattleSweepResponse)
    {
        battleSweepResponse = m_cBattleSweepResponse;
        ShowUp();
    }

    void Back()
    {
        SelectLevelManager.instance.ShowUp();
    }

    #region 扫荡消息部分
    /// <summary>
    /// Clearing the response makes the next ShowUp show empty rewards instead of an old sweep.
    /// </summary>
    public override void Hide()
    {
        battleSweepResponse = null;
        base.Hide();
    }

    /// <summary>
    /// Checks run in order and stop at the first failure with a warning: reply pending, energy
    /// below cost, card count at or above inventory size, no sweeps left, and, for activity scenes,
    /// no tries left.
    /// </summary>
    void OnBattleSweep()
    {
        if ( MessageManager.s_instance.m_bWaiting )
            return;

        // 检查体力是否足够
        if ( CoreDataManager.instance.CurrEnergy < m_currBattleScene.m_energyCost )
        {
            WarnManager.instance.ShowUp( Localization.Get("tips_war_noap"), Localization.Get("btn_ok"), null );
            return;
        }

        // 检查是否还有卡片栏位
        if ( CoreDataManager.instance.CardInventoryNum <= CoreDataManager.instance.GetPlayerCards().Count )
        {
            WarnManager.instance.ShowUp( Localization.Get("tips_full"), Localization.Get("btn_ok"), null );
            return;
        }

        // 检查是否还有扫荡次数
        if ( CoreDataManager.instance.BattleSweepCurrentCount <= 0 )
        {
            WarnManager.instance.ShowUp( Localization.Get("tips_freefight"), Localization.Get("btn_ok"), null );
            return;
        }

        // 活动关卡检查剩余次数
        if ( m_currBattleScene.m_battleType == BattleSceneType.ActivityBattle )
        {
            int leftTime = CoreDataManager.instance.GetActivityBattleTimeLeft(m_currBattleScene.m_id);
            if (leftTime <= 0)
            {
                WarnManager.instance.ShowUp(Localization.Get("120104"), Localization.Get("btn_ok"), null);
                return;
            }
        }


        if ( BattleManager.inatance.BattleSweep(m_currBattleScene.m_id) )
        {
            MyDebugger.Log("Send BattleSweep msg ok!");
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }


    /// <summary>
    /// Uses the scene stored when the sweep was sent. If the event args are not a
    /// BattleSweepResponse, the as cast gives null and Init shows the empty reward state.
    /// </summary>
    void OnBattleSweepSuccess(object sender, EventArgs e)
    {
        MyDataAnalytics.instance.BattleSweep(m_currBattleScene.m_id);

        battleSweepResponse = e as BattleSweepResponse;
        Init();
    }
    #endregion

}
