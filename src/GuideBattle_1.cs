/*
 * Runs a scripted tutorial battle in which control passes back and forth with GuideManager.
 * StartGame builds the in-game scene, loads the main UI and resource prefabs, and constructs the
 * battle. The constructor collects the player's cards and starts Init. Each PlayerRound counts
 * down area skills and advances to the next player. Whenever the number of remaining paragraphs
 * changes, it parks GuideFunction on GuideManager.m_deleBattleNextMove, so GuideFunction runs when
 * the guide step finishes. LevelComplete plays the win effects, waits for one more guide step,
 * then reports the star result to BattleManager and shows drops when the server answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持枪后船梢回合技能时并不回复CD的引导战斗
/// </summary>
public class GuideBattle_1 : NormalGameBase
{
    /// <summary>
    /// 记录当前地图段数
    /// </summary>
    protected int m_iMapRound = -1;

    public GuideBattle_1(GameObject _go1, GameObject _go2) :
        base(_go1, _go2, 402)
    {
        List<PlayerSingleCard> m_lstTemp = new List<PlayerSingleCard>();
        // Only row 0 of PlayerBattleArray is read, and slots holding ushort.MaxValue are empty and
        // skipped, so m_arrPlayerCards holds just the filled slots in column order.
        for (int j = 0; j < CoreDataManager.instance.PlayerBattleArray.GetLength(1); j++)
        {
            if (CoreDataManager.instance.PlayerBattleArray[0, j] != ushort.MaxValue)
            {
                m_lstTemp.Add(CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[0, j]));
            }
        }
        m_arrPlayerCards = m_lstTemp.ToArray();
        // Init is started as a coroutine on m_uiManager because this object is created with new
        // and has no MonoBehaviour of its own to run it.
        m_uiManager.StartCoroutine(Init());
    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    public static void StartGame()
    {
        UIManager.instance.InstanceInGameScene();
        GameObject tUI = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("InGame/MainUI"));
        GameObject tNoneGameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InGame/GameResources")) as GameObject;
        // The new instance is not kept here; its constructor starts the battle by itself.
        new GuideBattle_1(tUI, tNoneGameObject);
    }

    //顯示戰鬥結果UI
    protected virtual void WinGame(BattleDropResponse drop, ushort battleID, bool[] stars)
    {
            // Closing the drop panel rebuilds the menu scene, which leaves the battle.
            DropUIViewManager.instance.ShowUp(drop, battleID, stars, () =>
            {
                UIManager.instance.InstanceMenuScene();
            });
    }






    protected override IEnumerator LevelComplete()
    {
        // Win handling runs only once no paragraphs are left or m_bChuanshuo is set; otherwise the
        // coroutine ends without doing anything.
        if (m_lstParagraphs.Count == 0 || m_bChuanshuo)
        {
            m_objKillBoss.SetActive(true);
            m_objKillBoss.animation.Play();
            m_objWinEffect.SetActive(true);
            SoundManager.instance.StopBGMusic();
            SoundManager.instance.PlaySound(100093);
            yield return new WaitForSeconds(3.0f);
            bool tOver = false;
            // The callback clears itself, marks the wait as over and moves the guide one more
            // step; the GuideNextMove call below starts the step that will invoke it.
            GuideManager.instance.m_deleBattleNextMove = () =>
            {
                GuideManager.instance.m_deleBattleNextMove = null;
                tOver = true;
                GuideManager.instance.GuideNextMove();
            };
            GuideManager.instance.GuideNextMove();
            // Polls once per frame until the guide step calls back.
            while (!tOver)
            {
                yield return new WaitForEndOfFrame();
            }
            WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_WIN), Localization.Get("btn_ok"), () =>
            {
                // eValue starts at 1 and gains one for each set star after index 0, so stars
                // {true, true, false} give 2, which is then cast to OverBattleType.
                bool[] tStars = GetBattleStar();
                byte eValue = 1;
                for (int i = 1; i < tStars.Length; i++)
                {
                    if (tStars[i])
                    {
                        eValue++;
                    }
                }
                // A handler for the battle OVER reply is registered only if the request is
                // accepted; after showing the drops it removes itself, so one reply is handled
                // once.
                if (BattleManager.inatance.OverBattle(m_sBattleSceneId, (OverBattleType)eValue))
                {
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)ResponseChannel.BATTLE, (byte)BattleResponse.OVER)] = (sender, e) =>
                    {
                        BattleDropResponse tDrop = e as BattleDropResponse;
                        WinGame(tDrop, m_sBattleSceneId, tStars);
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)ResponseChannel.BATTLE, (byte)BattleResponse.OVER)] = null;
                    };
                }
            });
        }
    }

    protected override IEnumerator PlayerRound()
    {
        TotalRound++;

        // Walks backwards so RemoveAt does not skip the following skill. A skill whose RoundLeft
        // is already 0 or less is left untouched, while one at 1 drops to 0 this round and is
        // removed.
        for (int i = m_lstAreaSkills.Count -1; i >= 0; i--)
        {
            if (m_lstAreaSkills[i].RoundLeft > 0)
            {
                if (--m_lstAreaSkills[i].RoundLeft == 0)
                {
                    m_lstAreaSkills.RemoveAt(i);
                }
            }
        }
        SoundManager.instance.PlaySound(100042);
        m_transPlayerRound.SetActive(true);
        m_transPlayerRound.animation.Play();
        // Holds the player-round banner for 0.95 seconds before hiding it.
        yield return new WaitForSeconds(0.95f);
        m_transPlayerRound.SetActive(false);
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].RoundChange();
        }
        // The turn passes to the next player and wraps to 0 after the last; with three players the
        // index goes 0, 1, 2, 0.
        if (++m_iNowPlayer >= m_lstPlayers.Count)
        {
            m_iNowPlayer = 0;
        }
        // Lifts the current player's head icon by 30 units.
        m_lstHeadIcons[m_iNowPlayer].localPosition += new Vector3(0, 30, 0);
        m_lstPlayers[m_iNowPlayer].IsMoveBall = true;
        // Picks the aim arrow that matches the current player's attack type.
        m_transArrow = NowPlayer.m_eAttackType == CardAttackType.eCardAttackType_Catapult ? m_transArrowCatapult : m_transArrowThrough;
        bool isNewMap = false;
        // A change in the remaining paragraph count marks a new map segment, so each segment
        // triggers the guide only once.
        if (m_iMapRound != m_lstParagraphs.Count)
        {
            m_iMapRound = m_lstParagraphs.Count;
            isNewMap = true;
        }
        if (!isNewMap)
        {
            m_bCanMove = true;
        }
        else
        {
            // Movement stays locked until the guide step finishes and calls GuideFunction.
            GuideManager.instance.m_deleBattleNextMove = GuideFunction;
            GuideManager.instance.GuideNextMove();
        }
    }

    protected void GuideFunction()
    {
        // Clears the callback first so it runs only once per guide step.
        GuideManager.instance.m_deleBattleNextMove = null;
        // With two paragraphs left, a panel shows for 3 seconds and movement unlocks after the
        // same delay. With none left, the first player's main skill is made ready and the guide
        // checks whether it has ended. Any other count leaves m_bCanMove as it was.
        if (m_lstParagraphs.Count == 2)
        {
            GameObject tGo = NGUITools.AddChild(UIManager.instance.UIRootObject, Resources.Load<GameObject>("Other/GuideShowPanel_1"));
            UnityEngine.Object.Destroy(tGo, 3f);
            new MyOneShotTimer(3, () =>
                {
                    m_bCanMove = true;
                });
        }
        else if (m_lstParagraphs.Count == 1)
        {
            m_bCanMove = true;
        }
        else if (m_lstParagraphs.Count == 0)
        {
            m_lstPlayers[0].MainSKillCDNow = 0;
            m_bCanMove = true;
            m_lstPlayers[0].RealeaseMainSkill = true;
            GuideManager.instance.CheckGuideEnd();
        }
    }
}
