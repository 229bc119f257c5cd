/*
 * Runs a staged challenge battle in which the formation's lead card fights alongside three
 * reinforcement cards, and reports progress and the result to the server. StartGame builds the
 * scene objects, and the constructor fills m_arrPlayerCards and starts Init. The overrides of
 * NormalGameBase handle stage loading, boss death, clearing the last stage, player death and
 * quitting. Each report goes through BattleManager, and the UI that follows runs only inside a
 * one-shot SocketMessageEvent handler, which removes itself once the reply arrives. Stage progress
 * is worked out as m_iMaxParagraphNum minus the paragraphs still left in m_lstParagraphs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuoGuanZhanJiangGame : NormalGameBase
{
    public GuoGuanZhanJiangGame(GameObject _ui, GameObject _noneNgui, ushort _battleScnenId, byte _pveFormation, PlayerSingleCard _reinforcement_1, PlayerSingleCard _reinforcement_2, PlayerSingleCard _reinforcement_3)
        : base(_ui, _noneNgui, _battleScnenId)
    {
        List<PlayerSingleCard> cardList = new List<PlayerSingleCard>();
        // Only slot 0 of the chosen formation row is used, and the three reinforcements follow it,
        // so the array always holds four entries in this order.
        cardList.Add(CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[_pveFormation, 0]));
        cardList.Add(_reinforcement_1);
        cardList.Add(_reinforcement_2);
        cardList.Add(_reinforcement_3);
        m_arrPlayerCards = cardList.ToArray();
        // Init is started as a coroutine on m_uiManager rather than run here, so the constructor
        // returns before set-up has finished.
        m_uiManager.StartCoroutine(Init());
    }

    public static void StartGame(ushort _battleScnenId, byte _pveFormation, PlayerSingleCard _reinforcement_1, PlayerSingleCard _reinforcement_2, PlayerSingleCard _reinforcement_3)
    {
        UIManager.instance.InstanceInGameScene();
        // The in-game UI prefab is parented under the scene's "UI Root" object, while the non-NGUI
        // resources are instantiated on their own. The new game instance is not stored, because it
        // starts its own set-up in its constructor.
        GameObject uiRespurce = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("InGame/MainUI"));
        GameObject otherRespurce = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InGame/GameResources")) as GameObject;
        new GuoGuanZhanJiangGame(uiRespurce, otherRespurce, _battleScnenId, _pveFormation, _reinforcement_1, _reinforcement_2, _reinforcement_3);
    }

    protected virtual void WinGame(GuoGuanZhanJiangDrop drop)
    {
        GuoGuanZhanJiangDropUIViewManager.instance.ShowUp(drop, delegate() {
            UIManager.instance.InstanceMenuScene();
            MenuSceneButtomUIViewManager.instance.HideBtn();
        });
    }

    protected override IEnumerator LevelComplete()
    {
        // Only clearing the final stage ends the run here; clearing an earlier stage does nothing
        // in this override.
        if (m_lstParagraphs.Count == 0)
        {
            m_objKillBoss.SetActive(true);
            m_objKillBoss.animation.Play();
            m_objWinEffect.SetActive(true);
            SoundManager.instance.StopBGMusic();
            SoundManager.instance.PlaySound(100093u);
            yield return new WaitForSeconds(3.0f);
            WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_WIN)
                                        , Localization.Get("btn_ok"), delegate() {
                // The stage count sent is the full m_iMaxParagraphNum. The reply handler is
                // installed only when the request was sent.
                if (BattleManager.inatance.GuoGuanZhanJiangOverBattle(m_sBattleSceneId, (byte)m_iMaxParagraphNum, m_wTotalRound))
                {
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 18)] = (sender, e) =>
                    {
                        TDGAMission.OnCompleted(m_sBattleSceneId.ToString());
                        // The reply is cast to GuoGuanZhanJiangDrop; a reply of any other type
                        // passes null to WinGame.
                        GuoGuanZhanJiangDrop drop = e as GuoGuanZhanJiangDrop;
                        WinGame(drop);
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 18)] = null;
                    };
                }
            });
        }
    }

    public override void OnBossDeath()
    {
        m_objBossHp.SetActive(false);
        // Setting every living enemy's Life to 0 ends the wave once the boss falls. Enemies
        // already at 0 or below are left unchanged.
        for (int i = 0; i < m_lstEnemies.Count; i++)
        {
            if (m_lstEnemies[i].Life > 0)
            {
                m_lstEnemies[i].Life = 0;
            }
        }
    }
    protected override IEnumerator LoadSubScene()
    {
        if (m_lstPlayers.Count > 0)
        {
            // Stage index sent to the server, counted from 0. With 5 stages and 3 still queued,
            // the layer is 5 - 3 - 1 = 1. The next sub-scene loads only after the server answers.
            byte layer = (byte)(m_iMaxParagraphNum - m_lstParagraphs.Count - 1);
            if (BattleManager.inatance.GuoGuanZhanJiangStep(m_sBattleSceneId, layer, m_wTotalRound))
            {
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 16)] = (sender, e) =>
                {
                    m_uiManager.StartCoroutine(base.LoadSubScene());
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 16)] = null;
                };
            }
        }
        else
        {
            // With no players left, the next sub-scene loads at once, without a server step.
            yield return m_uiManager.StartCoroutine(base.LoadSubScene());
        }
    }
    protected override void PlayerBuyLife()
    {
        // Instead of reviving, this mode goes straight to the death sequence.
        m_uiManager.StartCoroutine(PlayerDeathAnimate());
    }
    protected override IEnumerator PlayerDeathAnimate()
    {
        SoundManager.instance.StopBGMusic();
        SoundManager.instance.PlaySound(100079u);
        yield return m_uiManager.StartCoroutine(base.PlayerDeathAnimate());
        yield return new WaitForSeconds(3.0f);
     
        WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_FAILED)
                                            , Localization.Get("btn_ok"), OnExitGame);
    }

    protected void OnExitGame()
    {
        // Stages reached minus one, held at 0 when none were reached. With 5 stages and 2 still
        // queued, 3 becomes 2.
        byte layer = (byte)(m_iMaxParagraphNum - m_lstParagraphs.Count);

        if (layer > 0) layer--;

        if (BattleManager.inatance.GuoGuanZhanJiangOverBattle(m_sBattleSceneId, layer, m_wTotalRound))
        {
            // Game time is set back to normal speed before waiting for the reply.
            Time.timeScale = 1;
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 18)] = (sender, e) =>
            {
                // A reply with data opens the drop screen for the stages reached, and a null reply
                // goes straight back to the menu. Both cases record a failed mission.
                if (e != null)
                {
                    TDGAMission.OnFailed(m_sBattleSceneId.ToString(), layer.ToString());
                    GuoGuanZhanJiangDrop drop = e as GuoGuanZhanJiangDrop;
                    WinGame(drop);
                }
                else
                {
                    TDGAMission.OnFailed(m_sBattleSceneId.ToString(), "Exit");
                    UIManager.instance.InstanceMenuScene();
                }
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 18)] = null;
            };


        }
    }

    protected override void ExitBtnEvent()
    {
        // Only the confirming button calls OnExitGame; the other button has no callback.
        WarnManager.instance.ShowUp(Localization.Get("tips_gaming_giveup"),
                                    Localization.Get("btn_no"), null,
                                    Localization.Get("btn_ok"), OnExitGame);
    }
}
