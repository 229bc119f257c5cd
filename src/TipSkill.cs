/*
 * Applies the one-off effect of a tip item used when a new round begins. UseTip looks up the
 * item's attached skill, builds a TipSkill and runs its ReleaseTip coroutine on the UI manager,
 * waiting for it to end. ReleaseTip reads only the first sub-skill and dispatches on its type to
 * one effect coroutine. Each effect coroutine changes shared state on GameManagerBase.s_instance:
 * enemies, players, buffs, items, the round count or area skills. After the effect, the player's
 * move state is reset or, for two of the effects, the player's round is ended.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TipSkill
{
    /// <summary>
    /// Skill data for this tip; ReleaseTip reads its first sub-skill.
    /// </summary>
    protected StaticSkill m_sTip;

    protected TipSkill(StaticSkill tipSkill)
    {
		m_sTip = tipSkill;
		ReleaseTip();
	}

    /// <summary>
    /// 进入下一回合时，释放回合技能
    /// </summary>
    public static IEnumerator UseTip(StaticItemInfo item)
    {
        // The item's m_attachSkillId keys the skill dictionary, and each use builds a fresh
        // TipSkill, so no state carries over between uses.
        TipSkill tip = new TipSkill(CoreStaticDataManager.instance.m_dicSkills[item.m_attachSkillId]);
        // Yielding the started coroutine makes the caller wait until the whole effect has
        // finished, including any animation or effect wait inside it.
        yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(tip.ReleaseTip());
    }
	
	protected GameObject LoadEffectObj(uint effectId, Vector3 pos, Vector3 angle)
	{
		// An id of 0 means no effect, so nothing is spawned and null is returned; otherwise the
		// resource for the id is cloned at pos, turned by the Euler angles in angle.
		if (effectId == 0)
		{
			return null;
		}
		return (GameObject.Instantiate(CoreStaticDataManager.instance.GetResourcesGameObjectById(effectId), pos, Quaternion.Euler(angle)) as GameObject);
	}
	
	protected IEnumerator ReleaseTip()
	{
        // Only the first sub-skill decides the effect; any further sub-skills are ignored here.
        StaticSubSkill subSkill = m_sTip.m_cSubSkills[0];
		
		switch (subSkill.m_eType)
		{
			case SkillType.TipFiveLighting:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(FiveLighting(subSkill));
				break;
			case SkillType.QuanjunTuji:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(QuanjunTuji(subSkill));
				// Every branch except FiveLighting and YiyiDaiLao resets the player move state after
				// the effect; those two decide it themselves because they may end the round instead.
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.ShendongJixi:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(ShendongJixi(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.PofuChengzhou:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(PofuChengzhou(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.YibingZhiji:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(YibingZhiji(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.QuanjunJiebei:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(QuanjunJiebei(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.JinChanTuoQiao:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(JinChanTuoQiao(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.WuguFengdeng:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(WuguFengdeng(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.YiyiDaiLao:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(YiyiDaiLao(subSkill));
				break;
			case SkillType.BeishuiYizhan:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(BeishuiYizhan(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.BaMenJinSuo:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(BaMenJinSuo(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.PiJinZhanJi:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(PiJinZhanJi(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			case SkillType.MianCeZhiJi:
				yield return GameManagerBase.s_instance.m_uiManager.StartCoroutine(MianCeZhiJi(subSkill));
				GameManagerBase.s_instance.ReSetPlayerMoveState();
				break;
			// Unknown types do nothing, and the move state is left as it is.
			default:
				break;
		}
        
	}

    /// <summary>
    /// 万利噬心符以五行秘术大阵
    /// </summary>
    protected IEnumerator FiveLighting(StaticSubSkill subSkill)
    {
        // The effect coroutines first yield one frame before they change any state.
        yield return null;

        for (int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            // An effect is spawned on each enemy, and its returned object is not kept.
            LoadEffectObj(subSkill.m_dwSkillEffect, GameManagerBase.s_instance.m_lstEnemies[i].m_Trans.position,Vector3.zero);

            // Random.Range with int bounds excludes the maximum, so damage runs from 20000 to
            // 9999998.
            uint att = (uint)Random.Range(20000, 9999999);
            // Damage larger than the remaining life sets life to 0 instead of subtracting: Life
            // 15000 and att 20000 gives 0, while Life 50000 and att 20000 gives 30000.
            if (GameManagerBase.s_instance.m_lstEnemies[i].Life < att)
            {
                GameManagerBase.s_instance.m_lstEnemies[i].Life = 0;
            }
            else
            {
                GameManagerBase.s_instance.m_lstEnemies[i].Life -= att;
            }
        }

        // Waits one frame at a time until EffectAutoBase.OnSceneCount drops to 0; projectile
        // movers such as Tracer.MoveObjects keep this counter raised while they run.
        while (EffectAutoBase.OnSceneCount > 0)
        {
            yield return new WaitForEndOfFrame();
        }

        // The round ends only if the enemy list is empty after the wait; otherwise the player may
        // move again.
        if (GameManagerBase.s_instance.m_lstEnemies.Count == 0)
        {
            GameManagerBase.s_instance.m_bCanMove = false;
            GameManagerBase.s_instance.PlayerRoundOver(null, null);
        }
        else
		{
			GameManagerBase.s_instance.ReSetPlayerMoveState();
		}
    }

    /// <summary>
    /// 全军突击符的效果
    /// </summary>
    protected IEnumerator QuanjunTuji(StaticSubSkill subSkill)
    {
        yield return null;

        // A new Guid for each use gives the buff its own id; the value 5000 is a percent-type
        // attack change, applied to the current player only.
        Buff buff = new Buff(System.Guid.NewGuid(), 1, null, 5000, SkillValueType.Percent);
        buff.m_eType = BUFFTYEP.ATTACK;
        GameManagerBase.s_instance.NowPlayer.m_lstBuff.Add(buff);
    }

    /// <summary>
    /// 魄夫澄舟符
    /// </summary>
    protected IEnumerator PofuChengzhou(StaticSubSkill subSkill)
    {
        // Every player with a running main-skill cooldown has it cleared; players already at 0 are
        // left untouched.
        for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++ )
        {
            if(GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow > 0)
            {
                GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow = 0;
            }
        }
        // The current player's life is set to exactly 1, whatever it was before.
        GameManagerBase.s_instance.NowPlayer.Life = 1;

        float tStartTime = Time.time;
        float tf = 0;
        // Animates the UI value PlayerHpBackAmount from its current value to the new life percent.
        // tf grows at twice the elapsed seconds, so after 0.3 s tf is 0.6. Mathf.Lerp clamps tf at
        // 1, and the loop stops once tf reaches 1.1, about 0.55 s in, leaving the value at the
        // target.
        float tStart = (float)GameManagerBase.s_instance.m_uiManager["PlayerHpBackAmount"];
        do
        {
            GameManagerBase.s_instance.m_uiManager["PlayerHpBackAmount"] = Mathf.Lerp(tStart, GameManagerBase.s_instance.NowPlayer.LifePercent, tf);

            // tf is updated after the write, so the first frame writes the start value.
            tf = (Time.time - tStartTime) * 2f;
            yield return new WaitForEndOfFrame();
        }
        while (tf < 1.1f);
    }

    /// <summary>
    /// 一饼之祭符
    /// </summary>
    protected IEnumerator YibingZhiji(StaticSubSkill subSkill)
    {
        yield return null;

        for (int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            for (int j = 0; j < GameManagerBase.s_instance.m_lstEnemies[i].m_lstSkillCds.Count; j++)
            {
                // Adds 5 to every cooldown counter of every enemy; ShowSkillCD then refreshes that
                // enemy's shown cooldowns.
                GameManagerBase.s_instance.m_lstEnemies[i].m_lstSkillCds[j].now += 5;
            }
            GameManagerBase.s_instance.m_lstEnemies[i].ShowSkillCD();
        }
    }

    /// <summary>
    /// 雀军戒备符
    /// </summary>
    protected IEnumerator QuanjunJiebei(StaticSubSkill subSkill)
    {
        yield return null;

        // One Guid is shared by all the buffs made in this call, unlike QuanjunTuji, which makes a
        // new one per buff.
        System.Guid guid = System.Guid.NewGuid();

        for (int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            // -5000 mirrors QuanjunTuji's 5000: a percent-type attack change, here placed on each
            // enemy.
            Buff buff = new Buff(guid, 1, null, -5000, SkillValueType.Percent);
            buff.m_eType = BUFFTYEP.ATTACK;
            GameManagerBase.s_instance.m_lstEnemies[i].m_lstBuff.Add(buff);
        }
    }

    /// <summary>
    /// 无谷凤灯
    /// </summary>
    protected IEnumerator WuguFengdeng(StaticSubSkill subSkill)
    {
        yield return null;

        // tCount counts every item this call adds, HP items included.
        int tCount = 0;

        // HP items are first topped up to 2 active; with 0 active, for example, it adds 2 and
        // tCount becomes 2.
        while (GameManagerBase.s_instance.m_dwActivedHpItemCount < 2)        
        {
            GameManagerBase.s_instance.m_lstItems.Add(new HPItem());
            GameManagerBase.s_instance.m_dwActivedHpItemCount++;

            tCount++;
        }

        // Other items are then added while fewer than 2 are active and fewer than 3 items have
        // been added in total; with tCount at 2 from above, this runs at most once.
        while (GameManagerBase.s_instance.m_dwActivedOtherItemCount < 2 && tCount < 3)
        {
            // Three quarter-ranges pick an Attack, Speed or CD item; a value of 0.75 or more adds
            // nothing, yet the active count and tCount still go up.
            float tValue = Random.value;
            if (tValue < 0.25f)
            {
                GameManagerBase.s_instance.m_lstItems.Add(new AttackItem());
            }
            else if (tValue < 0.5f)
            {
                GameManagerBase.s_instance.m_lstItems.Add(new SpeedItem());
            }
            else if (tValue < 0.75f)
            {
                GameManagerBase.s_instance.m_lstItems.Add(new CDItem());
            }
            GameManagerBase.s_instance.m_dwActivedOtherItemCount++;

            tCount++;
        }
    }

    /// <summary>
    /// 一衣带老符
    /// </summary>
    protected IEnumerator YiyiDaiLao(StaticSubSkill subSkill)
    {
        yield return null;

        // Cuts the current player's main-skill cooldown by 10, floored at 0: 15 becomes 5, and 7
        // becomes 0.
        if (GameManagerBase.s_instance.NowPlayer.MainSKillCDNow > 0)
        {
            if (GameManagerBase.s_instance.NowPlayer.MainSKillCDNow > 10)
            {
                GameManagerBase.s_instance.NowPlayer.MainSKillCDNow -= 10;
            }
            else
            {
                GameManagerBase.s_instance.NowPlayer.MainSKillCDNow = 0;
            }
        }

        // Movement is blocked and the player's round ends right away, whatever the cooldown was.
        GameManagerBase.s_instance.m_bCanMove = false;
        GameManagerBase.s_instance.PlayerRoundOver(null, null);
    }

    /// <summary>
    /// 背水溢战
    /// </summary>
    protected IEnumerator BeishuiYizhan(StaticSubSkill subSkill)
    {
        yield return null;

        // Takes 10 off TotalRound, floored at 0: 25 becomes 15, and 8 becomes 0.
        if (GameManagerBase.s_instance.TotalRound >= 10)
        {
            GameManagerBase.s_instance.TotalRound -= 10;
        }
        else
        {
            GameManagerBase.s_instance.TotalRound = 0;
        }
    }

    /// <summary>
    /// 神动羲曦符
    /// </summary>
    protected IEnumerator ShendongJixi(StaticSubSkill subSkill)
    {
        yield return null;

        // The first boss in enemy-list order becomes the current player's locked target; if there
        // is no boss, a random enemy is picked with Random.Range over the whole list.
        Enemy target = null;
        for(int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            if(GameManagerBase.s_instance.m_lstEnemies[i].m_bIsBoss)
            {
                target = GameManagerBase.s_instance.m_lstEnemies[i];
                break;
            }
        }
        if(target == null)
        {
            target = GameManagerBase.s_instance.m_lstEnemies[Random.Range(0, GameManagerBase.s_instance.m_lstEnemies.Count)];
        }
        GameManagerBase.s_instance.NowPlayer.m_cLockedTarget = target;
    }

    /// <summary>
    /// 金蝉脱壳符
    /// </summary>
    protected IEnumerator JinChanTuoQiao(StaticSubSkill subSkill)
    {
        yield return null;

        for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
        {
            // Sets m_dwLockedLife to 1 on every player, the current one included.
            GameManagerBase.s_instance.m_lstPlayers[i].m_dwLockedLife = 1;
        }
    }

    /// <summary>
    /// 八门金锁符
    /// </summary>
    protected IEnumerator BaMenJinSuo(StaticSubSkill subSkill)
    {
        yield return null;

        for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
        {
            // The current player is skipped, so only the other players become unattackable.
            if (GameManagerBase.s_instance.m_lstPlayers[i] == GameManagerBase.s_instance.NowPlayer)
            {
                continue;
            }
            GameManagerBase.s_instance.m_lstPlayers[i].CanBeAttacked = false;
        }
    }

    /// <summary>
    /// 披荆斩棘符
    /// </summary>
    protected IEnumerator PiJinZhanJi(StaticSubSkill subSkill)
    {
        yield return null;

        // Walks the list backwards so that RemoveAt does not shift entries still to be visited.
        for (int i = GameManagerBase.s_instance.m_lstAreaSkills.Count - 1; i >= 0; i--)
        {
            switch (GameManagerBase.s_instance.m_lstAreaSkills[i].m_eType)
            {
                case ExtraItemType.JuMaZhuang:
                case ExtraItemType.PoisonArea:
                case ExtraItemType.FireArea:
                case ExtraItemType.EarthArea:
                    // Each disposal runs as its own coroutine and is not waited for, and the entry
                    // leaves the list at once; area skills of other types stay.
                    GameManagerBase.s_instance.m_uiManager.StartCoroutine(GameManagerBase.s_instance.m_lstAreaSkills[i].DisposeEffect());
                    GameManagerBase.s_instance.m_lstAreaSkills.RemoveAt(i);
                    break;
            }
        }
    }

    /// <summary>
    /// 免策之计符
    /// </summary>
    protected IEnumerator MianCeZhiJi(StaticSubSkill subSkill)
    {
        yield return null;

        GameManagerBase.s_instance.NowPlayer.m_bMianCeZhiCe = true;
    }
}
