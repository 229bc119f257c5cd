/*
 * Runs a battle as a queue of paragraphs loaded for one battle scene; the head of m_lstParagraphs
 * is always the paragraph being set up. Init awaits LoadSubScene, which plays the wall and boss
 * transitions, scrolls in that paragraph's background, spawns its enemies through InitEnemy, plays
 * its dialogue through TalkingSystem, and only then removes the head and starts the player round.
 * Because removal comes last, IsLastParagraph and the boss-bar colour choice both depend on how
 * many paragraphs remain at each step. The class also scores the scene's optional stars, handles
 * revive requests by battle type, and runs the exit dialog and its server reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public abstract class NormalGameBase : GameManagerBase
{
    /// <summary>
    /// Remaining paragraphs in play order; LoadSubScene removes index 0 once that paragraph has
    /// been set up.
    /// </summary>
    protected List<StaticParagraph> m_lstParagraphs;
    /// <summary>
    /// Count taken at construction; it is not reduced as paragraphs are removed.
    /// </summary>
    protected int m_iMaxParagraphNum;

    public NormalGameBase(GameObject _ui, GameObject _noneNgui, ushort _battleScnenId) : base(_ui, _noneNgui)
    {
        // The scene id must be stored before the paragraph lookup below, which reads it.
        m_sBattleSceneId = _battleScnenId;
        m_lstParagraphs = CoreStaticDataManager.instance.GetParagraphsByBattleSceneId(m_sBattleSceneId);
        m_iMaxParagraphNum = m_lstParagraphs.Count;
    }

    public override bool IsLastParagraph
    {
        get 
        {
            // True once every paragraph has been removed, so only after the final paragraph's
            // LoadSubScene has finished.
            return m_lstParagraphs.Count == 0;
        }
    }

    protected override IEnumerator Init()
    {
        // Waits for the first paragraph to be fully set up before the update loop starts; OnUpdate
        // is started without waiting.
        yield return m_uiManager.StartCoroutine(LoadSubScene());
        m_uiManager.StartCoroutine(OnUpdate());
    }

    protected override IEnumerator LoadSubScene()
    {
        SoundManager.instance.PlaySound(100084);

        ResetItem();

        // Zooms the wall out: tf is elapsed seconds × 5, so the lerp reaches 1.5 at 0.2 s. The
        // loop runs until 1.1 (about 0.22 s), and Lerp clamps t above 1, so the scale stays at 1.5
        // before the wall is hidden.
        if (m_objWallPic.activeSelf)
        {
            Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0F);
            m_objWallPic.transform.localScale = startScale;
            float tStart = Time.time;
            float tf = 0;

            do
            {
                Vector3 tScale = Vector3.Lerp(startScale, new Vector3(1.5f, 1.5f, 1.0F), tf);
                m_objWallPic.transform.localScale = tScale;
                tf = (Time.time - tStart) * 5.0F;
                yield return new WaitForEndOfFrame();
            } while (tf < 1.1F);
            m_objWallPic.SetActive(false);
        }

        // The flag is set further down once a paragraph with a round limit has loaded, so this
        // run-away clip plays on every later load.
        if (m_bEnterBossPhase)
        {
            m_objBossRunAway.SetActive(true);
            m_objBossRunAway.animation.Play();
            yield return new WaitForSeconds(1.0f);
            m_objBossRunAway.SetActive(false);
        }

        // With no players yet this is the first load: both backgrounds are filled, BG_1 from the
        // scene's first map and BG_2 from the head paragraph. Later loads only write the next
        // paragraph's texture into the slot chosen by m_iNextMapIndex.
        if (m_lstPlayers.Count == 0)
        {
            m_uiNoneNGUI["BG_1Pic"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.m_dicBattleScenes[m_sBattleSceneId].m_FirstMaptextureSourceId);
            m_uiNoneNGUI["BG_2Pic"] = CoreStaticDataManager.instance.GetResourceTextureById(m_lstParagraphs[0].m_bgTexture);
        }
        else
        {
            m_uiNoneNGUI[m_iNextMapIndex == 1 ? "BG_2Pic" : "BG_1Pic"] = CoreStaticDataManager.instance.GetResourceTextureById(m_lstParagraphs[0].m_bgTexture);
        }


        if (m_lstPlayers.Count == 0)
        {
            // Players are created only on the first load and persist across paragraphs.
            yield return m_uiManager.StartCoroutine(InitPlayer());
        }

        float startTime = Time.time;
        // This starts at 0; the background moves down 9.6 units over 2.5 s.
        float timeNow = (Time.time - startTime) / 2.5F;

        Vector3 tpos_0 = m_arrMapBGs[0].localPosition;
        Vector3 tpos_1 = m_arrMapBGs[1].localPosition;

        // The loop runs until timeNow reaches 1.2 (3 s), with the lerp clamped at -9.6 for the
        // last half second.
        do
        {
            Vector3 pos = Vector3.Lerp(Vector3.zero, new Vector3(0, -9.6f, 0), timeNow);
            m_arrMapBGs[0].localPosition = tpos_0 + pos;
            m_arrMapBGs[1].localPosition = tpos_1 + pos;

            timeNow = (Time.time - startTime) / 2.5F;
            yield return new WaitForEndOfFrame();
        } while (timeNow < 1.2F);

        // The background that scrolled off below is moved to y 9.6, above the view, ready for the
        // next scroll. For example, with index 1, map 0 is moved up and the index becomes 0.
        m_arrMapBGs[m_iNextMapIndex == 1 ? 0 : 1].localPosition = new Vector3(0, 9.6f);
        m_iNextMapIndex = m_iNextMapIndex == 1 ? 0 : 1;

        // A positive round limit marks the boss phase, which swaps the music after a one-second
        // sting.
        if (m_lstParagraphs[0].m_limitedRound > 0)
        {
            m_bEnterBossPhase = true;
            SoundManager.instance.StopBGMusic();
            SoundManager.instance.PlaySound(100087);
            yield return new WaitForSeconds(1.0F);
            SoundManager.instance.PlayBGMusic(200004);
        }

        // Reverses the earlier zoom: the wall is shown at 1.5 and shrinks to 1 over about 0.2 s.
        if (!m_objWallPic.activeSelf)
        {
            Vector3 startScale = new Vector3(1.5f, 1.5f, 1.0F);
            m_objWallPic.transform.localScale = startScale;
            m_objWallPic.SetActive(true);
            float tStart = Time.time;
            float tf = 0;

            do
            {
                Vector3 tScale = Vector3.Lerp(startScale, Vector3.one, tf);
                m_objWallPic.transform.localScale = tScale;
                tf = (Time.time - tStart) * 5.0F;
                yield return new WaitForEndOfFrame();
            } while (tf < 1.1F);
        }

        // Enemy setup and dialogue both read m_lstParagraphs[0], so they must finish before the
        // head is removed below.
        yield return m_uiManager.StartCoroutine(InitEnemy());

        yield return m_uiManager.StartCoroutine(TalkingSystem());

        m_lstParagraphs.RemoveAt(0);

        // Not awaited, so LoadSubScene ends as the player round begins.
        m_uiManager.StartCoroutine(PlayerRound());
    }

    protected override IEnumerator InitEnemy()
    {
        // Precondition: a paragraph must remain at the head.
        UnityAssert.Assert(m_lstParagraphs.Count > 0, "没有段落了，你怎么还准备读取段落！");

        StaticFormation formation = CoreStaticDataManager.instance.GetFormationInfo(m_lstParagraphs[0].m_formationId);

        // Formation cells and the paragraph's enemy ids are matched by index i, so the two counts
        // must agree.
        UnityAssert.Assert(formation.m_singleFormationCount == m_lstParagraphs[0].m_enemyCount, "你他喵的在我逗我，为什么阵型格子数量和怪物的数量不一致！");

        m_objBossHp.SetActive(false);

        bool openBossHpObj = false;

        for (int i = 0; i < formation.m_singleFomations.Length; i++)
        {
            // One enemy prefab per formation cell, placed under EnemyParent at the position mapped
            // from the cell's position id.
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Balls/Enemy")) as GameObject;
            go.transform.parent = m_uiNoneNGUI["EnemyParent"] as Transform;
            go.transform.localPosition = GetFormationPos(formation.m_singleFomations[i].m_positionId);
            UIItemManager eUI = go.GetComponent<UIItemManager>();
            // Each enemy is given the shared boss-bar and skill-label UI elements from the main UI
            // manager.
            eUI.onSceneItems.Add(new UIItemManager.MyDictionay("BossHpAmount", m_uiManager.GetPropertyFromList("BossHpAmount")));
            eUI.onSceneItems.Add(new UIItemManager.MyDictionay("BossHeadIcon", m_uiManager.GetPropertyFromList("BossHeadIcon")));
            eUI.onSceneItems.Add(new UIItemManager.MyDictionay("BossArmyIcon", m_uiManager.GetPropertyFromList("BossArmyIcon")));
            eUI.onSceneItems.Add(new UIItemManager.MyDictionay("EnemySkillLabelParent", m_uiManager.GetPropertyFromList("EnemySkillLabelParent")));

            Enemy tenemy = new Enemy(eUI, CoreStaticDataManager.instance.m_dicNPCs[m_lstParagraphs[0].m_enemies[i]], formation.m_singleFomations[i].m_gridType);
            m_lstEnemies.Add(tenemy);


            // In the boss phase the bar colour depends on how many paragraphs remain, the current
            // one included. For example, 5 gives a blue bar over pink and 4 gives pink over
            // purple, so each bar reveals the next colour; at 1 the bar is yellow with no
            // background. A count above 5 leaves the colours unchanged.
            if (m_bEnterBossPhase)
            {
                openBossHpObj = true;
                if (m_lstParagraphs.Count == 5)
                {
                    m_uiManager["BossHpPic"] = "img_top_blood_blue";
                    m_uiManager["BossHpBgPic"] = "img_top_blood_pink";
                }
                else if (m_lstParagraphs.Count == 4)
                {
                    m_uiManager["BossHpPic"] = "img_top_blood_pink";
                    m_uiManager["BossHpBgPic"] = "img_top_blood_purple";
                }
                else if (m_lstParagraphs.Count == 3)
                {
                    m_uiManager["BossHpPic"] = "img_top_blood_purple";
                    m_uiManager["BossHpBgPic"] = "img_top_blood_green";
                }
                else if (m_lstParagraphs.Count == 2)
                {
                    m_uiManager["BossHpPic"] = "img_top_blood_green";
                    m_uiManager["BossHpBgPic"] = "img_top_blood_yellow";
                }
                else if (m_lstParagraphs.Count == 1)
                {
                    m_uiManager["BossHpPic"] = "img_top_blood_yellow";
                    m_uiManager["BossHpBgPic"] = string.Empty;
                }
            }
            else if((formation.m_singleFomations[i].m_gridType == SingleGridType.SmallBoss
                || formation.m_singleFomations[i].m_gridType == SingleGridType.LargeBoss))
            {
                openBossHpObj = true;
                m_uiManager["BossHpPic"] = "img_top_blood_yellow";
                m_uiManager["BossHpBgPic"] = string.Empty;
            }

            // Both bar fills are reset to full on every iteration, whatever the cell type.
            m_uiManager["BossHpAmount"] = 1.0f;
            m_uiManager["BossHpBgAmount"] = 1.0f;
        }

        // The spawn push is given 0.5 s and a frame before the boss bar appears and enemies go
        // idle.
        EnemyBallInitPushPlayerBall();
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
        if (openBossHpObj)
        {
            m_objBossHp.SetActive(true);
        }

        // Each enemy is set idle and its UI initialised before its passive skills fire.
        for (int i = 0; i < m_lstEnemies.Count; i++)
        {
            m_lstEnemies[i].BallAnimate = BallAnimateState.Idel;
            m_lstEnemies[i].InitUI();
            for (int j = 0; j < m_lstEnemies[i].m_lstPassivitySkills.Count; j++)
            {
                m_lstEnemies[i].m_lstPassivitySkills[j].ReleaseSkill();
            }
        }

        // Waits until no auto effects remain in the scene before the effect pool's enemy setup
        // runs.
        while (EffectAutoBase.OnSceneCount > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        SkillEffectPoolManager.instance.InitEnemy();
    }

    public override void OnBossDeath()
    {
        // The boss bar is always hidden. Remaining enemies are killed only when no paragraphs are
        // left, that is, on the final boss.
        m_objBossHp.SetActive(false);

        if (m_lstParagraphs.Count == 0)
        {
            for (int i = 0; i < m_lstEnemies.Count; i++)
            {
                if (m_lstEnemies[i].Life > 0)
                {
                    m_lstEnemies[i].Life = 0;
                }
            }
        }
    }

    protected override void PlayerBuyLife()
    {
        // Auto battle is switched off and its button sprite reset whatever the battle type.
        if(m_bAutoBattle)
        {
            m_bAutoBattle = false;
            m_spriteAutoBtnPic.spriteName = "btn_automatic";
        }
        switch (CoreStaticDataManager.instance.m_dicBattleScenes[m_sBattleSceneId].m_battleType)
        {
            // Normal, source and activity battles use the base revive flow. Biography and
            // GuoGuanZhanJiang battles go straight to the death animation, and any other type does
            // nothing further.
            case BattleSceneType.NormalBattle:
            case BattleSceneType.SourceBattle:
            case BattleSceneType.ActivityBattle:
                base.PlayerBuyLife();
                break;
            case BattleSceneType.BiographyBattle:
            case BattleSceneType.GuoGuanZhanJiangBattle:
                m_uiManager.StartCoroutine(PlayerDeathAnimate());
                break;
        }
    }

    protected override void ExitBtnEvent()
    { 
        // Opens a confirmation dialog; the work happens only in the confirm callback.
        WarnManager.instance.ShowUp(Localization.Get("112109"), Localization.Get("btn_no"), null, Localization.Get("btn_ok"), (System.Action)(() =>
        {
            // OnExit is registered for the section-over reply before OverBattle is called, so the
            // server's answer is caught.
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(
                (byte)GameProtocol.SectionRet, (byte)GameProtocol.OverSection
                )] = OnExit;
            // Time scale is restored here only when OverBattle returns true; OnExit restores it as
            // well.
            if (BattleManager.inatance.OverBattle(m_sBattleSceneId, OverBattleType.eOverBattleType_None))
            {
                Time.timeScale = 1.0f;
            }
        }));
    }

    protected virtual void OnExit(object sender, System.EventArgs e)
    {
        // Unregisters itself first so a later section-over message does not run OnExit again.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(
            (byte)GameProtocol.SectionRet, (byte)GameProtocol.OverSection
            )] = null;
        Time.timeScale = 1.0f;
        // The exit is reported as a failed mission with reason "Exit", and the menu scene is then
        // loaded.
        TDGAMission.OnFailed(m_sBattleSceneId.ToString(), "Exit"); 
        UIManager.instance.InstanceMenuScene();
    }

    protected virtual bool[] GetBattleStar()
    {
        // The first star is always granted; stars two and three depend on the scene's configured
        // conditions.
        bool[] list = new bool[] { true, false, false };
        StaticBattleScene tScene = CoreStaticDataManager.instance.m_dicBattleScenes[m_sBattleSceneId];
        if (GetStar(tScene.m_eStar2Type, tScene.m_wStar2Param))
        {
            list[1] = true;
        }
        if (GetStar(tScene.m_eStar3Type, tScene.m_wStar3Param))
        {
            list[2] = true;
        }
        return list;
    }

    protected virtual bool GetStar(eBattleStarType _type, ushort _param)
    {
        // Each case returns false on a violation. A type not listed here passes.
        switch (_type)
        {
            // Every player must have the given army type. The camp and attack-type cases follow
            // the same rule, and an empty player list passes.
            case eBattleStarType.eBattleStarType_ArmLimit:
                ArmType tArmyType = (ArmType)_param;
                for (int i = 0; i < m_lstPlayers.Count; i++)
                {
                    if (m_lstPlayers[i].m_eArmyType != tArmyType)
                    {
                        return false;
                    }
                }
                break;
            case eBattleStarType.eBattleStarType_AttackType:
                CardAttackType tType = (CardAttackType)_param;
                for (int i = 0; i < m_lstPlayers.Count; i++)
                {
                    if (m_lstPlayers[i].m_eAttackType != tType)
                    {
                        return false;
                    }
                }
                break;
            // Fails when more rounds have been used than _param.
            case eBattleStarType.eBattleStarType_BoutLimit:
                if (m_wTotalRound > _param)
                {
                    return false;
                }
                break;
            case eBattleStarType.eBattleStarType_CampLimit:
                Camp tCamp = (Camp)_param;
                for (int i = 0; i < m_lstPlayers.Count; i++)
                {
                    if (m_lstPlayers[i].m_eCamp != tCamp)
                    {
                        return false;
                    }
                }
                break;
            case eBattleStarType.eBattleStarType_HPLimit:
                // _param is in ten-thousandths, so 5000 gives 0.5 and the star fails when current
                // HP is below half of max.
                float tf = (float)_param / 10000.0f;
                if ((float)m_playerHp.now / (float)m_playerHp.max < tf)
                {
                    return false;
                }
                break;
            // Fails when the main-skill count exceeds _param; the weak-point case below instead
            // needs at least _param hits.
            case eBattleStarType.eBattleStarType_SlayFreeCount:
                if (m_wTotalMainSkill > _param)
                {
                    return false;
                }
                break;
            case eBattleStarType.eBattleStarType_WeaknessAttackCount:
                if (m_wTotalWeakPoint < _param)
                {
                    return false;
                }
                break;
        }
        return true;
    }

    protected override IEnumerator TalkingSystem()
    {
        List<StaticTalking> tList;
        // Scene-level dialogue is used once no paragraphs remain; otherwise the head paragraph's
        // dialogue is shown.
        if (IsLastParagraph)
        {
            tList = CoreStaticDataManager.instance.GetTalking(TalkingShowTime.BallteScene, m_sBattleSceneId);
        }
        else
        {
            tList = CoreStaticDataManager.instance.GetTalking(TalkingShowTime.Paragraph, m_lstParagraphs[0].m_id);
        }
        if (tList.Count > 0)
        {
            GameObject objPlayerPic = m_uiTalking["PlayerObj"] as GameObject;
            GameObject objPlayerTalk = m_uiTalking["PlayerTalkObj"] as GameObject;
            GameObject objEnemyPic = m_uiTalking["EnemyObj"] as GameObject;
            GameObject objEnemyTalk = m_uiTalking["EnemyTalkObj"] as GameObject;
            UIEventTrigger trigger = (m_uiTalking["TalkingBtn"] as GameObject).GetComponent<UIEventTrigger>();
            m_objTalking.SetActive(true);
            for (int i = 0; i < tList.Count; i++)
            {
                StaticTalking sTalking = tList[i];
                string tszTalk = Localization.Get(sTalking.m_szTalking);
                GameObject objPic;
                GameObject objTalk;
                string tPic;
                string tLabel;
                if (sTalking.m_ePerson == TalkingPerson.Player)
                {
                    objPic = objPlayerPic;
                    objTalk = objPlayerTalk;
                    tPic = "PlayerPic";
                    tLabel = "PlayerLabel";
                }
                else
                {
                    objPic = objEnemyPic;
                    objTalk = objEnemyTalk;
                    tPic = "EnemyPic";
                    tLabel = "EnemyLabel";
                }

                // A picture resource of 0 falls back to the first player's half portrait, for the
                // enemy side as well.
                if (sTalking.m_dwPicResource != 0)
                {
                    m_uiTalking[tPic] = CoreStaticDataManager.instance.GetResourceTextureById(sTalking.m_dwPicResource);
                }
                else
                {
                    m_uiTalking[tPic] = m_lstPlayers[0].HalfPicSprite;
                }

                objPic.SetActive(true);
                objTalk.SetActive(true);
                bool tJump = false;
                // A click while text is being typed sets tJump, which shows the whole line at
                // once; the handler clears itself so it fires only once.
                trigger.onClick.Add(new EventDelegate(() => { tJump = true; trigger.onClick.Clear();}));
                string cachedColorString = string.Empty;
                StringBuilder sBuilder = new StringBuilder();
                for (int j = 0; j < tszTalk.Length; j++)
                {
                    if (tJump)
                    {
                        m_uiTalking[tLabel] = tszTalk;
                        break;
                    }
                    char c = tszTalk[j];
                    // Colour tags are copied whole without a delay. The first '[' takes 8
                    // characters as the opening tag, appends a closing "[-]" and skips past it.
                    // The next '[' is treated as that 3-character closing tag, so it clears the
                    // cache and skips it.
                    if (c == '[')
                    {
                        if (string.IsNullOrEmpty(cachedColorString))
                        {
                            cachedColorString = tszTalk.Substring(j, 8);
                            sBuilder.Append(cachedColorString);
                            sBuilder.Append("[-]");
                            j += 7;
                        }
                        else
                        {
                            cachedColorString = string.Empty;
                            j += 2;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(cachedColorString))
                        {
                            sBuilder.Append(tszTalk[j]);
                        }
                        else
                        {
                            // Inside a coloured run, the trailing "[-]" is removed and re-added
                            // around each new character so the label always has balanced tags. For
                            // example, "[ff0000]ab[-]c" shows "[ff0000]a[-]", then
                            // "[ff0000]ab[-]", then "[ff0000]ab[-]c".
                            sBuilder.Remove(sBuilder.Length - 3, 3);
                            sBuilder.Append(tszTalk[j]);
                            sBuilder.Append("[-]");
                        }

                        m_uiTalking[tLabel] = sBuilder.ToString();
                        // Each visible character takes 0.1 s; tag characters add no wait.
                        yield return new WaitForSeconds(0.1F);
                    }
                }
                // Removes the skip handler if the line finished without a click, so it cannot
                // carry over to the next line.
                trigger.onClick.Clear();
                yield return new WaitForSeconds(0.5f);
                // In auto battle the next line follows after 0.5 s; otherwise it waits for a
                // click, handled once.
                if (!m_bAutoBattle)
                {
                    bool nextStep = false;
                    trigger.onClick.Add(new EventDelegate(() => { nextStep = true; trigger.onClick.Clear(); }));
                    while (!nextStep)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                objPic.SetActive(false);
                objTalk.SetActive(false);

            }
            m_objTalking.SetActive(false);
        }
    }
}
