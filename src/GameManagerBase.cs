/*
 * Runs the turn-based battle loop for a ball-shooting game and holds its shared scene state. The
 * constructor looks up every UI and world object by key from two UIItemManager roots, binds the
 * buttons and sets up four fixed walls. Subclasses supply Init, InitEnemy, LoadSubScene,
 * LevelComplete, TalkingSystem and OnBossDeath. A round runs as a cycle of coroutines: PlayerRound
 * enables input, OnUpdate turns a drag into ShotBall, and the player's callback PlayerRoundOver
 * starts AffterPlayerRoundOver. That then branches to EnemyRound (which loops back to
 * PlayerRound), to the next sub-scene or level end, or to PlayerBuyLife. m_bCanMove gates player
 * input throughout, and every coroutine is hosted on m_uiManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏方法的核心
/// </summary>
public abstract class GameManagerBase
{
    #region QA-Speedup
    static System.EventHandler px;
    #endregion

    /// <summary>
    /// 是否触发传说卡的数据加成(要排除一开始的3个初始化的传说卡)
    /// </summary>
    protected bool m_bChuanshuo;

    #region MainUI
    /// <summary>
    /// Root of the NGUI interface and root of the world-space objects; both are the lookup sources
    /// used by the constructor and both are destroyed by RemoveGameScene.
    /// </summary>
    protected GameObject m_objMainUI;
    protected GameObject m_objNoneNgui;
    /// <summary>
    /// the gui items in main scene
    /// </summary>
    public UIItemManager m_uiManager;
    public UIItemManager m_uiNoneNGUI;
    public GameObject m_objUIParent;
    public GameObject m_objUIRoot;
    public Transform m_transItemRoot;
  
    /// <summary>
    /// players'total hp
    /// </summary>
    protected MaxAndNow m_playerHp = null;   

    /****************After play over,the game sets item to be played and release it *******************/
    /// <summary>
    /// Arrow instance
    /// </summary>
    protected Transform m_transArrow;

    /// <summary>
    /// Default Throw
    /// </summary>
    protected Transform m_transArrowCatapult;

    /// <summary>
    /// Penetration
    /// </summary>
    protected Transform m_transArrowThrough;

    /// <summary>
    /// player round instance
    /// </summary>
    protected GameObject m_transPlayerRound;

    /// <summary>
    /// enemy round instance
    /// </summary>
    protected GameObject m_transEnemyRound;
   
    /// <summary>
    /// play red cow animate while player victory
    /// </summary>
    protected GameObject m_objWinEffect;

    /// <summary>
    /// Battle starts instance
    /// </summary>
    protected GameObject m_objBattleStart;

    /// <summary>
    /// Kill Boss instance
    /// </summary>
    protected GameObject m_objKillBoss;

    /// <summary>
    /// instance the texture above the panel when player shot the ball
    /// </summary>
    protected GameObject m_objHalfPic;
    #endregion

    #region MenuObj
    private GameObject m_objMenu;
    #endregion

    #region HitObj
    /// <summary>
    /// Hit Num instance
    /// </summary>
    protected GameObject m_objAttackHit;
    /// <summary>
    /// Set from the round's hit count in AffterPlayerRoundOver and read by SetGameItem at the start
    /// of the next PlayerRound to raise drop chances.
    /// </summary>
    protected RoundHitType m_eLastHitType;
    /// <summary>
    /// Backing field for RoundHitNum; write through the property so the combo label stays in step.
    /// </summary>
    protected uint m_dwRoundHitNum;
    #endregion

    #region AttackHitTitleObj
    /// <summary>
    /// Force hit instance
    /// </summary> 
    protected GameObject m_objHitTittlePojun;
   
    /// <summary>
    /// Unmatched courage instance
    /// </summary>
    protected GameObject m_objHitTittleYiqidangqian;
    
    /// <summary>
    /// all-powerful
    /// </summary>
    protected GameObject m_objHitTittleWanfumodi;
    
    /// <summary>
    /// World number one
    /// </summary>
    protected GameObject m_objHitTittleWushuang;
    #endregion

    #region BossHpObj
    /// <summary>
    /// BOSS HP instance
    /// </summary>
    protected GameObject m_objBossHp;

    /// <summary>
    /// parent of head icon
    /// </summary>
    public GameObject m_objHeadParent;
    public GameObject m_objWallPic;    
    #endregion

    #region RoundLimitObj
    /// <summary>
    ///  Round-Limit instance
    /// </summary>
    protected GameObject m_objRoundLimit;
    #endregion

    #region DemageUIObj
    /// <summary>
    /// damage ui instance
    /// </summary>
    public GameObject m_objDamageUI;
    public GameObject m_objUIEffectParent;
    #endregion

    #region BossRunAwayObj
    /// <summary>
    /// Boss run away instance
    /// </summary>
    protected GameObject m_objBossRunAway;    
    #endregion

    #region GameoverObj
    /// <summary>
    /// Game Over instance
    /// </summary>
    protected GameObject m_objGameOver;
    #endregion

    #region TalkingObj
    /// <summary>
    /// talking object
    /// </summary>
    protected GameObject m_objTalking;
    protected UIItemManager m_uiTalking;
    #endregion
    //卡片详细信息界面
    private GameObject m_objCardDetailView;

    #region GameItems
    public UIGrid m_gridHeadParent;
    //AreaSkills
    public List<Transform> m_lstHeadIcons = new List<Transform>();
    /// <summary>
    /// Area skills count down once per PlayerRound and are dropped when their RoundLeft reaches
    /// zero; RemoveAllAreaSkill clears the list between sub-scenes.
    /// </summary>
    public List<ExtraItems> m_lstAreaSkills = new List<ExtraItems>();
    //items=动态物品，掉落附加伤害增幅或加速减CD
    //背景地图 特殊道具
    public List<GameItem> m_lstItems = new List<GameItem>();
    //list-players
    public Transform m_transPlayerBallParent;
    /// <summary>
    /// The list order is the turn order, since PlayerRound advances m_iNowPlayer through it and
    /// wraps back to index 0.
    /// </summary>
    public List<Player> m_lstPlayers = new List<Player>();
    public List<Enemy> m_lstEnemies = new List<Enemy>();
    /// <summary>
    /// Wall polygons are in local space; PushDoubleCheck offsets each one by the m_arrWallPoss
    /// entry with the same index, so the two arrays must stay aligned.
    /// </summary>
    public Polygon2[] m_arrWalls = new Polygon2[4];
    public Vector3[] m_arrWallPoss = new Vector3[4];
    protected PlayerSingleCard[] m_arrPlayerCards;
    #endregion

    #region GameOver
    /// <summary>
    /// Caps for SetGameItem: no HP item is added once this reaches 2, and the same holds for
    /// attack, speed and CD items combined through m_dwActivedOtherItemCount.
    /// </summary>
    public uint m_dwActivedHpItemCount = 0;
    public uint m_dwActivedOtherItemCount = 0;
    /// <summary>
    /// Set by OnPlayerDeath and cleared by a successful revive; AffterPlayerRoundOver and
    /// EnemyRound check it to choose between continuing and PlayerBuyLife.
    /// </summary>
    public bool m_bPlayerDeath = false;
    /// <summary>
    /// Cost Diamond To revive
    /// </summary>
    protected short m_sGameReviveTimes = 0;

    /// <summary>
    /// Master gate for drag input in OnUpdate; it is true only while the current player may aim,
    /// and is cleared on shot, menu, kit panel and auto-battle.
    /// </summary>
    public bool m_bCanMove = false;
    /// <summary>
    /// Remembers that MenuBtnEvent took input away, so ReturnBtnEvent restores it only in that
    /// case.
    /// </summary>
    protected bool m_bCachedCanmove;
    protected bool m_bPressed;
    protected bool m_bEnterBossPhase;
    /// <summary>
    /// Screen-space pixel position where the current drag started, compared against the live mouse
    /// position to size and aim the arrow.
    /// </summary>
    protected Vector2 m_v2PressPoint = Vector2.zero;

    protected ushort m_wTotalRound;
    protected ushort m_wTotalWeakPoint;
    protected ushort m_wTotalMainSkill;

    /// <summary>
    /// Starts at the account's MaxStrategy and is reduced by the cost of each kit shown in
    /// ShowKitEffect; the kit panel receives it as the budget.
    /// </summary>
    protected uint m_dwStrategyValue;
    protected uint m_dwReadyRealeaseKit;
    protected UIItemManager[] m_arrKitViews;
    protected UI2DSprite[] m_arrKitBGs;

    /// <summary>
    /// subtype=enum Transform[2]
    /// </summary>
    protected Transform[] m_arrMapBGs=new Transform[2];

    public bool m_bIsPauseMoving = false;
    /// <summary>
    /// Pool of floating damage labels, reused by SetCritHudLabel and SetNormalHudLabel when an
    /// entry of the matching kind is inactive.
    /// </summary>
    protected List<MyHudText> m_lstHudtexts = new List<MyHudText>();

    /// <summary>
    /// Both parameters must carry a UIItemManager component holding every key looked up below; the
    /// instance becomes the static s_instance here, replacing any earlier one.
    /// </summary>
    public GameManagerBase(GameObject _ui, GameObject _noneNgui)
    {
        // Resets the live effect counter that EnemyRound waits on to reach zero, so counts left
        // from an earlier scene cannot stall the enemy turn.
        EffectAutoBase.OnSceneCount = 0;
        m_objMainUI = _ui;
        m_uiManager = m_objMainUI.GetComponent<UIItemManager>();
        m_objNoneNgui = _noneNgui;
        m_uiNoneNGUI = m_objNoneNgui.GetComponent<UIItemManager>();
        // Published before the lookups and bindings below, so the handlers and any code reached
        // from here can already use s_instance.
        m_instance = this;

        // Each key's object is cast directly; a key holding a different type makes the cast throw,
        // and a missing object leaves the field null until first use.
        m_objBattleStart = (GameObject)m_uiManager["BattleStartObj"];
        m_transPlayerRound = (GameObject)m_uiManager["PlayerRoundObj"];
        m_transEnemyRound = (GameObject)m_uiManager["EnemyRoundObj"];
        m_objUIRoot = (GameObject)m_uiManager["UIRootParent"];
        m_objUIEffectParent = (GameObject)m_uiManager["UIEffectParentObj"];
        m_objHalfPic = (GameObject)m_uiManager["HalfPicObj"];
        m_objKillBoss = (GameObject)m_uiManager["KillBossObj"];
        m_objAttackHit = (GameObject)m_uiManager["AttackHitNumObj"];
        m_objHitTittlePojun = (GameObject)m_uiManager["AttackHitPojunObj"];
        m_objHitTittleYiqidangqian = (GameObject)m_uiManager["AttackHitYiqidangqianObj"];
        m_objHitTittleWanfumodi = (GameObject)m_uiManager["AttackHitWanfumodiObj"];
        m_objHitTittleWushuang = (GameObject)m_uiManager["AttackHitWushuangObj"];
        m_objBossHp = (GameObject)m_uiManager["BossHpObj"];
        m_objRoundLimit = (GameObject)m_uiManager["RoundLimitObj"];
        m_objDamageUI = (GameObject)m_uiManager["DamageUIParent"];
        m_objBossRunAway = (GameObject)m_uiManager["BossRunAwayObj"];
        m_objHeadParent = (GameObject)m_uiManager["PlayerHeadIconGrid"];
        m_gridHeadParent = m_objHeadParent.GetComponent<UIGrid>();
        m_objGameOver = (GameObject)m_uiManager["GameOverObj"];
        m_objCardDetailView = (GameObject)m_uiManager["CardDetailPanel"];
        m_cCardDetailView = new InGameCardDetailView(m_objCardDetailView.GetComponent<UIItemManager>());
        m_objTalking = (GameObject)m_uiManager["TalkingObj"];
        m_uiTalking = m_objTalking.GetComponent<UIItemManager>();
        m_objMenu = (GameObject)m_uiManager["MenuObj"];
        m_objAutoBtn = (GameObject)m_uiManager["AutoBtnObj"];
        m_spriteAutoBtnPic = m_objAutoBtn.GetComponent<UISprite>();
        m_objUIParent = (GameObject)m_uiManager["MainUIParent"];

        // World-space objects come from the non-NGUI manager; the two arrow transforms are
        // alternatives, and PlayerRound picks one per turn by the current player's attack type.
        m_transArrowCatapult = (Transform)m_uiNoneNGUI["ArrowTrans_Catapult"];
        m_transArrowThrough = (Transform)m_uiNoneNGUI["ArrowTrans_Through"];
        m_arrMapBGs[0] = (Transform)m_uiNoneNGUI["MapBGTrans1"];
        m_arrMapBGs[1] = (Transform)m_uiNoneNGUI["MapBGTrans2"];
        m_objWallPic = (GameObject)m_uiNoneNGUI["WallObj"];
        m_transItemRoot = (Transform)m_uiNoneNGUI["ItemParentTrans"];
        m_transPlayerBallParent = (Transform)m_uiNoneNGUI["PlayerParent"];
        m_objMainCamera = (GameObject)m_uiNoneNGUI["MainCameraObj"];
        m_objWinEffect = (GameObject)m_uiNoneNGUI["WinEffect"];

        // Handlers are bound by key on the UI manager; each button then calls into the matching
        // virtual method, so subclasses change behaviour by overriding those methods.
        m_uiManager["onclick_AutoBtn"] = new EventDelegate(AutoBattleBtn);
        m_uiManager["onclick_AutoBtn"] = new EventDelegate(SoundManager.instance.NormalBtnSound);
        m_uiManager["onclick_MenuBtn"] = new EventDelegate(MenuBtnEvent);
        m_uiManager["ReturnBtn"] = new EventDelegate(ReturnBtnEvent);
        m_uiManager["ExitBtn"] = new EventDelegate(ExitBtnEvent);
        m_uiManager["onclick_KitBtn"] = new EventDelegate(ShowKitPanel);

        // Strategy budget is read once per battle from the account data.
        m_dwStrategyValue = CoreDataManager.instance.MaxStrategy;

        //四面墙，顺序为上右下左
        m_arrWalls[0] = new Polygon2(new Vector2[] { new Vector2(-3.2f, 1f), new Vector2(3.2f, 1f), new Vector2(3.2f, -1f), new Vector2(-3.2f, -1f) });
        // Wall centres with the half extents of the boxes above give inner faces at y = 5 - 1 = 4
        // (top), x = 3.8 - 1 = 2.8 (right), y = -3.4 + 1 = -2.4 (bottom) and x = -2.8 (left).
        m_arrWallPoss[0] = new Vector3(0f, 5f);
        m_arrWalls[1] = new Polygon2(new Vector2[] { new Vector2(-1f, 4.8f), new Vector2(1f, 4.8f), new Vector2(1f, -4.8f), new Vector2(-1f, -4.8f) });
        m_arrWallPoss[1] = new Vector3(3.8f, 0f);
        m_arrWalls[2] = new Polygon2(new Vector2[] { new Vector2(-3.2f, 1f), new Vector2(3.2f, 1f), new Vector2(3.2f, -1f), new Vector2(-3.2f, -1f) });
        m_arrWallPoss[2] = new Vector3(0f, -3.4f);
        m_arrWalls[3] = new Polygon2(new Vector2[] { new Vector2(-1f, 4.8f), new Vector2(1f, 4.8f), new Vector2(1f, -4.8f), new Vector2(-1f, -4.8f) });
        m_arrWallPoss[3] = new Vector3(-3.8f, 0f);

        // Starts the battle background track by its sound ID.
        SoundManager.instance.PlayBGMusic(200003u);

        // Registers this instance's unlock handler with the guide, overwriting an existing entry
        // so the guide never calls a handler bound to an earlier battle's manager.
        System.Action unlockKit = UnlockInGameKit;
        if (GuideManager.instance.m_dicUnlockBtnFunctoins.ContainsKey(BtnUnlockFunction.InGameKit))
        {
            GuideManager.instance.m_dicUnlockBtnFunctoins[BtnUnlockFunction.InGameKit] = unlockKit;
        }
        else
        {
            GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.InGameKit, unlockKit);
        }
    }

    /// <summary>
    /// rebuild gameitem 2013-10-22
    /// </summary>
    public virtual void SetGameItem()
    {
        // Base per-round drop chances, raised below by the combo tier that the previous player
        // round reached.
        float hpChange = 0.1f;
        float attChange = 0.05f;
        float speedChange = 0.05f;
        float cdChange = 0.05f;
        // Example: after a Wanfu round the chances become HP 0.4, attack 0.15, speed 0.15 and CD
        // 0.15.
        if (m_eLastHitType == RoundHitType.Pojun)
        {
            hpChange += 0.1f;
            attChange += 0.05f;
            cdChange += 0.05f;
            speedChange += 0.05f;
        }
        else if (m_eLastHitType == RoundHitType.Yiqi)
        {
            hpChange += 0.3f;
            attChange += 0.05f;
            cdChange += 0.05f;
            speedChange += 0.05f;
        }
        else if (m_eLastHitType == RoundHitType.Wanfu)
        {
            hpChange += 0.3f;
            attChange += 0.1f;
            cdChange += 0.1f;
            speedChange += 0.1f;
        }
        else if (m_eLastHitType == RoundHitType.Tianxia)
        {
            hpChange += 0.3f;
            attChange += 0.15f;
            cdChange += 0.15f;
            speedChange += 0.15f;
        }

        // At most one item is added per call; a failed HP roll, or an HP count already at 2, falls
        // through to the other-item branch instead of ending the call.
        if (m_dwActivedHpItemCount < 2 && Random.value < hpChange)
        {
            m_lstItems.Add(new HPItem());
            m_dwActivedHpItemCount++;
        }
        else if (m_dwActivedOtherItemCount < 2)
        {
            // Each branch draws a fresh Random.value, so with a base chance of 0.05 the speed roll
            // happens only after the attack roll fails, and the CD roll only after both fail.
            if (Random.value < attChange)
            {
                m_lstItems.Add(new AttackItem());
                m_dwActivedOtherItemCount++;
            }
            else if (Random.value < speedChange)
            {
                m_lstItems.Add(new SpeedItem());
                m_dwActivedOtherItemCount++;
            }
            else if (Random.value < cdChange)
            {
                m_lstItems.Add(new CDItem());
                m_dwActivedOtherItemCount++;
            }
        }
    }

    /// <summary>
    /// Walks from the end, which keeps the indices valid should DisposeItem remove an entry from
    /// m_lstItems while the loop runs.
    /// </summary>
    protected virtual void ResetItem()
    {
        for (int i = m_lstItems.Count - 1; i >= 0; i--)
        {
            m_lstItems[i].DisposeItem();
        }
    }

    /// <summary>
    /// add battle start or tip next bigLevel?
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator AffterPlayerRoundOver()
    {        
        #region HitNum & PlayerHp And BossHp
        // Combo tiers by hit count: below 25 none, 25–49 Pojun, 50–99 Yiqi, 100–149 Wanfu, 150 or
        // more Tianxia; for example, 60 hits shows the Yiqidangqian title and plays its sound.
        GameObject hitTittleObj = null;
        if (m_dwRoundHitNum >= 25)
        {
            if (m_dwRoundHitNum < 50)
            {
                hitTittleObj = m_objHitTittlePojun;
                m_eLastHitType = RoundHitType.Pojun;
                SoundManager.instance.PlaySound(100089);
            }
            else if (m_dwRoundHitNum < 100)
            {
                hitTittleObj = m_objHitTittleYiqidangqian;
                m_eLastHitType = RoundHitType.Yiqi;
                SoundManager.instance.PlaySound(100090);
            }
            else if (m_dwRoundHitNum < 150)
            {
                hitTittleObj = m_objHitTittleWanfumodi;
                m_eLastHitType = RoundHitType.Wanfu;
                SoundManager.instance.PlaySound(100091);
            }
            else
            {
                hitTittleObj = m_objHitTittleWushuang;
                m_eLastHitType = RoundHitType.Tianxia;
                SoundManager.instance.PlaySound(100092);
            }
        }
        else
        {
            m_eLastHitType = RoundHitType.None;
        }

        // The title banner holds for one second; without a title the round still pauses half a
        // second before the bars animate.
        if (hitTittleObj)
        {
            hitTittleObj.SetActive(true);
            hitTittleObj.animation.Play();
            yield return new WaitForSeconds(1f);
            hitTittleObj.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }


        // Animates the trailing HP bar toward the real percentage; tf is elapsed seconds times 2
        // and the loop stops once it reaches 1.1, about 0.55 s, while Mathf.Lerp clamps anything
        // past 1 to the end value.
        float tpStart = (float)m_uiManager["PlayerHpBackAmount"];
        if (tpStart != NowPlayer.LifePercent)
        {
            float tStartTime = Time.time;
            float tf = 0;
            do
            {
                m_uiManager["PlayerHpBackAmount"] = Mathf.Lerp(tpStart, NowPlayer.LifePercent, tf);
                tf = (Time.time - tStartTime) * 2f;
                yield return new WaitForEndOfFrame();
            }
            while (tf < 1.1f);
        }

        // The boss bar's background catches up to the current boss HP with the same 0.55 s lerp,
        // and only while the boss bar is visible.
        if (m_objBossHp.activeSelf)
        {
            float tStartTime = Time.time;
            float tf = 0;
            float tStart = (float)m_uiManager["BossHpBgAmount"];
            float tEnd = (float)m_uiManager["BossHpAmount"];
            do
            {
                m_uiManager["BossHpBgAmount"] = Mathf.Lerp(tStart, tEnd, tf);
                tf = (Time.time - tStartTime) * 2f;
                yield return new WaitForEndOfFrame();
            }
            while (tf < 1.1f);
        }
        #endregion

        #region Sheckpoint

        // Resetting through the property hides the combo counter before the next phase begins.
        RoundHitNum = 0;
        // Death takes priority; otherwise, no enemies left means the sub-scene is cleared, and any
        // survivor hands the turn to the enemies.
        if (!m_bPlayerDeath)
        {
            if (m_lstEnemies.Count == 0)
            {
                if (IsLastParagraph)
                {
                    // The talk sequence must finish before the level-complete coroutine starts;
                    // the level-complete coroutine is not waited on.
                    yield return m_uiManager.StartCoroutine(TalkingSystem());
                    m_uiManager.StartCoroutine(LevelComplete());
                }
                else
                {                    
                    #region
                    // Heals half the missing HP in integer math, for example LifeMax 1000 and Life
                    // 400 give 300, so Life animates to 700; a single missing point gives 0 and
                    // skips the heal.
                    uint pHP = (NowPlayer.LifeMax - NowPlayer.Life) / 2;
                    if (pHP > 0)
                    {
                        SoundManager.instance.PlaySound(100057u);
                        SetNormalHudLabel(NowPlayer, pHP, HudTextColor.Green);

                        float finalHP = NowPlayer.Life + pHP;
                        float tStartTime = Time.time;
                        float tf = 0;
                        float tStart = NowPlayer.Life;
                        do
                        {
                            // Life is written each frame as the rounded lerp value, so HP displays
                            // count up smoothly.
                            NowPlayer.Life = (uint)Mathf.RoundToInt(Mathf.Lerp(tStart, finalHP, tf));
                            tf = (Time.time - tStartTime) * 2f;
                            yield return new WaitForEndOfFrame();
                        }
                        while (tf < 1.1f);
                        // Sets the exact target after the loop so rounding during the lerp cannot
                        // leave Life short.
                        NowPlayer.Life = (uint)Mathf.RoundToInt(finalHP);
                        m_uiManager["PlayerHpBackAmount"] = NowPlayer.LifePercent;
                    }
                    // Area skills do not carry over to the next sub-scene.
                    RemoveAllAreaSkill();
                    m_uiManager.StartCoroutine(LoadSubScene());
                    #endregion
                }
            }
            else
            {
                // Started rather than yielded, so this coroutine ends while the enemy turn runs on
                // its own.
                m_uiManager.StartCoroutine(EnemyRound());
            }
        }
        else
        {
            // Covers death on the player's own turn; EnemyRound covers death during the enemy
            // turn.
            PlayerBuyLife();
        }
        #endregion
    }

    /// <summary>
    /// Starts each skill's dispose coroutine, then clears the list at once, so the effects finish
    /// fading after the skills are already gone from the list.
    /// </summary>
    protected virtual void RemoveAllAreaSkill()
    {
        for (int i = 0; i < m_lstAreaSkills.Count; i++)
        {
            m_uiManager.StartCoroutine(m_lstAreaSkills[i].DisposeEffect());
        }
        m_lstAreaSkills.Clear();
    }

    /// <summary>
    /// Frees pooled skill effects and destroys both scene roots plus each area skill's effect
    /// object.
    /// </summary>
    public virtual void RemoveGameScene()
    {
        SkillEffectPoolManager.instance.DisposeAllLoadedEffects();
        GameObject.Destroy(m_objMainUI);
        GameObject.Destroy(m_objNoneNgui);
        for (int i = 0; i < m_lstAreaSkills.Count; i++)
            GameObject.Destroy(m_lstAreaSkills[i].m_objEffect);
    }

    protected abstract IEnumerator Init();

    /// <summary>
    /// Spawns one ball per card in m_arrPlayerCards, gives them one shared HP pool, then plays the
    /// battle-start banner; it assumes the cards were filled in beforehand.
    /// </summary>
    protected virtual IEnumerator InitPlayer()
    {
        StaticSkill captainSkill = null;
        uint thp = 0;
        // The card array must be set and non-empty before this runs, since index 0 supplies the
        // captain skill.
        UnityAssert.Assert(m_arrPlayerCards != null && m_arrPlayerCards.Length > 0, "为什么没有初始化玩家的球的数据捏～～～～");
        // A captain skill ID of 0 on the first card means no captain skill; otherwise it is looked
        // up in the static skill table.
        if (m_arrPlayerCards[0].m_dwCaptainSkillID != 0)
        {
            captainSkill = CoreStaticDataManager.instance.m_dicSkills[m_arrPlayerCards[0].m_dwCaptainSkillID];
        }
        for (int i = 0; i < m_arrPlayerCards.Length; i++)
        {
            ReleaseCaptainSkill(captainSkill, m_arrPlayerCards[i]);
            #region create teamball
            // Balls sit 1.3 apart in x starting at -1.95, with y alternating between -1.7 and -2:
            // card 0 at (-1.95, -1.7), card 1 at (-0.65, -2) and card 2 at (0.65, -1.7).
            Vector3 tPos = new Vector3(-1.95f + 1.3f * i, (i % 2 == 0) ? (-1.7f) : (-2f), 0);
            // The spawn effect is created first and the ball follows 0.1 s later at the same spot.
            Object.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_act_027"), tPos, Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Balls/Player")) as GameObject;
            go.transform.parent = m_transPlayerBallParent;
            go.transform.position = tPos;

            UIItemManager pUI = go.GetComponent<UIItemManager>();
            // Gives each ball's own UI manager the shared HP bar and label under the same keys, so
            // a ball can update the team display.
            pUI.onSceneItems.Add(new UIItemManager.MyDictionay("PlayerHpAmount", m_uiManager.GetPropertyFromList("PlayerHpAmount")));
            pUI.onSceneItems.Add(new UIItemManager.MyDictionay("PlayerHpNumLabel",m_uiManager.GetPropertyFromList("PlayerHpNumLabel")));            
            // PlayerRoundOver is handed to each ball as its round-end callback, which is how a
            // finished shot re-enters this class.
            Player tp = new Player(pUI, PlayerRoundOver, m_arrPlayerCards[i]);
            thp += tp.Hp;
            m_lstPlayers.Add(tp);
            
            #endregion

            yield return new WaitForSeconds(0.2f);
        }
        // Team HP is the sum of every ball's Hp, and each player's m_life points to this one
        // MaxAndNow, so damage to any ball drains the same pool.
        m_playerHp = new MaxAndNow(thp);
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].m_life = m_playerHp;
        }
        m_uiManager["PlayerHpNumLabel"] = string.Format("{0} / {1}", m_playerHp.now, m_playerHp.max);
        yield return new WaitForSeconds(0.7f);
        // Effect pool setup for players runs only after every ball exists.
        SkillEffectPoolManager.instance.InitPlayer();

        #region Round0Tips_BattleverStart
        m_objBattleStart.SetActive(true);
        m_objBattleStart.animation.Play();
        yield return new WaitForSeconds(1f);
        m_objBattleStart.SetActive(false);
        #endregion
    }

    /// <summary>
    /// Applies only the sub-skills of type CaptainSkillAttribute to the card; a null skill changes
    /// nothing. InitPlayer calls it for every card, the first one included.
    /// </summary>
    protected void ReleaseCaptainSkill(StaticSkill skill, PlayerSingleCard card)
    {
        if (skill == null)
        {
            return;
        }
        for (int i = 0; i < skill.m_cSubSkills.Length; i++)
        {
            if (skill.m_cSubSkills[i].m_eType == SkillType.CaptainSkillAttribute)
            {
                SkillSpecialType.AttributeTypeCaptainSkill(skill.m_cSubSkills[i], card);
            }
        }
    }

    /// <summary>
    /// Starts a player turn: counts the round, ticks area skills and items, may add a drop, shows
    /// the banner, then advances to the next player and either hands over input or auto-shoots.
    /// </summary>
    protected virtual IEnumerator PlayerRound()
    {
        TotalRound++;
        // Skills with RoundLeft already 0 are left alone; the others count down and are removed on
        // reaching 0. The loop runs backward so RemoveAt does not skip an entry.
        for (int i = m_lstAreaSkills.Count - 1; i >= 0; i--)
        {
            if (m_lstAreaSkills[i].RoundLeft > 0)
            {
                m_lstAreaSkills[i].RoundLeft--;
                if (m_lstAreaSkills[i].RoundLeft == 0)
                {
                    m_lstAreaSkills.RemoveAt(i);
                }
            }
        }
        // Existing items tick before SetGameItem adds one, so a new item skips this round's tick.
        for (int i = 0; i < m_lstItems.Count; i++)
        {
            m_lstItems[i].RoundChange();
        }
        SetGameItem();
        SoundManager.instance.PlaySound(100042);
        m_transPlayerRound.SetActive(true);
        m_transPlayerRound.animation.Play();
        yield return new WaitForSeconds(0.95f);

        m_transPlayerRound.SetActive(false);
        #region RoundStart
        // Every player's RoundChange runs before the turn index moves.
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].RoundChange();
        }
        // m_iNowPlayer starts at -1, so the first PlayerRound selects index 0; with three players
        // the order is 0, 1, 2, 0, and so on.
        if (++m_iNowPlayer >= m_lstPlayers.Count)
        {
            m_iNowPlayer = 0;
        }

        // Raises the active head icon by 30; PlayerRoundOver puts every icon's y back to 0.
        m_lstHeadIcons[m_iNowPlayer].localPosition += new Vector3(0, 30, 0);
        m_lstPlayers[m_iNowPlayer].IsMoveBall = true;
        // Catapult attackers use the catapult arrow and every other attack type uses the
        // penetration arrow; OnUpdate and InstanceArrow act on whichever was picked here.
        if (NowPlayer.m_eAttackType == CardAttackType.eCardAttackType_Catapult)
        {
            m_transArrow = m_transArrowCatapult;
        }
        else
        {
            m_transArrow = m_transArrowThrough;
        }
        #endregion

        // In the boss phase with a guide step starting, the turn neither auto-shoots nor enables
        // input, leaving the next step to the guide.
        if (m_bEnterBossPhase && GuideManager.instance.CheckGuideStart())
        {
        }
        else if (m_bAutoBattle)
        {
            AutoShotPlayerBall();
        }
        else
        {
            m_bCanMove = true;
        }
    }

    /// <summary>
    /// Auto play fires the main skill whenever its cooldown is 0 and shoots in a uniformly random
    /// direction.
    /// </summary>
    protected virtual void AutoShotPlayerBall()
    {
        if (NowPlayer.MainSKillCDNow == 0)
        {
            NowPlayer.RealeaseMainSkill = true;
        }
        NowPlayer.ShotBall(Random.Range(0f, 360f) * Mathf.Deg2Rad);
    }

    protected abstract IEnumerator InitEnemy();

    protected abstract IEnumerator LoadSubScene();

    protected abstract IEnumerator LevelComplete();

    protected abstract IEnumerator TalkingSystem();

    /// <summary>
    /// Enemy turn: the banner and skill phase run only if some enemy has a skill to release, and
    /// then control returns to PlayerRound or PlayerBuyLife.
    /// </summary>
    protected virtual IEnumerator EnemyRound()
    {
        bool tHasSkill = false;
        // The skill check runs before RoundChange, so it sees each enemy's state from the end of
        // the player turn.
        for (int i = 0; i < m_lstEnemies.Count; i++)
        {
            if (m_lstEnemies[i].HasSkillRease())
            {
                tHasSkill = true;
                break;
            }
        }
        for (int i = 0; i < m_lstEnemies.Count; i++)
        {
            m_lstEnemies[i].RoundChange();
        }
        if (tHasSkill)
        {
            
            SoundManager.instance.PlaySound(100043);
            m_transEnemyRound.SetActive(true);
            m_transEnemyRound.animation.Play();
            yield return new WaitForSeconds(0.95f);
            m_transEnemyRound.SetActive(false);
            for (int i = 0; i < m_lstEnemies.Count; i++)
            {
                m_lstEnemies[i].RealeaseSkill(SkillTriggerType.EnemyShot);
            }

            // Waits until every effect tracked by EffectAutoBase.OnSceneCount has finished, so the
            // HP bar animates only after all skill damage has landed.
            while (EffectAutoBase.OnSceneCount != 0)
            {
                yield return new WaitForEndOfFrame();
            }

            // Same 0.55 s trailing-bar lerp as after the player turn, toward the current player's
            // life percentage.
            float tStartTime = Time.time;
            float tf = 0;
            float tStart = (float)m_uiManager["PlayerHpBackAmount"];
            do
            {
                m_uiManager["PlayerHpBackAmount"] = Mathf.Lerp(tStart, NowPlayer.LifePercent, tf);
                tf = (Time.time - tStartTime) * 2f;
                yield return new WaitForEndOfFrame();
            }
            while (tf < 1.1f);
            // Per-round damage tallies are cleared only when the skill phase ran.
            for (int i = 0; i < m_lstPlayers.Count; i++)
            {
                m_lstPlayers[i].RoundSufferDamage = 0;
            }
        }
        // Yielded rather than started, so this coroutine stays suspended until the player turn
        // coroutine ends.
        if (!m_bPlayerDeath)
        {
            yield return m_uiManager.StartCoroutine(PlayerRound());
        }
        else
        {
            PlayerBuyLife();
        }
    }
    #endregion
    /// <summary>
    /// True only at the corners, where x is beyond ±2.8 and y is above 4.4 or below -2.6 at the
    /// same time; for example (3, 0) is false and (3, 5) is true.
    /// </summary>
    public bool CheckTriggerWall(Vector3 targetPos)
    {
        //如果ball横坐标小于-2.8或大于2.8并且纵坐标大于4.4或小于-2.6说明触碰墙壁
        if (targetPos.x < -2.8f || targetPos.x > 2.8f)
        {
            if (targetPos.y > 4.4f || targetPos.y < -2.6f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the earliest positive contact time for the checker moving with force against every
    /// enemy and every wall, or the given time if nothing is hit sooner; it reads the lists from
    /// s_instance, not from this.
    /// </summary>
    public float PushDoubleCheck(BallBase checker, Vector2 force, float time)
    {
        float re = time;
        for (int j = 0; j < s_instance.m_lstEnemies.Count; j++)
        {
            Vector3 targetAt = checker.m_Trans.position - s_instance.m_lstEnemies[j].m_Trans.position;
            Polygon2 target = s_instance.m_lstEnemies[j].m_Polygon;
            Vector2 tNormal;
            float tTime = time;
            bool tIs = MyCollision.instance.Collide(checker.m_Polygon, target, new Vector2(targetAt.x, targetAt.y), force, out tNormal, ref tTime);
            // Contacts at time 0 or earlier are ignored, so a ball already touching something does
            // not report zero.
            if (tIs && tTime > 0 && tTime < re)
            {
                re = tTime;
            }
        }
        // Walls are tested through their local polygons offset by the matching m_arrWallPoss
        // entry.
        for (int j = 0; j < s_instance.m_arrWalls.Length; j++)
        {
            Vector3 targetAt = checker.m_Trans.position - s_instance.m_arrWallPoss[j];
            Polygon2 target = s_instance.m_arrWalls[j];
            Vector2 tNormal;
            float tTime = time;
            bool tIs = MyCollision.instance.Collide(checker.m_Polygon, target, new Vector2(targetAt.x, targetAt.y), force, out tNormal, ref tTime);
            if (tIs && tTime > 0 && tTime < re)
            {
                re = tTime;
            }
        }
        return re;
    }
    //将放在敌方球身上的玩家的球给推出去
    protected virtual void EnemyBallInitPushPlayerBall()
    {
        // Checks every player–enemy pair and pushes the player ball out of each enemy it overlaps,
        // in list order.
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            for (int j = 0; j < m_lstEnemies.Count; j++)
            {
                Vector3 targetAt = m_lstPlayers[i].m_Trans.position - m_lstEnemies[j].m_Trans.position;
                if (MyCollision.instance.Intersect(m_lstPlayers[i].m_Polygon, m_lstEnemies[j].m_Polygon, (Vector2)targetAt))
                {
                    DoPushPlayerSide(m_lstPlayers[i], m_lstEnemies[j]);
                }
            }
        }
    }

    /// <summary>
    /// Tries random directions until the push lands the ball clear of all enemies. If CollidePush
    /// reports no contact, the loop ends with pushAt still at Vector3.zero and the ball is placed
    /// there.
    /// </summary>
    protected virtual void DoPushPlayerSide(Player pBall, Enemy eBall)
    {
        Vector3 target = pBall.m_Trans.position - eBall.m_Trans.position;
        bool tLoop = false;
        Vector3 pushAt = Vector3.zero;
        do
        {
            tLoop = false;
            // A new random angle on each attempt, so retries explore different exits.
            Vector2 force = PrisatiaSystem.CalculateForce(Random.Range(0f, 360f) * Mathf.Deg2Rad);
            float tTime;
            if (MyCollision.instance.CollidePush(pBall.m_Polygon, eBall.m_Polygon, (Vector2)target, force, out tTime))
            {
                // Moves 1.01 times the separation time, so the ball ends just past contact rather
                // than exactly touching.
                Vector2 p = force * tTime * 1.01f;
                pushAt = pBall.m_Trans.position + new Vector3(p.x, p.y);
                // The landing spot is rejected if it overlaps any enemy, not only the one being
                // escaped.
                for (int j = 0; j < m_lstEnemies.Count; j++)
                {
                    Vector3 targetAt = pushAt - m_lstEnemies[j].m_Trans.position;
                    if (MyCollision.instance.Intersect(pBall.m_Polygon, m_lstEnemies[j].m_Polygon, (Vector2)targetAt))
                    {
                        tLoop = true;
                        break;
                    }
                }
            }
        }
        while (tLoop);
        pBall.m_Trans.position = pushAt;
    }

    /// <summary>
    /// Lays out enemies in a grid of 28 per row, 0.2 apart, from (-2.6, 4.2) downward; id is
    /// 1-based, so id 30 is index 29, which gives column 1 and row 1 at (-2.4, 4.0). An id of 0
    /// would wrap the unsigned subtraction.
    /// </summary>
    protected Vector3 GetFormationPos(uint id)
    {
        int rows = 28;// 一行几个
        float space = 0.2f;// 两个敌人之间的距离

        id -= 1;
        return new Vector3(id % rows * space - 2.6f, 4.2f - id / rows * space);
    }
    #region AskinPlayerLife
    protected virtual void PlayerBuyLife()
    {
        // The price comes from the Lua formula for the next revive count, so each revive can cost
        // a different amount.
        uint tDiamond = LuaFormulae.instance.ResurrectionDiamond((short)(m_sGameReviveTimes + 1));

        // Without enough diamonds no prompt is shown and the game-over animation plays straight
        // away.
        if (CoreDataManager.instance.Diamond < tDiamond)
        {
            m_uiManager.StartCoroutine(PlayerDeathAnimate());
        }
        else
        {
            // The no button plays the game-over animation; the second button sends the revive
            // request.
            WarnManager.instance.ShowUp(string.Format(Localization.Get("tips_gaming_goon"), tDiamond),
                Localization.Get("btn_no"), () =>
                {
                    m_uiManager.StartCoroutine(PlayerDeathAnimate());
                }
                , Localization.Get("12134"), () =>
                {
                    // The response handler is set only when GameRevive returns true; otherwise
                    // nothing further happens from this button.
                    if (BattleManager.inatance.GameRevive())
                    {
                        // The handler is registered under the battle/revive message word after the
                        // request call returns and is removed below once a response arrives, so it
                        // handles a single reply.
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eBattle, (byte)SubBattle.eGameRevive)] =
                            delegate(object sender, System.EventArgs e)
                            {
                                // A null event means the server refused the revive; the warning's
                                // OK button leads to the game-over animation.
                                if (e != null)
                                {
                                    SoundManager.instance.PlaySound(100080u);
                                    GameReviveResponse res = (GameReviveResponse)e;
                                    m_sGameReviveTimes = res.m_sTimes;
                                    m_bPlayerDeath = false;
                                    // A revive restores the shared pool to full and resets every
                                    // ball's death pose before a new player turn starts.
                                    NowPlayer.Life = NowPlayer.LifeMax;
                                    m_uiManager["PlayerHpBackAmount"] = 1f;
                                    for (int i = 0; i < m_lstPlayers.Count; i++)
                                    {
                                        m_lstPlayers[i].m_transAnimat.eulerAngles = Vector3.zero;
                                        ((GameObject)m_lstPlayers[i].m_uIManager["DeathAnimateObj"]).SetActive(false);
                                        m_lstPlayers[i].BallAnimate = BallAnimateState.Idel;
                                        m_lstPlayers[i].m_bShowingUnderAttack = false;
                                    }
                                    m_uiManager.StartCoroutine(PlayerRound());
                                }
                                else
                                {
                                    WarnManager.instance.ShowUp(
                                        Localization.Get("tips_recruit_nogold"),
                                        Localization.Get("btn_ok"),
                                        () =>
                                        {
                                            m_uiManager.StartCoroutine(PlayerDeathAnimate());
                                        });
                                }
                                // Clears the one-shot handler in both outcomes.
                                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eBattle, (byte)SubBattle.eGameRevive)] = null;
                            };
                    }
                }
            );
        }
    }
    #endregion       

    #region Kit
    /// <summary>
    /// Opens the kit panel only when the guide allows the button and either the player may aim or a
    /// guide is running; opening it takes away input until TurnOffKitPanel.
    /// </summary>
    protected virtual void ShowKitPanel()
    {
        if (!GuideManager.instance.CheckButtonState(GuideInfo.InGameKit))
        {
            return;
        }
        // Outside guide mode the panel cannot open mid-shot or during the enemy turn, because
        // m_bCanMove is false then.
        if (m_bCanMove || GuideManager.instance.m_bInGuideMode)
        {
            if (CoreDataManager.instance.CheckHasJinNang())
            {
                InGameJinNangUIView.instance.ShowUp(m_dwStrategyValue, ReleaseKit, TurnOffKitPanel);
                m_bCanMove = false;
            }
            else
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_havenotips"), Localization.Get("btn_ok"), null);
            }
        }
    }

    /// <summary>
    /// Closing the panel always gives input back, even if input was off before it opened.
    /// </summary>
    protected virtual void TurnOffKitPanel()
    {
        InGameJinNangUIView.instance.Hide();
        m_bCanMove = true;
    }

    /// <summary>
    /// Sets the 16 bit of NoviceStep on the server, then on reply sets it locally and advances the
    /// guide.
    /// </summary>
    private void UnlockInGameKit()
    {
        // The reply handler is registered before the request is sent and clears itself on first
        // reply.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eOther, (byte)SubOther.eNoviceStep)] =
            delegate(object sender, System.EventArgs e)
            {
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eOther, (byte)SubOther.eNoviceStep)] = null;
                CoreDataManager.instance.NoviceStep |= 16L;
                GuideManager.instance.GuideNextMove();
            };
        OtherManager.inatance.NoviceStep(CoreDataManager.instance.NoviceStep | 16L);
    }

    /// <summary>
    /// Asks the server to use the kit in slot pos; the effect and cost apply only after a reply
    /// with a non-null sender, while a null sender shows an error.
    /// </summary>
    protected virtual void ReleaseKit(ushort pos, uint code)
    {
        // Registered before UseKit is sent, and cleared after a single reply in either case.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eBattle, (byte)SubBattle.eUseKit)] =
            delegate(object sender, System.EventArgs e)
            {
                if (sender != null)
                {
                    m_uiManager.StartCoroutine(ShowKitEffect(code));
                }
                else
                {
                    WarnManager.instance.ShowUp(Localization.Get("112110"), Localization.Get("btn_ok"), null);
                }
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)Message.eBattle, (byte)SubBattle.eUseKit)] = null;
            };
        BattleManager.inatance.UseKit(pos);
    }

    /// <summary>
    /// Hides the panel, shows a 1.3 s banner with the kit name, subtracts its cost from the
    /// strategy budget, runs the kit's effect and, in guide mode, hands the next move to the guide.
    /// </summary>
    protected IEnumerator ShowKitEffect(uint code)
    {
        InGameJinNangUIView.instance.Hide();
        GameObject go = NGUITools.AddChild(m_objUIRoot, Resources.Load<GameObject>("Effect/UI/CeLveFaDong"));
        StaticItemInfo item = CoreStaticDataManager.instance.m_dicItems[code];
        // The cost is the item's m_arg1 from the static item table.
        m_dwStrategyValue = (uint)(m_dwStrategyValue - item.m_arg1);
        UIItemManager ui = go.GetComponent<UIItemManager>();
        ui["TipNameLabel"] = Localization.Get(item.m_itemName);
        yield return new WaitForSeconds(1.3f);
        GameObject.Destroy(go);
        // Yielded, so the guide steps below wait until the kit's effect completes.
        yield return m_uiManager.StartCoroutine(TipSkill.UseTip(item));
        if (GuideManager.instance.m_bInGuideMode)
        {
            GuideManager.instance.GuideNextMove();
            // Instead of restoring input here, a callback is left for the guide to call later,
            // which then auto-shoots or re-enables input and clears itself.
            GuideManager.instance.m_deleBattleNextMove = () =>
            {
                GuideManager.instance.m_deleBattleNextMove = null;
                if (m_bAutoBattle)
                {
                    AutoShotPlayerBall();
                }
                else
                {
                    m_bCanMove = true;
                }
                GuideManager.instance.GuideNextMove();
            };
        }
    }
    #endregion

    /// <summary>
    /// Round-end callback given to every ball: resets head icons and per-shot flags, applies round
    /// HP buffs to both sides, then runs the after-round sequence.
    /// </summary>
    public virtual void PlayerRoundOver(object sender, System.EventArgs data)
    {
        for (int i = 0; i < m_lstHeadIcons.Count; i++)
        {
            m_lstHeadIcons[i].localPosition = new Vector3(m_lstHeadIcons[i].localPosition.x, 0, 0);
        }
        // The per-shot flags and locked target are reset on every player, not only the one who
        // shot.
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].m_dwLockedLife = 0;
            m_lstPlayers[i].m_cLockedTarget = null;
            m_lstPlayers[i].IsMoveBall = false;
            m_lstPlayers[i].m_bFriendlyShot = true;
            m_lstPlayers[i].m_bFirstWall = true;
            m_lstPlayers[i].m_bFristPlayer = true;
            m_lstPlayers[i].m_bFristEnemy = true;
            m_lstPlayers[i].m_bChickenBlood = false;
            m_lstPlayers[i].HPRoundBuff();
        }
        for (int i = 0; i < m_lstEnemies.Count; i++)
        {
            m_lstEnemies[i].RoundSufferDamage = 0;
            m_lstEnemies[i].HPRoundBuff();
        }
        // Started on the UI manager because this method is an event callback, not a coroutine.
        m_uiManager.StartCoroutine(AffterPlayerRoundOver());
    }

    /// <summary>
    /// Throws until a GameManagerBase has been constructed, and then returns the most recently
    /// constructed one.
    /// </summary>
    public static GameManagerBase s_instance
    {
        get
        {
            if (m_instance == null)
            {
                throw new System.Exception("Get some error, you may use gamemanager in some bad way!");
            }
            return m_instance;
        }
    }
    static GameManagerBase m_instance = null;

    public ushort BattleSceneID
    {
        get
        {
            return m_sBattleSceneId;
        }
    }
    protected ushort m_sBattleSceneId;

    //GetPlayerByIndex
    public Player this[int index]
    {
        get
        {
            return m_lstPlayers[index];
        }
    }

    /// <summary>
    /// Indexes m_lstPlayers with m_iNowPlayer, so reading it before the first PlayerRound (index
    /// -1) throws ArgumentOutOfRangeException.
    /// </summary>
    public Player NowPlayer
    {
        get
        {
            return this[m_iNowPlayer];
        }
    }

    /// <summary>
    /// False in the base, so clearing all enemies always loads the next sub-scene unless a subclass
    /// overrides this.
    /// </summary>
    public virtual bool IsLastParagraph
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Setting 2 or more shows the combo counter with the value, 0 hides it, and 1 leaves the
    /// display as it was.
    /// </summary>
    public uint RoundHitNum
    {
        get
        {
            return m_dwRoundHitNum;
        }
        set
        {
            m_dwRoundHitNum = value;
            if (m_dwRoundHitNum >= 2)
            {
                m_objAttackHit.SetActive(true);
                m_uiManager["AttackHitNumLabel"] = m_dwRoundHitNum.ToString();
            }
            else if (m_dwRoundHitNum == 0)
            {
                m_objAttackHit.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Setting the round count also refreshes the round label.
    /// </summary>
    public ushort TotalRound
    {
        get
        {
            return m_wTotalRound;
        }
        set
        {
            m_wTotalRound = value;
            m_uiManager["RoundLimitLabel"] = m_wTotalRound.ToString();
        }
    }

    public ushort TotalMainSkill
    {
        get
        {
            return m_wTotalMainSkill;
        }
        set
        {
            m_wTotalMainSkill = value;
        }
    }

    public ushort TotalWeakPoint
    {
        get
        {
            return m_wTotalWeakPoint;
        }
        set
        {
            m_wTotalWeakPoint = value;
        }
    }

    /// <summary>
    /// Index of the player whose turn it is; -1 until PlayerRound first advances it.
    /// </summary>
    protected int m_iNowPlayer = -1;
    protected int m_iNextMapIndex = 1;

    public abstract void OnBossDeath();

    /// <summary>
    /// Restores input unless a guide is running, in which case the guide is left in control.
    /// </summary>
    public virtual void ReSetPlayerMoveState()
    {
        if (!GuideManager.instance.m_bInGuideMode)
        {
            m_bCanMove = true;
        }
    }

    #region Menu
    /// <summary>
    /// Ignored while a server message is pending. Otherwise it pauses the game by setting
    /// Time.timeScale to 0, which also freezes WaitForSeconds and Time.time in the round coroutines
    /// until ReturnBtnEvent restores 1.
    /// </summary>
    protected virtual void MenuBtnEvent()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // Input is taken away only if it was on, and that fact is cached so Return can give it
        // back.
        if (m_bCanMove)
        {
            m_bCanMove = false;
            m_bCachedCanmove = true;
        }
        m_objMenu.SetActive(true);
        Time.timeScale = 0f;
    }

    protected virtual void ReturnBtnEvent()
    {
        if (m_bCachedCanmove)
        {
            m_bCanMove = true;
            m_bCachedCanmove = false;
        }
        m_objMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    protected virtual void ExitBtnEvent()
    {
    }
    #endregion

    /// <summary>
    /// Shows the card detail panel filled from the given card; input is left as it was, and
    /// InvisibleCardDetaiView turns it on when the panel closes.
    /// </summary>
    public void VisibleCardDetailView(PlayerSingleCard pCard)
    {
        m_objCardDetailView.SetActive(true);
        m_cCardDetailView.Init(pCard);
    }

    /// <summary>
    /// Closing gives back input only if the panel was actually open.
    /// </summary>
    public void InvisibleCardDetaiView()
    {
        if (m_objCardDetailView.activeSelf)
        {
            m_objCardDetailView.SetActive(false);
            m_bCanMove = true;
        }
    }
    protected InGameCardDetailView m_cCardDetailView;

    #region SkillTriggerArrays
    /// <summary>
    /// Zeroes every ball's main skill cooldown and move time, switches all to the death animation
    /// and flags death for the round logic.
    /// </summary>
    public virtual void OnPlayerDeath()
    {
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].MainSKillCDNow = 0;
            m_lstPlayers[i].m_iPlayerMoveTimeLeft = 0;
            m_lstPlayers[i].BallAnimate = BallAnimateState.PlayerBallDeath;
        }
        m_bPlayerDeath = true;
    }

    /// <summary>
    /// Shows the game-over object and waits 0.35 s; subclasses extend what follows.
    /// </summary>
    protected virtual IEnumerator PlayerDeathAnimate()
    {
        m_objGameOver.SetActive(true);
        m_objGameOver.animation.Play();
        yield return new WaitForSeconds(0.35f);
    }
    //得到规则范围内的随机球身
    public List<BallBase> GetHPLeastPlayerBall()
    {
        // Returns a list holding one player chosen uniformly at random; HP is not considered.
        UnityAssert.Assert(m_lstPlayers.Count > 0, "Player list items cout == 0?????????");
        List<BallBase> r = new List<BallBase>();
        r.Add(m_lstPlayers[Random.Range(0, m_lstPlayers.Count)]);
        return r;

    }

    //得到range范围内血量最少的活敌球身
    public List<BallBase> GetHPLeastEnemyBall()
    {
        // Returns an empty list when there are no enemies; otherwise a list holding the enemy with
        // the lowest LifePercent.
        List<BallBase> r = new List<BallBase>();
        if (m_lstEnemies.Count == 0)
        {
            return r;
        }
        // The first enemy is the starting candidate without a life check; later enemies with Life
        // 0 are skipped.
        BallBase tHpLeast = m_lstEnemies[0];
        for (int i = 1; i < m_lstEnemies.Count; i++)
        {
            if (m_lstEnemies[i].Life == 0)
            {
                continue;
            }
            if (m_lstEnemies[i].LifePercent < tHpLeast.LifePercent)
            {
                tHpLeast = m_lstEnemies[i];
            }
        }
        r.Add(tHpLeast);
        return r;
    }

    /// <summary>
    /// Runs once per frame forever: a left press records the start point, dragging past the
    /// threshold shows and aims the arrow, and release shoots if the arrow is showing.
    /// </summary>
    protected virtual IEnumerator OnUpdate()
    {
        while (true)
        {
            // Yields first, so each check happens once per frame after the first.
            yield return null;
            if (m_bCanMove)
            {
                // Presses and drags are read only while m_bCanMove is true, but the release check
                // below runs regardless, so a drag interrupted by losing input is still cleaned
                // up.
                if (!m_bPressed && Input.GetMouseButtonDown(0))
                {
                    m_v2PressPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    m_bPressed = true;
                }
                if (m_bPressed && Input.GetMouseButton(0))
                {
                    Vector2 nowMousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    // The arrow appears only once the drag passes PrisatiaSystem's threshold.
                    // Dragging back under it removes the arrow and cancels the shot.
                    if (PrisatiaSystem.CanShowArrow(m_v2PressPoint, nowMousePoint))
                    {
                        if (!m_transArrow.gameObject.activeSelf)
                        {
                            InstanceArrow();
                        }
                        // Adds half a turn to the angle from PrisatiaSystem, and the arrow length
                        // follows the drag distance.
                        ChangeArrowRotation(PrisatiaSystem.CalculateAngle(m_v2PressPoint, nowMousePoint) * Mathf.Rad2Deg + 180);
                        ChangeArrowScale(PrisatiaSystem.CalculateArrowScale(m_v2PressPoint, nowMousePoint));
                        NowPlayer.BallAnimate = BallAnimateState.Selected;
                    }
                    else if (m_transArrow.gameObject.activeSelf)
                    {
                        DeleteArrowInstance();
                        NowPlayer.BallAnimate = BallAnimateState.Idel;
                    }
                }
            }
            // Release always clears the arrow and resets the press; a shot happens only if the
            // arrow was visible, which means the drag passed the threshold.
            if (m_bPressed && Input.GetMouseButtonUp(0))
            {
                if (m_transArrow.gameObject.activeSelf)
                {
                    // The shot angle is read back from the arrow's own rotation, so the ball flies
                    // where the arrow points.
                    float tR_z = m_transArrow.eulerAngles.z * Mathf.Deg2Rad;
                    NowPlayer.ShotBall(tR_z);
                    m_bCanMove = false;
                }
                DeleteArrowInstance();
                NowPlayer.BallAnimate = BallAnimateState.Idel;
                m_bPressed = false;
            }
        }
    }

    /// <summary>
    /// Counterpart of InstanceArrow: hides the arrow, the half-picture and every friendly icon, and
    /// stops the loop sound started there.
    /// </summary>
    protected virtual void DeleteArrowInstance()
    {
        m_transArrow.gameObject.SetActive(false);
        m_objHalfPic.animation.Stop();
        m_objHalfPic.SetActive(false);
        for (int i = 0; i < m_lstPlayers.Count; ++i)
        {
            m_lstPlayers[i].m_objFriendlyIcon.SetActive(false);
        }
        SoundManager.instance.StopLoopSound(100047);
    }

    /// <summary>
    /// Places the arrow on the current player, resets its length and shows the player's
    /// half-picture and friendly icons while aiming.
    /// </summary>
    protected virtual void InstanceArrow()
    {
        m_transArrow.localPosition = NowPlayer.m_Trans.localPosition;
        m_transArrow.localScale = Vector3.one;
        m_transArrow.gameObject.SetActive(true);
        m_objHalfPic.SetActive(true);
        m_objHalfPic.animation.Play();
        m_uiManager["HalfPicSprite"] = NowPlayer.HalfPicSprite;
        for (int i = 0; i < m_lstPlayers.Count; ++i)
        {
            m_lstPlayers[i].m_objFriendlyIcon.SetActive(true);
        }
        SoundManager.instance.PlayLoopSound(100047);
    }

    protected void ChangeArrowRotation(float z)
    {
        m_transArrow.eulerAngles = new Vector3(0f, 0f, z);
    }

    /// <summary>
    /// 调整箭头的长度
    /// </summary>
    protected void ChangeArrowScale(float x)
    {
        m_transArrow.localScale = new Vector3(x, 1, 1);
    }

    /// <summary>
    /// Reuses the first idle critical label or creates one, then positions and animates it; normal
    /// and critical labels are pooled separately because they come from different prefabs.
    /// </summary>
    public void SetCritHudLabel(BallBase ball, uint text)
    {
        int index = -1;
        for (int i = 0; i < m_lstHudtexts.Count; i++)
        {
            if (m_lstHudtexts[i].m_bCrit && !m_lstHudtexts[i].m_bActive)
            {
                index = i;
                break;
            }
        }

        MyHudText tm = null;
        if (index == -1)
        {
            tm = InitNewHudText(true);
            m_lstHudtexts.Add(tm);
        }
        else
        {
            tm = m_lstHudtexts[index];
            tm.m_objSelf.gameObject.SetActive(true);
        }

        SetHudLabel(ball, text, tm);
    }

    /// <summary>
    /// Same pooling as the critical version for normal labels, plus a tint by color; Green is used
    /// for healing in AffterPlayerRoundOver.
    /// </summary>
    public void SetNormalHudLabel(BallBase ball, uint text, HudTextColor color)
    {
        int index = -1;
        for (int i = 0; i < m_lstHudtexts.Count; i++)
        {
            if (!m_lstHudtexts[i].m_bCrit && !m_lstHudtexts[i].m_bActive)
            {
                index = i;
                break;
            }
        }
        MyHudText tm = null;
        if (index == -1)
        {
            tm = InitNewHudText(false);
            m_lstHudtexts.Add(tm);
        }
        else
        {
            tm = m_lstHudtexts[index];
            tm.m_objSelf.gameObject.SetActive(true);
        }

        switch (color)
        {
            case HudTextColor.White:
                tm.m_uiLabel.color = new Color(1, 1, 1);
                break;
            case HudTextColor.Green:
                tm.m_uiLabel.color = new Color(0, 1, 0.02f);
                break;
            case HudTextColor.Red:
                tm.m_uiLabel.color = new Color(1, 0, 0);
                break;
        }

        SetHudLabel(ball, text, tm);
    }

    /// <summary>
    /// Marks the label busy, stores the value and starts its animation; the busy flag is what keeps
    /// the pool from handing it out twice.
    /// </summary>
    private void SetHudLabel(BallBase ball, uint text, MyHudText hud)
    {
        hud.m_bActive = true;
        hud.m_dwFinalValue = text;
        // Multiplies the world position by 168.75 into the damage UI's local space, lifts it by
        // half the ball size times 1.6875 and adds up to 60 units of random jitter on each axis,
        // so overlapping hits stay readable.
        hud.m_objSelf.localPosition = ball.m_Trans.position * 168.75f
            +
            new Vector3(0, ball.m_dwBallSize / 2 * 1.6875f, 0)
            +
            new Vector3(Random.Range(-60f, 60f), Random.Range(-60f, 60f));

        m_uiManager.StartCoroutine(DemageLabelAnimate(hud));
    }

    /// <summary>
    /// Builds a label from the NormalDamage or CritDamage prefab under the damage UI parent; only
    /// critical labels get the sprite that fades with the text.
    /// </summary>
    private MyHudText InitNewHudText(bool isCrit)
    {
        MyHudText re = new MyHudText();
        re.m_bCrit = isCrit;
        string tPic = "NormalDamage";
        if (isCrit)
        {
            tPic = "CritDamage";
        }
        GameObject go = NGUITools.AddChild(m_objDamageUI, Resources.Load<GameObject>(string.Format("Balls/{0}", tPic)));
        re.m_objSelf = go.transform;
        re.m_uiLabel = ((GameObject)go.GetComponent<UIItemManager>()["Label"]).GetComponent<UILabel>();
        if (isCrit)
        {
            re.m_uiSprite = ((GameObject)go.GetComponent<UIItemManager>()["Sprite"]).GetComponent<UISprite>();
        }
        return re;
    }

    /// <summary>
    /// Animates over 1.25 s: tf is elapsed time divided by 1.25, and the loop ends once tf passes
    /// 1.1, about 1.375 s, before the label returns to the pool.
    /// </summary>
    private IEnumerator DemageLabelAnimate(MyHudText hud)
    {
        float startTime = Time.time;
        hud.m_uiLabel.text = hud.m_dwFinalValue.ToString();

        Vector3 startPos = hud.m_objSelf.localPosition;
        Vector3 endPos = hud.m_objSelf.localPosition + new Vector3(0, 60);
        Vector3 startScale = hud.m_bCrit ? new Vector3(2, 2, 2) : new Vector3(1.2f, 1.2f, 1.2f);
        Vector3 endScale = new Vector3(0.7f, 0.7f, 0.7f);

        float tf = 0;

        do
        {
            // Holds still until tf 0.2 and then rises 60 units, reaching the top at tf 1.0 because
            // (1.0 - 0.2) × 1.25 = 1.
            float posF = tf < 0.2f ? 0 : (tf - 0.2f) * 1.25f;
            hud.m_objSelf.localPosition = Vector3.Lerp(startPos, endPos, posF);
            // Fades from tf 0.3 and is fully transparent at tf 0.8, since (0.8 - 0.3) × 2 = 1.
            float alphaF = tf < .3f ? 0 : ((tf - .3f) * 2);
            hud.m_uiLabel.alpha = Mathf.Lerp(1, 0, alphaF);
            if (hud.m_bCrit)
            {
                hud.m_uiSprite.alpha = Mathf.Lerp(1, 0, alphaF);
            }

            // Shrinks from the start scale (2 for critical, 1.2 for normal) to 0.7, reaching it at
            // tf 0.7 because 0.7 × 1.4285715 = 1.
            float scaleF = tf < 0.7f ? tf * 1.4285715f : 1;
            hud.m_objSelf.localScale = Vector3.Lerp(startScale, endScale, scaleF);

            yield return new WaitForEndOfFrame();
            tf = (Time.time - startTime) / 1.25f;
        }
        while (tf <= 1.1f);

        // Clearing the busy flag is what lets the Set*HudLabel methods reuse this label.
        hud.m_bActive = false;
        hud.m_objSelf.gameObject.SetActive(false);
    }
    #endregion

    #region AutoBattle

    protected bool m_bAutoBattle = false;
    protected GameObject m_objAutoBtn;
    protected UISprite m_spriteAutoBtnPic;
    /// <summary>
    /// Turning auto off needs only a confirmation; turning it on also needs the account's VIP level
    /// to allow AI, and both changes apply only when the player confirms.
    /// </summary>
    protected virtual void AutoBattleBtn()
    {
        if (m_bAutoBattle)
        {
            WarnManager.instance.ShowUp(Localization.Get("ui_gaming_autooff"),Localization.Get("btn_no"), null, Localization.Get("btn_ok"),
                () =>
                {
                    m_bAutoBattle = false;
                    m_spriteAutoBtnPic.spriteName = "btn_automatic";
                });
            return;
        }
        else
        {
            // Looks up the VIP row by the account's VIP level and reads its AI flag.
            if (CoreStaticDataManager.instance.m_playerVip[(int)(CoreDataManager.instance.VIP)].m_bAI)
            {
                WarnManager.instance.ShowUp(Localization.Get("ui_gaming_autoon"),Localization.Get("btn_no"), null, Localization.Get("btn_ok"),
                    () =>
                    {
                        m_bAutoBattle = true;
                        m_spriteAutoBtnPic.spriteName = "btn_return";
                        //自动挂起的系列
                        if (m_bCanMove)
                        {
                            // If the player is mid-aim when auto turns on, input is taken away and
                            // a shot fires at once instead of waiting for the next turn.
                            m_bCanMove = false;
                            AutoShotPlayerBall();
                        }
                    });
            }
            else
            {
                WarnManager.instance.ShowUp(Localization.Get("ui_gaming_auto3"), Localization.Get("btn_ok"), null);
            }
        }
    }
    #endregion

    protected GameObject m_objMainCamera;
    /// <summary>
    /// Plays the camera shake animation unless it is already playing, so overlapping hits do not
    /// restart it.
    /// </summary>
    public virtual void SkillUnderAttackCameraShakeEffect()
    {
        Animation tAnimation = m_objMainCamera.animation;
        if (tAnimation.isPlaying)
        {
            return;
        }
        tAnimation.Play();
    }
}
