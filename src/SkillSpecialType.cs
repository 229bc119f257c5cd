/*
 * Applies table-driven special skill effects, reading their parameters from a StaticSubSkill's
 * string args and its m_dwValue. A captain skill scales one stat group of a PlayerSingleCard.
 * Passive skills set flags on a Player. Other methods change life, movement, skill cooldowns or
 * the list of boss weaknesses, or repeat damage on enemies already hit. The IEnumerator methods
 * are Unity coroutines and do nothing unless started as coroutines. Each one raises
 * EffectAutoBase.OnSceneCount, shows a lead-in effect at the enemy for 0.5 s, then builds a scene
 * object and usually registers it in GameManagerBase.s_instance.m_lstAreaSkills. It lowers the
 * counter one frame later. Percent values use a base of 10000, so 10000 means 100%.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 技能特殊类型：直接查表应用在当前Skill的arg1格式上，程序员根据arg1进行转换，arg2暂时先不要使用【非常特殊技能】
/// </summary>
public static class SkillSpecialType
{
    #region 队长技能-属性百分比提升(亡灵强化的类型)
    /// <summary>
    /// 队长技能-属性类型，属性百分比提升，支持[阵营]和[兵种]将其中两者任意一个设置为ALL
    /// </summary>
    /// <param name="info"></param>
    /// <param name="card"></param>
    public static void AttributeTypeCaptainSkill(StaticSubSkill info, PlayerSingleCard card)
    {
        // 此函数根据arg1来确定阵营，根据arg2确定兵种，根据arg3确定属性类型
        Camp limitedCamp = (Camp)System.Enum.Parse(typeof(Camp), info.arg1);
        // arg1, arg2 and arg3 must each hold an exact enum member name or a numeric string.
        // Enum.Parse throws ArgumentException on anything else, so a mistyped table entry stops
        // the method before any filter runs or any stat changes.
        ArmType limitedArmType = (ArmType)System.Enum.Parse(typeof(ArmType), info.arg2);
        CaptainSkillAttributeType cType = (CaptainSkillAttributeType)System.Enum.Parse(typeof(CaptainSkillAttributeType), info.arg3);
        
        // 阵营不是all，判断是否不满足
        if (limitedCamp != Camp.eCAMP_ALL)
        {
            // The camp filter only applies when a specific camp is set. eCAMP_ALL skips it, so
            // every camp qualifies. A mismatch returns with the card untouched.
            if (card.m_eCamp != limitedCamp)
            {
                return;
            }
        }
        // 兵种不是all，判断是否不满足
        if (limitedArmType != ArmType.All)
        {
            // The arm type filter works the same way and runs after the camp check. A card has to
            // pass both filters before any stat is scaled.
            if (card.m_eArmType != limitedArmType)
            {
                return;
            }
        }
        
        // 属性加成

     
        if (info.m_eValueType == SkillValueType.Percent)
        {	
            // Only Percent skills change anything here. A captain skill with any other value type
            // parses and filters, then leaves every stat as it was.
            switch (cType)
            {
			// 增加攻击力
            case CaptainSkillAttributeType.Attack:
                // Base, extra and equipment attack are each scaled by 1 + m_dwValue/10000. For
                // example, m_dwValue 1500 gives a factor of 1.15, and 999 attack becomes 1148.85,
                // which the cast truncates to 1148. Because each part is rounded down on its own,
                // the sum can come out a point or two below the scaled total.
                card.m_cardAttack = (uint)(card.m_cardAttack * (1.0f +info.m_dwValue * 0.0001f));
				card.m_cardExtraAttack = (uint)(card.m_cardExtraAttack * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipAttack = (uint)(card.m_EquipAttack * (1.0f + info.m_dwValue * 0.0001f));
                break;
			// 增加攻速
			case CaptainSkillAttributeType.Speed:
				// Speed uses the same factor on all three parts. Running the method twice on one
				// card compounds: 1000 becomes 1150 and then 1322.
				card.m_cardSpeed = (uint)(card.m_cardSpeed * (1.0f + info.m_dwValue * 0.0001f));
				card.m_cardExtraSpeed = (uint)(card.m_cardExtraSpeed * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipSpeed = (uint)(card.m_EquipSpeed * (1.0f + info.m_dwValue * 0.0001f));
                break;
			// 增加生命
			case CaptainSkillAttributeType.HP:
				card.m_cardHp = (uint)(card.m_cardHp * (1.0f + info.m_dwValue * 0.0001f));
				card.m_cardExtraHp = (uint)(card.m_cardExtraHp * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipHp = (uint)(card.m_EquipHp * (1.0f + info.m_dwValue * 0.0001f));
                break;
			// 增加暴击率
            case CaptainSkillAttributeType.Critical:
                // The critical ratio fields are ushort, so each scaled product is truncated into a
                // ushort by the cast.
                card.m_cardCriticalRatio = (ushort)(card.m_cardCriticalRatio * (1.0f + info.m_dwValue * 0.0001f));
				card.m_cardExtraCriticalRatio = (ushort)(card.m_cardExtraCriticalRatio * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipCriticalRatio = (ushort)(card.m_EquipCriticalRatio * (1.0f + info.m_dwValue * 0.0001f));
                break;
			case CaptainSkillAttributeType.CriticalValue:
				// Critical value scales only the card part and the equipment part. No extra-value
				// field is touched for this type.
				card.m_cardCriticalValue = (ushort)(card.m_cardCriticalValue * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipCriticalValue = (ushort)(card.m_EquipCriticalValue * (1.0f + info.m_dwValue * 0.0001f));
                break;
			// Block ratio follows the three-part pattern used for attack, speed and HP, with
			// ushort casts.
			case CaptainSkillAttributeType.Block:
              	card.m_cardBlockRatio = (ushort)(card.m_cardBlockRatio * (1.0f +info.m_dwValue * 0.0001f));
				card.m_cardExtraBlockRatio = (ushort)(card.m_cardExtraBlockRatio * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipBlockRatio = (ushort)(card.m_EquipBlockRatio * (1.0f + info.m_dwValue * 0.0001f));
                break;
			// Like critical value, block value scales only the card and equipment parts.
			case CaptainSkillAttributeType.BlockValue:
              	card.m_cardBlockValue = (ushort)(card.m_cardBlockValue * (1.0f + info.m_dwValue * 0.0001f));
				card.m_EquipBlockValue = (ushort)(card.m_EquipBlockValue * (1.0f + info.m_dwValue * 0.0001f));
                break;
                    default:
                        // This is reached only for a parsed enum member that has no case above. It
                        // logs the message and changes no stat.
                        MyDebugger.Log("策划队长技属性类型填错～");
                        break;
            }   
        }
    }
    #endregion

    #region 被动技能-忽视水障碍
    /// <summary>
    /// 被动技能-忽视水障碍
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIngoreFireWall(Player player)
    {
        // Each passive skill in this group sets one bool on the player to true. No method here
        // sets any of these flags back to false, so calling one twice has the same effect as
        // calling it once.
        player.m_bIgnoreFireWall = true;
    }
    #endregion

    #region 被动技能-忽视薇潴+减速伤害
    /// <summary>
    /// 被动技能-忽视薇潴+减速伤害
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIngoreWeiShe(Player player)
    {
        player.m_bIgnoreWeiShe = true;
    }
    #endregion
    #region 被动技能-忽视咀嚼障碍
    /// <summary>
    /// 被动技能-忽视咀嚼障碍
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIngoreJuMaZhuang(Player player)
    {
        player.m_bIgnoreJuMaZhuang = true;
    }
    #endregion

    #region 被动技能-忽视反弹障碍
    /// <summary>
    /// 被动技能-忽视反弹
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIngoreReflection(Player player)
    {
        player.m_bIgnoreReflection = true;
    }
    #endregion
    #region 被动技能-九头蛇
    /// <summary>
    /// 被动技能-九头蛇
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillHydra(Player player)
    {
        // This is the same one-flag pattern as the ignore passives, with m_bHydra as the flag.
        player.m_bHydra = true;
    }
    #endregion
    #region 被动技能-忽视火障碍
    /// <summary>
    /// 被动技能-忽视火障碍
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIgnoreFireArea(Player player)
    {
        player.m_bIgnoreFireArea = true;
    }
    #endregion
    #region 被动技能-忽视毒障碍
    /// <summary>
    /// 被动技能-忽视毒障碍
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIgnorePoisonArea(Player player)
    {
        player.m_bIgnorePoisonArea = true;
    }
    #endregion
    #region 被动技能-忽视禁术障碍
    /// <summary>
    /// 被动技能-忽视禁术障碍
    /// </summary>
    /// <param name="player"></param>
    public static void PassivitySkillIgnoreEarthArea(Player player)
    {
        player.m_bIgnoreEarthArea = true;
    }
    #endregion

    #region 立即改变生命值(吸血类型的技能)
    /// <summary>
    /// 立即增长或者减少生命值
    /// </summary>
    /// <param name="info"></param>
    /// <param name="ball"></param>
    public static void HPChangeImmediately(StaticSubSkill info, BallBase ball)
    {
        // The effect is spawned at the ball before the value type is checked, so it appears even
        // when the value type is neither Absolutely nor Percent and the life stays the same.
        SkillShotObjects.LoadEffectObj(info.m_dwSkillEffect, ball.m_Trans.position, Vector3.zero);
        // Life is read into a signed int so that a negative change can drop below zero and be
        // clamped, instead of wrapping around as an unsigned value would.
        int change = (int)ball.Life;
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            change += info.m_dwValue;
        }
        else if (info.m_eValueType == SkillValueType.Percent)
        {
            // The percent is taken of LifeMax, not of current life. For example, LifeMax 5000 with
            // m_dwValue -1500 gives a change of -750.
            change += (int)(ball.LifeMax * (info.m_dwValue * 0.0001f));
        }
        // The result is clamped to the range 0 to LifeMax. With life 300 and a change of -750, the
        // total is -450, so life is set to 0. With life 4800 and a change of +750, the total is
        // 5550, so life is capped at 5000.
        if (change < 0)
        {
            ball.Life = 0;
        }
        else if (change > ball.LifeMax)
        {
            ball.Life = ball.LifeMax;
        }
        else
        {
            ball.Life = (uint)change;
        }
    }
    #endregion

    #region 压迫（修改敌方角色移动速度）
    /// <summary>
    /// 修改敌方角色移动速度
    /// </summary>
    /// <param name="info"></param>
    /// <param name="player"></param>
    public static void ChangeMovingSpeed(StaticSubSkill info, Player player)
    {
        if (info.m_eValueType == SkillValueType.Percent)
        {
            // The fraction replaces any earlier value rather than multiplying it, so m_dwValue
            // 5000 always stores 0.5. Skills that are not Percent leave the field as it was.
            player.m_fResetMovement = info.m_dwValue * 0.0001f;
        }
    }
    #endregion

    #region 麻痹（修改敌方角色移动速度剩余时间）
    /// <summary>
    /// 修改敌方角色移动速度剩余时间
    /// </summary>
    /// <param name="info"></param>
    /// <param name="player"></param>
    public static void ChangeMovingTime(StaticSubSkill info, Player player)
    {
        // Only Absolutely skills act here. The values 200 and 0 are tested before the subtraction
        // branch, so they set the time left to that exact figure instead of subtracting it. For
        // example, 200 with 50 already left gives 200, not 0.
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            if(info.m_dwValue == 200)	// 重置移动速度
            {
                player.m_iPlayerMoveTimeLeft = 200;
            }
			else if (info.m_dwValue ==0)	//无效之前命中技能，遭受技能都无效
			{
				player.m_iPlayerMoveTimeLeft = 0;
			}
            else
            {
                // Any other value is taken off the time left; if the time left is already at
                // or below it, it drops to zero rather than going negative.
                if (player.m_iPlayerMoveTimeLeft>info.m_dwValue)
               		 player.m_iPlayerMoveTimeLeft -= info.m_dwValue;
				else
					player.m_iPlayerMoveTimeLeft=0;
            }
        }
    }
    #endregion

    #region 区域技能-火墙
    /// <summary>
    /// 区域技能-火墙
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator FireWallSkill(StaticSubSkill info, Enemy enemy)
    {
        // The counter stays raised for the whole coroutine, including the 0.5 s lead-in and the
        // final frame wait. It is lowered as the last step.
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        // Bosses get the large lead-in effect and all other enemies get the small one. Every area
        // coroutine below makes this same choice.
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        //生成具体的火障
        uint round = System.Convert.ToUInt32(info.arg1);
        // Attack stays 0 unless the value type is Absolutely. The round count comes from arg1
        // through Convert.ToUInt32, which throws on text that is negative or not a number.
        uint att = 0;
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            att = (uint)info.m_dwValue;
        }
        // The int overload of Random.Range excludes its maximum, so the result is one of 0, 1, 2
        // or 3 cast to WallDefine. Any value other than UP, BUTTOM or LEFT falls to the default
        // case and gets the right-hand position.
        WallDefine wall = (WallDefine)Random.Range(0, 4);
        Vector3 m_v3EffectPos;
        switch(wall)
        {
            case WallDefine.UP:
                // These four positions sit on the edges of the same rectangle used for random area
                // placement below: x from -2.8 to 2.8 and y from -2.6 to 4.4.
                m_v3EffectPos = new Vector3(0, 4.4f);
                break;
            case WallDefine.BUTTOM:
                m_v3EffectPos = new Vector3(0, -2.6f);
                break;
            case WallDefine.LEFT:
                m_v3EffectPos = new Vector3(-2.8f, 0);
                break;
            default:
                m_v3EffectPos = new Vector3(2.8f, 0);
                break;
        }
        // Left and right walls use the _L prefab, while top and bottom walls use the _U prefab.
        string fireObjName = (wall == WallDefine.RIGHT || wall == WallDefine.LEFT) ? "Effect/Skills/eff_sk_130_L" : "Effect/Skills/eff_sk_130_U";

        GameObject objEffect = Object.Instantiate(
            Resources.Load<GameObject>(fireObjName),
            m_v3EffectPos,
            Quaternion.identity) as GameObject;
        // The wall gets its prefab instance, round count, attack and side. It goes only into the
        // global area list and is not parented to the enemy, so it stays where it was placed.
        ExtraItems_FireWall fileWall=new ExtraItems_FireWall(objEffect,round,att,wall);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(fileWall);
        
        // Waiting for the end of the frame keeps the counter raised until the objects created this
        // frame have been set up.
        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion

    #region 生成区域护盾
    /// <summary>
    /// Places up to three shield objects on the enemy's outline. They are spread evenly around it
    /// from a random starting angle, and each one is added to both the global and the enemy's own
    /// area skill lists.
    /// </summary>
    public static IEnumerator ShieldObjects(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

		//生成护盾
		uint hp = System.Convert.ToUInt32(info.arg1);
		// Three shields over 360 degrees puts them 120 degrees apart.
		uint m_dwShildNum=3;
		
		// A random start from 0 to 360 degrees rotates the whole set, so shield i sits at start +
		// 120·i degrees.
		float startAngel = UnityEngine.Random.Range(0.0f,360.0f);
		float eachAngel = 360.0f / m_dwShildNum;
		for( int i = 0; i < m_dwShildNum ; i++)
		{
			Vector2 bStart = enemy.m_Trans.position;
			// Each direction becomes a segment that starts at the enemy's position and runs 100
			// times the vector CalculateForce returns for that angle in radians.
			Vector2 bEnd = PrisatiaSystem.CalculateForce((startAngel + eachAngel*i) * Mathf.Deg2Rad) * 100 + bStart;
			// 计算第一个和最后一个点是否相交
			for( int j = 0; j < enemy.m_Polygon.Points.Length ; j ++)
			{
				// Edge j is moved into world space by adding the enemy's position to point j. It
				// runs from there to that point minus Edges[j]. Only x and y are used.
				Vector2 aStart = enemy.m_Polygon.Points[j] + new Vector2(enemy.m_Trans.position.x,enemy.m_Trans.position.y);
				Vector2 aEnd = enemy.m_Polygon.Points[j] + new Vector2(enemy.m_Trans.position.x,enemy.m_Trans.position.y) - enemy.m_Polygon.Edges[j];
				Vector2 crossPoint;
                // The first edge whose crossing test returns 1 takes the shield, and the break
                // stops the search for that direction. This gives at most one shield per
                // direction. If no edge crosses, that direction gets none, so fewer than three
                // shields can appear.
                int reslut = PrisatiaSystem.CalculateLineCrossPoint(aStart, aEnd, bStart, bEnd, out crossPoint);
                // 有相交点
				if(reslut == 1)
				{
            		GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>("Balls/AreaSkillShield"),
                        crossPoint,
                        Quaternion.identity) as GameObject;
                    // Parenting to the enemy makes the shield follow it. Both list additions below
                    // keep the shield reachable from the game manager and from the enemy.
                    objEffect.transform.parent = enemy.m_Trans;
					ExtraItems_Shield shield = new ExtraItems_Shield(new Polygon2(30),crossPoint,objEffect,hp);
                    GameManagerBase.s_instance.m_lstAreaSkills.Add(shield);
                    enemy.m_lstAreaSkills.Add(shield);
					break;
				}
			}
		}
		
        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion

    #region 生成区域 咀嚼障碍
    public static IEnumerator JuMaZhuangObjects(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

		//生成咀嚼障碍
		uint hp = System.Convert.ToUInt32(info.arg1);
		// Attack is stored as a fraction and only for Percent skills, so m_dwValue 2500 gives
		// 0.25. Other value types leave it at 0.
		float att = 0;
		if (info.m_eValueType == SkillValueType.Percent)
			att= info.m_dwValue * 0.0001f;

		// A rectangle 0.9 wide and 0.4 tall, centred on the origin, serves both for the collision
		// search and for the object that is created.
		Polygon2 poly = new Polygon2(

			new Vector2[]{
				new Vector2(-0.45f,0.2f),
				new Vector2(0.45f,0.2f),
				new Vector2(0.45f,-0.2f),
				new Vector2(-0.45f,-0.2f)
			});

		// Points are drawn at random in the same rectangle used by the other area skills until one
		// clears every wall, enemy and player polygon.
		Vector3 centerPos;

		// 查找 没有碰撞的随机点
		while(true)
		{
			centerPos = new Vector3(UnityEngine.Random.Range(-2.8f,2.8f),
									UnityEngine.Random.Range(-2.6f,4.4f));

			bool collide = false;
			// 检测墙壁
			for(int i = 0; i < GameManagerBase.s_instance.m_arrWalls.Length; i ++)
			{
				// The offset from each wall's stored position to the candidate centre is what
				// Intersect receives, together with the rectangle and that wall's polygon.
				Vector3 toffset = centerPos - GameManagerBase.s_instance.m_arrWallPoss[i];
				// 有碰撞直接跳出查找
                if (MyCollision.instance.Intersect(poly, GameManagerBase.s_instance.m_arrWalls[i], toffset))
				{
					collide = true;
					break;
				}
			}
			// A hit against a wall discards the point at once, skipping the enemy and player
			// checks, and the loop draws a new one.
			if(collide) continue;

			// 检测障碍物
			for(int i = 0 ; i < GameManagerBase.s_instance.m_lstEnemies.Count ; i ++ )
			{
				Vector3 toffset = centerPos - GameManagerBase.s_instance.m_lstEnemies[i].m_Trans.position;
				if (MyCollision.instance.Intersect(poly, GameManagerBase.s_instance.m_lstEnemies[i].m_Polygon, toffset))
				{
					collide = true;
					break;
				}
			}
			if(collide) continue;

			// 检测角色
            for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
			{
				Vector3 toffset = centerPos - GameManagerBase.s_instance.m_lstPlayers[i].m_Trans.position;
                if (MyCollision.instance.Intersect(poly, GameManagerBase.s_instance.m_lstPlayers[i].m_Polygon, toffset))
				{
					collide = true;
					break;
				}
			}
			// This is the only way out of the loop: every wall, enemy and player check has to pass
			// for the same candidate point.
			if(!collide) break;
		}

		GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>("Balls/AreaSkillJuMaZhuang"),
                        centerPos,
                        Quaternion.identity) as GameObject;
		// HP comes from arg1 and the attack fraction from m_dwValue. The object goes only into the
		// global area list.
		ExtraItems_JuMaZhuang jumazhuang = new ExtraItems_JuMaZhuang(poly,centerPos,objEffect,hp,att);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(jumazhuang);

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion

    #region 微潴（区域削速技能）
    /// <summary>
    /// 微潴，由自身构造一个区域
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator WeiSheSkill(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

		Polygon2 poly=null;
        string weisheObjName = string.Empty;
        // The prefab and polygon size depend on whether the enemy matches the middle or the large
        // size constant.
        if (enemy.m_dwBallSize == CONST_DATA.MID_ENEMY_SIZE)
        {
            weisheObjName = "Effect/Skills/eff_sk_138";
			poly = new Polygon2(206);
        }
        else if(enemy.m_dwBallSize == CONST_DATA.LARGE_ENEMY_SIZE)
        {
            weisheObjName = "Effect/Skills/eff_sk_139";
			poly = new Polygon2(417);
        }

        GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>(weisheObjName),
                        enemy.m_Trans.position,
                        Quaternion.identity) as GameObject;
        // The area is parented to the enemy so it moves with it. The position passed to the
        // constructor is a copy taken at creation.
        objEffect.transform.parent = enemy.m_Trans;

		ExtraItems_SlowdownArea weishe = new ExtraItems_SlowdownArea(poly,enemy.m_Trans.position,objEffect);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(weishe);
        // Like shields, the slowdown area is registered both globally and on the enemy.
        enemy.m_lstAreaSkills.Add(weishe);

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion

    #region 大区域禁术
    /// <summary>
    /// 区域-大范围攻击
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator EarthArea(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        // 解析技能参数
        AreaSkillType type = (AreaSkillType)System.Enum.Parse(typeof(AreaSkillType), info.arg1);
        // For this skill arg2 holds the round count, while arg1 picks the small or large variant.
        uint round = System.Convert.ToUInt32(info.arg2);

        // 区域模型
        Polygon2 poly=null;
        string fireObjName = string.Empty;
        // The small and large variants differ in both prefab and polygon size.
        if(type == AreaSkillType.Small)
        {
            fireObjName = "Effect/Skills/eff_sk_132";
            poly = new Polygon2(130);
        }
        else if(type == AreaSkillType.Large)
        {
            fireObjName = "Effect/Skills/eff_sk_133";
            poly = new Polygon2(200);
        }
        
        // 随机取区域的坐标
        Vector3 centerPos = new Vector3(UnityEngine.Random.Range(-2.8f,2.8f),
                                UnityEngine.Random.Range(-2.6f,4.4f));
        GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>(fireObjName) ,
                        centerPos,
                        Quaternion.identity) as GameObject;
        ExtraItems_EarthArea earthArea = new ExtraItems_EarthArea(poly,centerPos,objEffect,round);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(earthArea);

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion
    #region 大区域火圈

    /// <summary>
    /// 区域-大范围攻击
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator FireArea(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        // 解析技能参数
        AreaSkillType type = (AreaSkillType)System.Enum.Parse(typeof(AreaSkillType), info.arg1);
        uint round = System.Convert.ToUInt32(info.arg2);
        uint att = 0;
        // Fire damage is taken only from Absolutely skills and is otherwise 0.
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            att = (uint)info.m_dwValue;
        }


        // 区域模型
        Polygon2 poly=null;
        string fireObjName = string.Empty;
        if(type == AreaSkillType.Small)
        {
            fireObjName = "Effect/Skills/eff_sk_128";
            poly = new Polygon2(130);
        }
        else if(type == AreaSkillType.Large)
        {
            fireObjName = "Effect/Skills/eff_sk_129";
            poly = new Polygon2(200);
        }
        
        // 随机取火区域的坐标
        Vector3 centerPos = new Vector3(UnityEngine.Random.Range(-2.8f,2.8f),
                                UnityEngine.Random.Range(-2.6f,4.4f));
        // The fire area is not parented to the enemy and is added only to the global list, so it
        // stays where it was placed.
        GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>(fireObjName) ,
                        centerPos,
                        Quaternion.identity) as GameObject;
        ExtraItems_FireArea fireArea = new ExtraItems_FireArea(poly,centerPos,objEffect,round,att);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(fireArea);

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion

    #region 大区域毒障
    /// <summary>
    /// 区域-大范围攻击
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator PoisonArea(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        // 解析技能参数
        AreaSkillType type = (AreaSkillType)System.Enum.Parse(typeof(AreaSkillType), info.arg1);
        uint round = System.Convert.ToUInt32(info.arg2);
        // arg3 adds a buff round count for poison, next to the area round count in arg2.
        uint buffRound = System.Convert.ToUInt32(info.arg3);

        // The damage is kept signed because it is negated below.
        int att = 0;
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            att = info.m_dwValue;
        }
        
        // 区域模型
        Polygon2 poly=null;
        string poisonObjName = string.Empty;
        if(type == AreaSkillType.Small)
        {
            poisonObjName = "Effect/Skills/eff_sk_135";
            poly = new Polygon2(130);
        }
        else if(type == AreaSkillType.Large)
        {
            poisonObjName = "Effect/Skills/eff_sk_136";
            poly = new Polygon2(200);
        }
        
        // 随机取毒区域的坐标
        Vector3 centerPos = new Vector3(UnityEngine.Random.Range(-2.8f,2.8f),
                                UnityEngine.Random.Range(-2.6f,4.4f));

        GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>(poisonObjName),
                        centerPos,
                        Quaternion.identity) as GameObject;
        // The damage goes in as -att, so m_dwValue 300 reaches the poison area as -300. With any
        // value type other than Absolutely, it is 0.
        ExtraItems_PoisonArea posionArea = new ExtraItems_PoisonArea(poly,centerPos,objEffect,round,-att,buffRound);
        GameManagerBase.s_instance.m_lstAreaSkills.Add(posionArea);

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion
 
    #region 禁咒(反弹伤害)
    /// <summary>
    /// 禁咒(反弹伤害)
    /// </summary>
    /// <param name="info"></param>
    /// <param name="enemy"></param>
    public static IEnumerator JinjiSkill(StaticSubSkill info, Enemy enemy)
    {
        EffectAutoBase.OnSceneCount++;

        //生成区域附加物
        //引导技能
        SkillEffectPoolManager.SceneEffect flashObj;
        if (enemy.m_bIsBoss)
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_L;
        }
        else
        {
            flashObj = SkillEffectPoolManager.SceneEffect.JinengYinDao_Zhandou_S;
        }
        SkillEffectPoolManager.instance.ShowEffectObject(flashObj, enemy.m_Trans.position, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        //反弹技能
        uint refAtt = 0;
        // The reflection amount is 0 unless the value type is Absolutely.
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            refAtt = (uint)info.m_dwValue;
        }

		// The value is written straight onto the enemy, replacing any earlier value. No area
		// object is created or registered for this skill.
		enemy.m_dwReflectionValue = refAtt;
        string effName ="Effect/Skills/eff_sk_156";
		// Large enemies get their own effect prefab. Every other size keeps the default.
		if(enemy.m_dwBallSize == CONST_DATA.LARGE_ENEMY_SIZE)
		{
			 effName = "Effect/Skills/eff_sk_150";
		}
		
		 GameObject objEffect = Object.Instantiate(
                        Resources.Load<GameObject>(effName) ,
                        enemy.m_Trans.position,
                        Quaternion.identity) as GameObject;
        // The effect is parented to the enemy so it moves with it. It is not tracked in any list
        // here.
        objEffect.transform.parent = enemy.m_Trans;

        yield return new WaitForEndOfFrame();
        EffectAutoBase.OnSceneCount--;
    }
    #endregion
 
    #region 增加boss弱点数量
    /// <summary>
    /// 将地图里面,所有的Boss弱点增加X个 如：镰鼬队长技
    /// </summary>
    /// <param name="info"></param>
    public static void IncreaseBossWeaknessNum(StaticSubSkill info)
    {
        // The increase comes from arg1. A value that is not an unsigned integer makes
        // Convert.ToUInt32 throw before any enemy changes.
        uint increase = System.Convert.ToUInt32(info.arg1);
        for (int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            // 只对BOSS有效
            if (GameManagerBase.s_instance.m_lstEnemies[i].m_bIsBoss)
            {
                // Only enemies flagged as bosses gain weaknesses. For example, a boss with 2 and
                // an arg1 of 3 ends with 5.
                GameManagerBase.s_instance.m_lstEnemies[i].WeaknessNum=GameManagerBase.s_instance.m_lstEnemies[i].WeaknessNum+ increase;
            }
        }

    }
    #endregion
 
    #region 技能 — 改变玩家攻击方式
    /// <summary>
    /// ARPG系统专属
    /// 改变玩家的攻击方式 - 使球随着触摸点移动
    /// </summary>
    /// <param name="player"></param>
    public static void ChangeAttackType(Player player)
    {
        // This sets one flag on the player and does nothing else.
        player.m_bChangeAttack = true;
    }
    #endregion

    #region 技能 — 改变技能cd读条时间
    /// <summary>
    /// 改变技能cd读条， 技能特殊类型arg1填上enemy, self, all， 技能特殊类型arg2填上一个参数值（减少的读条是毫秒单位，直接填的话，会按毫秒计算，如5000表示5秒，反之-5000）
    /// </summary>
    /// <param name="info">技能</param>
    /// <param name="player">使用者</param>
    public static void ChangeSkillCD(StaticSubSkill info, Player player)
    {
        // 解析技能参数
        SkillTargetType cType = (SkillTargetType)System.Enum.Parse(typeof(SkillTargetType), info.arg1);
        // arg2 is read as a signed millisecond count. The ALL branch subtracts it, and the TARGET
        // branch adds it to enemy cooldowns.
        int cd = System.Convert.ToInt32(info.arg2);
        // 改全队的cd减少10秒 (arg1为all, arg2为10000)
        if(cType == SkillTargetType.ALL)
        {
            // The ALL branch lowers the main skill cooldown of every other player and never goes
            // below 0. With a cooldown of 8000 and a cut of 10000 the result is 0. With 15000 the
            // result is 5000.
            uint subCD= (uint)cd;
            for(int i=0;i<GameManagerBase.s_instance.m_lstPlayers.Count;i++)
            {
                // 此时不会包括自己
                if(GameManagerBase.s_instance.m_lstPlayers[i] == player) continue;
                
                // 如果cd已经读完，则不影响
                if(GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow < subCD)
                {
                    GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow = 0;
                }
                else
                {
                    GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow=GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow- subCD;
                }
                // The effect is shown for each other player, even one whose cooldown was already
                // 0.
                SkillShotObjects.LoadEffectObj(info.m_dwSkillEffect, GameManagerBase.s_instance.m_lstPlayers[i].m_Trans.position, Vector3.zero);
            }
        }
        // 改上次技能cd增加  (arg1为target, arg2为负数的10000)
        else if(cType == SkillTargetType.TARGET)
        {
            // The TARGET branch walks the caster's last skill targets and skips missing entries
            // and entries without a live UI manager. Only Enemy targets are changed. Any target
            // type other than ALL or TARGET changes nothing.
            for(int i=0;i<player.m_lstLastSkillTargets.Count;i++)
            {
                if(player.m_lstLastSkillTargets[i] == null) continue;
                if (player.m_lstLastSkillTargets[i].m_uIManager == null) continue;
                if (player.m_lstLastSkillTargets[i].m_uIManager.gameObject == null) continue;
                if (player.m_lstLastSkillTargets[i] is Enemy)
                {
                    Enemy enemyTarget = (player.m_lstLastSkillTargets[i] as Enemy);
                    for (int j = 0; j < enemyTarget.m_lstSkillCds.Count; j++)
                    {
                        // Every cooldown entry of the enemy gets the same amount, and ShowSkillCD
                        // then refreshes what the enemy displays.
                        enemyTarget.m_lstSkillCds[j].now=enemyTarget.m_lstSkillCds[j].now+ (uint)cd;
                    }
                    enemyTarget.ShowSkillCD();

                    // Show一个效果特效
                    SkillShotObjects.LoadEffectObj(info.m_dwSkillEffect, enemyTarget.m_Trans.position, Vector3.zero);
                }
            }
        }
    }
    #endregion

    #region 技能 — 附加攻击本次已经攻击的的敌人
    /// <summary>
    /// 附加攻击本次已经攻击的的敌人，arg有值则算百分比，没有则直接算数值（用于技能对队长技相关的进行改变,必须是主动技能）
    /// </summary>
    /// <param name="info"></param>
    /// <param name="player"></param>
    public static void LockedAttackEnemy(StaticSubSkill info, Player player)
    {
        // 攻击力个技能的关联核心
        uint att = 0;
        // Damage is the raw value for Absolutely skills or a share of the player's attack for
        // Percent skills. For example, Attack 2000 with m_dwValue 5000 gives 1000. Any other value
        // type gives 0.
        if (info.m_eValueType == SkillValueType.Absolutely)
        {
            att = (uint)info.m_dwValue;
        }
        else if(info.m_eValueType == SkillValueType.Percent)
        {
            att = (uint)((float)player.Attack * (info.m_dwValue * 0.0001f));
        }

        // 对上次攻击过的目标重复进行攻击
        for (int i = 0; i < player.m_lstAttackedEnemy.Count; i++)
        {
            // Entries that are missing or have no live UI manager are skipped, so only enemies
            // still present are hit again.
            if (player.m_lstAttackedEnemy[i] == null) continue;
            if (player.m_lstAttackedEnemy[i].m_uIManager == null) continue;
            if (player.m_lstAttackedEnemy[i].m_uIManager.gameObject == null) continue;

            // 攻击效果
            Object.Instantiate(
                CoreStaticDataManager.instance.GetResourcesGameObjectById(info.m_dwSkillEffect),
                player.m_lstAttackedEnemy[i].m_Trans.position,
                Quaternion.identity);

            // 攻击生效
            player.m_lstAttackedEnemy[i].UnderAttack(player, att);

            //===========伤害显示===============
            uint value = player.m_lstAttackedEnemy[i].GetAttackValue(player, att);
            // The number shown comes from a separate GetAttackValue call after UnderAttack has
            // been applied, and it is drawn as a white label on that enemy.
            GameManagerBase.s_instance.SetNormalHudLabel(player.m_lstAttackedEnemy[i], value, HudTextColor.White);
            //===========伤害显示===============
        }
    }
    #endregion

    #region 技能 — 修改目标是否能被攻击成功的开关标志，也就是是否触发被攻击效果，equip技能里面的《反弹》、《貘貐队长技》、《封灵队长光环》使用
    /// <summary>
    /// 修改目标是否能被攻击成功的开关标志，也就是是否触发被攻击效果，equip技能里面的《反弹》、《貘貐队长技》、《封灵队长光环》使用
    /// </summary>
    /// <param name="info"></param>
    /// <param name="player"></param>
    public static void ChangeCanBeAttacked(StaticSubSkill info, Player player)
    {
        // ALL clears CanBeAttacked on every player, the caster included. SELF clears it only on
        // the caster. Any other target type changes nothing. This method only ever sets the flag
        // to false.
        SkillTargetType type = (SkillTargetType)System.Enum.Parse(typeof(SkillTargetType), info.arg1);
        if(type == SkillTargetType.ALL)
        {
            for(int i=0;i<GameManagerBase.s_instance.m_lstPlayers.Count;i++)
            {
                GameManagerBase.s_instance.m_lstPlayers[i].CanBeAttacked = false;
            }
        }
        else if(type == SkillTargetType.SELF)
        {
            player.CanBeAttacked = false;
        }
    }
    #endregion

    #region 改变玩家的续航值属性，瞬间达到满血
    /// <summary>
    /// Only sets a flag on the player. Nothing here changes life directly.
    /// </summary>
    public static void ChickenBlood(Player player)
    {
        player.m_bChickenBlood = true;
    }
    #endregion
}
