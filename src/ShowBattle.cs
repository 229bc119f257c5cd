/*
 * Runs a demonstration battle with a fixed three-card team in which the guide drives every turn.
 * Each PlayerRound ends by handing control to GuideManager. When that guide step finishes, the
 * current player shoots automatically at the first enemy. EnemyRound pauses for a guide step only
 * when some enemy has a skill to release; it then plays the enemy attacks and updates the health
 * bar. A win shows nothing, and after the player's death animation the battle closes and advances
 * the guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 用来展示游戏玩法的战斗
/// </summary>
public class ShowBattle : NormalGameBase
{
    /// <summary>
    /// 展示战斗所用的战斗ID
    /// </summary>
    const ushort c_dwShowBattleID = 401;

    public ShowBattle(GameObject _menu, GameObject _noneNGUI)
        : base(_menu, _noneNGUI, c_dwShowBattleID)
    {
       List<PlayerSingleCard> m_lstTemp = new List<PlayerSingleCard>();
       // Cards come from the static card table, not the player's collection, so the team is the
       // same for every player.
       m_lstTemp.Add(new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[2003u], 0, 0));
       m_lstTemp.Add(new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[2002u], 0, 0));
       m_lstTemp.Add(new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[2001u], 0, 0));
       m_arrPlayerCards = m_lstTemp.ToArray();
       // Started on m_uiManager because this object is created with new.
       m_uiManager.StartCoroutine(Init());
    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    public static void StartGame()
    {
        UIManager.instance.InstanceInGameScene();
        GameObject tUI = NGUITools.AddChild(UIManager.instance.UIRootObject, Resources.Load<GameObject>("InGame/MainUI"));
        GameObject tNoneGameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InGame/GameResources")) as GameObject;
        new ShowBattle(tUI, tNoneGameObject);
    }

    /// <summary>
    /// A win here shows nothing; the coroutine just yields once.
    /// </summary>
    protected override IEnumerator LevelComplete()
    {
        yield return null;
    }

    protected override IEnumerator PlayerDeathAnimate()
    {
        // Waits for the base death animation to finish before the 3 second pause, the scene
        // removal and the guide step.
        yield return m_uiManager.StartCoroutine(base.PlayerDeathAnimate());
        yield return new WaitForSeconds(3.0f);
        RemoveGameScene();
        GuideManager.instance.GuideNextMove();
    }

    protected override IEnumerator PlayerRound()
    {
        TotalRound++;
  
        // Counts down area skills from the end so RemoveAt does not skip entries, and removes
        // those that expire.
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
        // There is no manual aiming: the shot fires only when the guide step finishes and calls
        // this callback, which clears itself first.
        GuideManager.instance.m_deleBattleNextMove = () =>
        {
            GuideManager.instance.m_deleBattleNextMove = null;
            AutoShotPlayerBall();
        };
        GuideManager.instance.GuideNextMove();
        
    }

    protected override void AutoShotPlayerBall()
    {
        // The main skill is released only when its cooldown has reached 0.
        if (NowPlayer.MainSKillCDNow == 0)
        {
            NowPlayer.RealeaseMainSkill = true;
        }
        // Aims at the first enemy, so m_lstEnemies must not be empty.
        NowPlayer.ShotBall(PrisatiaSystem.CalculateAngle(NowPlayer.m_Trans.position, m_lstEnemies[0].m_Trans.localPosition));
    }

    protected override IEnumerator EnemyRound()
    {
        bool tHasSkill = false;
        // Looks for a pending enemy skill before RoundChange is called on each enemy.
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
        // Without an enemy skill, the enemy phase is skipped and the next player round runs
        // directly.
        if (tHasSkill)
        {
            bool tOver = false;
            GuideManager.instance.m_deleBattleNextMove = () =>
            {
                GuideManager.instance.m_deleBattleNextMove = null;
                tOver = true;
            };
            GuideManager.instance.GuideNextMove();
            // Waits frame by frame until the guide step calls back.
            while (!tOver)
            {
                yield return new WaitForEndOfFrame();
            }
            SoundManager.instance.PlaySound(100043);
            m_transEnemyRound.SetActive(true);
            m_transEnemyRound.animation.Play();
            yield return new WaitForSeconds(0.95f);
            m_transEnemyRound.SetActive(false);
            for (int i = 0; i < m_lstEnemies.Count; i++)
            {
                m_lstEnemies[i].RealeaseSkill(SkillTriggerType.EnemyShot);
            }
            // Waits until no effect objects remain on the scene, so the health bar updates after
            // every hit has played.
            while (EffectAutoBase.OnSceneCount != 0)
            {
                yield return new WaitForEndOfFrame();
            }
            float tStartTime = Time.time;
            float tf = 0;
            float tStart = (float)m_uiManager["PlayerHpBackAmount"];
            // tf grows at twice real time, so the bar slides for about 0.55 seconds until tf
            // passes 1.1; Mathf.Lerp clamps any tf above 1 to the final value.
            do
            {
                m_uiManager["PlayerHpBackAmount"] = Mathf.Lerp(tStart, NowPlayer.LifePercent, tf);
                tf = (Time.time - tStartTime) * 2;
                yield return new WaitForEndOfFrame();
            } while (tf < 1.1f);
            // Per-round damage is cleared once the bar has caught up.
            for (int i = 0; i < m_lstPlayers.Count; i++)
            {
                m_lstPlayers[i].RoundSufferDamage = 0;
            }
            // The death animation is started on its own and not awaited here.
            if (m_bPlayerDeath)
            {
                m_uiManager.StartCoroutine(PlayerDeathAnimate());
            }
        }
        else
        {
            yield return m_uiManager.StartCoroutine(PlayerRound());
        }
    }

    /// <summary>
    /// Empty override: the menu button does nothing during this battle.
    /// </summary>
    protected override void MenuBtnEvent()
    {
    }
    /// <summary>
    /// 船乘背包
    /// </summary>
    protected override void ShowKitPanel()
    {
    }
}
