/*
 * Runs a normal stage battle with every filled slot of the chosen formation plus one reinforcement
 * card, and reports the result to the server. StartGame builds the scene objects, and the
 * constructor starts Init and opens an analytics mission. The overrides of NormalGameBase handle a
 * win, scored by stars, and the player's death. The win reply arrives through a one-shot
 * SocketMessageEvent handler, which shows the drop screen and then returns to the menu view that
 * fits the battle type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NormalGame : NormalGameBase
{
    public NormalGame(GameObject _ui, GameObject _noneNgui, ushort _battleScnenId, byte _pveFormation, PlayerSingleCard _reinforcement)
        : base(_ui, _noneNgui, _battleScnenId)
    {
        List<PlayerSingleCard> cardList = new List<PlayerSingleCard>();
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(1); i++)
        {
            // ushort.MaxValue marks an empty slot and is skipped, so the array length is the
            // number of filled slots plus one.
            if (CoreDataManager.instance.PlayerBattleArray[_pveFormation, i] != ushort.MaxValue)
            {
                cardList.Add(CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[_pveFormation, i]));
            }
        }
        cardList.Add(_reinforcement);
        m_arrPlayerCards = cardList.ToArray();
        m_uiManager.StartCoroutine(Init());
        // Opens the mission record that LevelComplete completes and the death path marks as
        // failed.
        TDGAMission.OnBegin(m_sBattleSceneId.ToString());
    }

    public static void StartGame(ushort _battleScnenId, byte _pveFormation, PlayerSingleCard _reinforcement)
    {
        UIManager.instance.InstanceInGameScene();
        GameObject uiRespurce = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("InGame/MainUI"));
        GameObject otherRespurce = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InGame/GameResources")) as GameObject;
        new NormalGame(uiRespurce, otherRespurce, _battleScnenId, _pveFormation, _reinforcement);
    }

    protected virtual void WinGame(BattleDropResponse drop, ushort battleID, bool[] stars)
    {
        DropUIViewManager.instance.ShowUp(drop, battleID, stars, delegate() {
            UIManager.instance.InstanceMenuScene();
            MenuSceneButtomUIViewManager.instance.HideBtn();
            // Normal and resource battles both return to the normal chapter list. Battle types not
            // listed here stay on the menu scene without opening a view.
            if (CoreStaticDataManager.instance.m_dicBattleScenes[battleID].m_battleType == BattleSceneType.NormalBattle ||
                CoreStaticDataManager.instance.m_dicBattleScenes[battleID].m_battleType == BattleSceneType.SourceBattle)
            {
                SelectChapterManager.instance.ShowUp(BattleSceneType.NormalBattle);
            }
            else if (CoreStaticDataManager.instance.m_dicBattleScenes[battleID].m_battleType == BattleSceneType.BiographyBattle)
            {
                CardBagUIViewManager.instance.ShowUp();
            }
            else if (CoreStaticDataManager.instance.m_dicBattleScenes[battleID].m_battleType == BattleSceneType.ActivityBattle)
            {
                SelectChapterManager.instance.ShowUp(BattleSceneType.ActivityBattle);
            }
        });
    }

    protected override IEnumerator LevelComplete()
    {
        // The run also finishes when m_bChuanshuo is set, even with stages still left.
        if (m_lstParagraphs.Count == 0 || m_bChuanshuo)
        {
            m_objKillBoss.SetActive(true);
            m_objKillBoss.animation.Play();
            m_objWinEffect.SetActive(true);
            SoundManager.instance.StopBGMusic();
            SoundManager.instance.PlaySound(100093u);
            yield return new WaitForSeconds(3.0f);
            WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_WIN)
                                        , Localization.Get("btn_ok"), delegate() {
                var stars = GetBattleStar();
                // The result type is 1 plus one for each earned star after the first, so stars
                // {true, true, false} give 2. stars[0] is never counted.
                byte over_type = (byte)1;
                for (int i = 1; i < stars.Length; ++ i)
                {
                    if (stars[i])
                        ++over_type;
                }
                if (BattleManager.inatance.OverBattle(m_sBattleSceneId, (OverBattleType)over_type))
                {
                    // The handler is installed only when the request was sent, and it clears
                    // itself after one reply.
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 31)] = (sender, e) =>
                    {
                        TDGAMission.OnCompleted(m_sBattleSceneId.ToString());
                        BattleDropResponse drop = e as BattleDropResponse;
                        WinGame(drop, m_sBattleSceneId, stars);
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 31)] = null;
                    };
                }
            });
        }
    }
    protected override IEnumerator PlayerDeathAnimate()
    {
        SoundManager.instance.StopBGMusic();
        SoundManager.instance.PlaySound(100079u);
        yield return m_uiManager.StartCoroutine(base.PlayerDeathAnimate());
        yield return new WaitForSeconds(3.0f);
        
        WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_FAILED)
                                            , Localization.Get("btn_ok"), delegate() {
        // Returns to the menu only when the loss report was sent; otherwise this callback does
        // nothing further.
        if (BattleManager.inatance.OverBattle(m_sBattleSceneId, OverBattleType.eOverBattleType_None))
        {
            TDGAMission.OnFailed(m_sBattleSceneId.ToString(), "Death");
            UIManager.instance.InstanceMenuScene();
        }});
    }
}
