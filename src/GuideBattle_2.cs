/*
 * Runs the second scripted tutorial battle, built and started the same way as the first from the
 * player's row-0 cards. PlayerRound advances turns and counts down area skills. When a new map
 * segment begins while paragraphs are still left, it hands control to GuideManager; GuideFunction
 * then unlocks movement and asks the guide whether it has ended. LevelComplete plays the win
 * effects and shows a tip. On confirmation it reports the star result and waits for the server's
 * drop reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 处理引导阶段的2次跟随移动的战斗
/// </summary>
public class GuideBattle_2 : NormalGameBase
{
    /// <summary>
    /// 记录当前地图段数
    /// </summary>
    protected int m_iMapRound = -1;


    public GuideBattle_2(GameObject _go1, GameObject _go2) :
        base(_go1, _go2, 403)
    {
        List<PlayerSingleCard> m_lstTemp = new List<PlayerSingleCard>();
        // Collects the filled slots of row 0; ushort.MaxValue marks an empty slot.
        for (int j = 0; j < CoreDataManager.instance.PlayerBattleArray.GetLength(1); j++)
        {
            if (CoreDataManager.instance.PlayerBattleArray[0, j] != ushort.MaxValue)
            {
                m_lstTemp.Add(CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[0, j]));
            }
        }
        m_arrPlayerCards = m_lstTemp.ToArray();
        // Init runs as a coroutine on m_uiManager because this object is created with new.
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
        new GuideBattle_2(tUI, tNoneGameObject);
    }

    //顯示戰鬥結果UI
    protected virtual void WinGame(BattleDropResponse drop, ushort battleID, bool[] stars)
    {
            // Closing the drop panel returns to the menu scene.
            DropUIViewManager.instance.ShowUp(drop, battleID, stars, () =>
            {
                UIManager.instance.InstanceMenuScene();
            });
    }






    protected override IEnumerator LevelComplete()
    {
        // Nothing happens until no paragraphs remain or m_bChuanshuo is set.
        if (m_lstParagraphs.Count == 0 || m_bChuanshuo)
        {
            m_objKillBoss.SetActive(true);
            m_objKillBoss.animation.Play();
            m_objWinEffect.SetActive(true);
            SoundManager.instance.StopBGMusic();
            SoundManager.instance.PlaySound(100093);
            // No guide step is awaited here; the tip follows the 3 second win effect directly.
            yield return new WaitForSeconds(3.0f);
            WarnManager.instance.ShowUp(CoreStaticDataManager.instance.GetRandomGameTip(GameTipType.GAME_TIP_WIN), Localization.Get("btn_ok"), () =>
            {
                bool[] tStars = GetBattleStar();
                byte eValue = 1;
                // Counts set stars from index 1 on top of a base of 1, so stars {true, false,
                // true} give eValue 2.
                for (int i = 1; i < tStars.Length; i++)
                {
                    if (tStars[i])
                    {
                        eValue++;
                    }
                }
                if (BattleManager.inatance.OverBattle(m_sBattleSceneId, (OverBattleType)eValue))
                {
                    // The OVER handler clears itself after showing the drops, so it fires once per
                    // completed battle.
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

        // Iterates backwards so removals do not shift entries not yet visited; skills at 0 or
        // below are not counted down.
        for (int i = m_lstAreaSkills.Count - 1; i >= 0; i--)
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
        yield return new WaitForSeconds(0.95f);
        m_transPlayerRound.SetActive(false);
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
            m_lstPlayers[i].RoundChange();
        }
        // Wraps the turn back to player 0 after the last player.
        if (++m_iNowPlayer >= m_lstPlayers.Count)
        {
            m_iNowPlayer = 0;
        }
        m_lstHeadIcons[m_iNowPlayer].localPosition += new Vector3(0, 30, 0);
        m_lstPlayers[m_iNowPlayer].IsMoveBall = true;
        m_transArrow = NowPlayer.m_eAttackType == CardAttackType.eCardAttackType_Catapult ? m_transArrowCatapult : m_transArrowThrough;
        bool isNewMap = false;
        // Reaching zero paragraphs never counts as a new segment, so the final segment does not
        // hand control to the guide and movement unlocks at once.
        if (m_iMapRound != m_lstParagraphs.Count && m_lstParagraphs.Count != 0)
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
            // Movement waits until the guide step calls GuideFunction.
            GuideManager.instance.m_deleBattleNextMove = GuideFunction;
            GuideManager.instance.GuideNextMove();
        }
    }

    protected void GuideFunction()
    {
        // Clears the callback so it runs only once, then lets the player move and asks the guide
        // whether it has ended.
        GuideManager.instance.m_deleBattleNextMove = null;
        m_bCanMove = true;
        GuideManager.instance.CheckGuideEnd();
    }
}
