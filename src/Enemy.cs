/*
 * Sets up an enemy ball from its static NPC data and runs its round-by-round life. The constructor
 * calls Init, which copies stats, sizes the sprite by grid type and sorts skills into passive and
 * active lists. InitUI must run after Init, since it reads the skill cooldowns, boss flag and ball
 * size to build the HP bar and the cooldown labels. Each RoundChange counts cooldowns down,
 * refreshes the labels and, for bosses, moves the weak points. When Life reaches zero,
 * DisposeEnemy runs as a coroutine and tears everything down. The index of m_lstSkillCds matches
 * that of m_skillCdLabels and m_aniCDText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Enemy : BallBase
{
	/// <summary>
	/// Holds one label per entry of m_lstSkillCds, at the same index, and is filled in InitUI.
	/// </summary>
	public UILabel[] m_skillCdLabels;

	/// <summary>
	/// Init sets this to true for LargeBoss and SmallBoss grids and to false for NormalEnemy. It
	/// chooses the HP bar key, whether weak points exist, and whether death or run-away plays.
	/// </summary>
	public bool					m_bIsBoss;

	protected Animation[]		m_aniCDText;

	public StaticNPCInfo		m_npcInfo;

	protected SingleGridType	m_gridType;

	protected GameObject		m_objHPUI;

	protected Sprite			m_spriteHeadIcon;

	/// <summary>
	/// Holds one cooldown per active skill. Every NPCSkill built from that skill's sub-skills holds
	/// the same MaxAndNow, so one decrement in RoundChange counts for all of them.
	/// </summary>
	public List< MaxAndNow >	m_lstSkillCds  = new List<MaxAndNow>();

	public List< SkillBase >	m_lstPassivitySkills = new List<SkillBase>();

	/// <summary>
	/// In DisposeEnemy, each item in this list is taken out of the game manager's area-skill list.
	/// </summary>
	public List< ExtraItems >	m_lstAreaSkills = new List<ExtraItems>();

	/// <summary>
	/// DisposeEnemy sets this to true. After that, BallAnimate stops forwarding to the base, so
	/// only the death or run-away clip plays.
	/// </summary>
	protected bool				m_bIsRealeasing;

	public uint					m_dwReflectionValue;

	/// <summary>
	/// Sets the number of weak points that ChangeWeakness keeps in m_lstWeakness.
	/// </summary>
	protected   uint            m_dwWeaknessNum = 1;

	public      List<GameObject> m_lstWeakness = new List< GameObject >();
	/// <summary>
	/// This shape is used both to keep weak points apart and to test shots against them in
	/// CheckAttackWeakness.
	/// </summary>
	public      Polygon2        m_polyWeakness = new Polygon2(40);

	/// <summary>
	/// Holds the recoil coroutine that is running, so the next hit can stop it before starting a
	/// new one.
	/// </summary>
	protected   IEnumerator     m_ieUnderAttMove;

	protected   Transform       m_transUnderAttParent;

	/// <summary>
	/// Init runs inside the constructor, so m_npcInfo and m_gridType must be assigned before it is
	/// called.
	/// </summary>
	public Enemy(UIItemManager _pUIManager,StaticNPCInfo npc,SingleGridType gridType):base(_pUIManager)
	{
		m_npcInfo = npc;
		m_gridType = gridType;
		
		Init();
	}

	#region 属性值和状态
	public override uint Life 
	{
		get 
		{
			return base.Life;
		}
		// Sends the percentage to the boss bar or the normal bar. A value of zero raises
		// EffectAutoBase.OnSceneCount, which DisposeEnemy lowers again at its end, and starts
		// disposal. A boss also tells the game manager that it died.
		set 
		{
			base.Life = value;
			
			//HP显示
			if(m_bIsBoss)
			{
				m_cUIManager[ "BossHpAmount" ] = LifePercent;
			}
			else
			{
				m_cUIManager[ "HPAmount" ] = LifePercent;
			}

			if( Life == 0 )
			{
				EffectAutoBase.OnSceneCount++;

				m_uIManager.StartCoroutine(DisposeEnemy());

				if(m_bIsBoss)
				{
					GameManagerBase.s_instance.OnBossDeath();
				}

			}
		}
	}

	public uint WeaknessNum
	{
		get
		{
			return m_dwWeaknessNum;
		}
		// Places only the indices from the current weak-point count upward. For example, with 2
		// weak points and a new value of 4, indices 2 and 3 are placed and the first two stay
		// where they are.
		set
		{
			m_dwWeaknessNum = value;
			ChangeWeakness(m_lstWeakness.Count);
		}
	}

	public override BallAnimateState BallAnimate 
	{
		// The base state is skipped while releasing. The death and run-away clips are played
		// directly in either case, and run-away stops every other clip.
		set 
		{
			if(m_bIsRealeasing == false)
			{
				base.BallAnimate = value;
			}
			
			if(value == BallAnimateState.NormalEnemyDeath)
			{
				m_animatBall.Play("Guai_SiWang");
			}
			else if(value == BallAnimateState.BossRunAway)
			{
				m_animatBall.Play("BOSS_taopao",PlayMode.StopAll);
			}
		}
	}
	#endregion

	public override void Init()
	{
		base.Init();

		m_transUnderAttParent = (Transform)m_uIManager["UnderAttackParent"];;

		m_dwHp = m_npcInfo.m_dwHP;
		//血值初始化
		m_life = new MaxAndNow( m_dwHp );
		//攻击力初始化
		m_dwAttack = m_npcInfo.m_dwAttack;
		//兵种
		m_eArmyType = m_npcInfo.m_eArmType;
		m_eCamp = m_npcInfo.m_eCamp;
		m_eSex = m_npcInfo.m_eSex;



		Transform ballTrans = (Transform)m_cUIManager["EnemyTexture"];

		ballTrans.GetComponent<SpriteRenderer>().sprite = CoreStaticDataManager.instance.GetResourceTextureById(m_npcInfo.m_dwBattleID);

		float scale = 1;

		// Any other grid type leaves m_dwBallSize and m_bIsBoss unchanged.
		switch (m_gridType) 
		{
			case SingleGridType.LargeBoss:
			{
				//大小初始化
				m_dwBallSize = CONST_DATA.LARGE_ENEMY_SIZE;
				m_bIsBoss = true;
			}
				break;
			case SingleGridType.NormalEnemy:
			{
				m_dwBallSize = CONST_DATA.SMALL_ENEMY_SIZE;
				m_bIsBoss = false;
			}
				break;
			case SingleGridType.SmallBoss:
			{
				m_dwBallSize = CONST_DATA.MID_ENEMY_SIZE;
				m_bIsBoss = true;
			}
				break;
		}

		//多边形范围
		m_polygon = new Polygon2((int)m_dwBallSize);

		// Divides the ball size by 512 to get the sprite scale, so a size of 256 gives a scale of
		// 0.5 on x and y.
		scale = m_dwBallSize / (float)512;
		ballTrans.localScale = new Vector3(scale,scale,1);



		Transform effectParent = (Transform)m_cUIManager[ "StartEffectParent" ];
		string effectPath;
		// Only the large size gets the first spawn effect. SmallBoss and normal enemies share the
		// second.
		if(m_dwBallSize == CONST_DATA.LARGE_ENEMY_SIZE)
		{
			effectPath = "Effect/Skills/eff_act_020";
		}
		else
		{
			effectPath = "Effect/Skills/eff_act_041";
		}
		
		GameObject effectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>(effectPath),m_trans.position,Quaternion.identity ) as GameObject;
		effectGo.transform.parent = effectParent;

		// IDs of 0 are skipped. Any other ID must be in m_dicSkills, or the Dictionary indexer
		// throws KeyNotFoundException.
		for (int i = 0; i < m_npcInfo.m_arrSkillID.Length; i++) 
		{
			if (m_npcInfo.m_arrSkillID[i] == 0)
				continue;

			StaticSkill skillInfo = CoreStaticDataManager.instance.m_dicSkills[m_npcInfo.m_arrSkillID[i]];

			// A cooldown of 999 marks a passive skill. Each of its sub-skills gets its own
			// cooldown object, which is never added to m_lstSkillCds.
			if(skillInfo.m_bySkillCD == 999)
			{
				//被动技能
				for(int j = 0; j <  skillInfo.m_cSubSkills.Length;j++)
				{
					m_lstPassivitySkills.Add( new NPCSkill(this,skillInfo.m_cSubSkills[j],new MaxAndNow(999)) );
				}
			}
			else
			{
				//主动技能
				
				MaxAndNow mnSkillCD = new MaxAndNow(skillInfo.m_bySkillCD);
				// This one MaxAndNow is shared by all sub-skills below and is shown by a single
				// cooldown label.
				m_lstSkillCds.Add(mnSkillCD);
				
				for(int j = 0; j <  skillInfo.m_cSubSkills.Length;j++)
				{
					m_activedSkills.Add( new NPCSkill(this,skillInfo.m_cSubSkills[j],mnSkillCD) );
				}
			}
		}


		// Bosses get an army-type aura parented to m_trans, so it follows the ball. Army types not
		// listed get no aura.
		if(m_bIsBoss)
		{
			switch(m_eArmyType)
			{
				case ArmType.eArmType_Arrow:
					GameObject bowEffectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_044"),m_trans.position,Quaternion.identity ) as GameObject;
					bowEffectGo.transform.parent = m_trans;
					break;
				case ArmType.eArmyType_Cavalry:
					GameObject cavalrEffectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_043"),m_trans.position,Quaternion.identity ) as GameObject;
					cavalrEffectGo.transform.parent = m_trans;
					break;
				case ArmType.eArmyType_Infantry:
					GameObject infantryEffectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_045"),m_trans.position,Quaternion.identity ) as GameObject;
					infantryEffectGo.transform.parent = m_trans;
					break;
				case ArmType.eArmyType_Schemer:
					GameObject schemerEffectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_047"),m_trans.position,Quaternion.identity ) as GameObject;
					schemerEffectGo.transform.parent = m_trans;
					break;
				case ArmType.eArmyType_Plan:
					GameObject planEffectGo = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_046"),m_trans.position,Quaternion.identity ) as GameObject;
					planEffectGo.transform.parent = m_trans;
					break;
			}
		}

		if(m_bIsBoss)
		{
			SoundManager.instance.PlaySound(100086);
		}
	}

	/// <summary>
	/// For a non-boss, builds a floating HP bar and registers its HPAmount property in
	/// m_uIManager.onSceneItems. Every enemy then gets one countdown label per active cooldown,
	/// placed in a ring around the ball.
	/// </summary>
	public void InitUI()
	{
		if(!m_bIsBoss)
		{
			m_objHPUI = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIParent,Resources.Load<GameObject>("Balls/NormalEnemyHPBG"));
			// Scales the world position by 168.75 to get the UI position and sets the bar 76 units
			// below it.
			m_objHPUI.transform.localPosition = m_trans.position * 168.75f + new Vector3(0,-76,0);
			UIItemManager pUI = m_objHPUI.GetComponent<UIItemManager>();

			m_uIManager.onSceneItems.Add( new UIItemManager.MyDictionay("HPAmount",pUI.GetPropertyFromList("HPAmount")) );

			switch(m_eArmyType)
			{
				case ArmType.eArmType_Arrow:
					pUI["ArmyTypePic"] = "icon_bow";
					break;
				case ArmType.eArmyType_Cavalry:
					pUI["ArmyTypePic"] = "icon_cavalry";
					break;
				case ArmType.eArmyType_Infantry:
					pUI["ArmyTypePic"] = "icon_infantry";
					break;
				case ArmType.eArmyType_Plan:
					pUI["ArmyTypePic"] = "icon_strategy";
					break;
				case ArmType.eArmyType_Schemer:
					pUI["ArmyTypePic"] = "icon_trick";
					break;
			}
		}

		m_skillCdLabels = new UILabel[m_lstSkillCds.Count];

		m_aniCDText = new Animation[m_lstSkillCds.Count];

		// Spreads the labels evenly, starting at 315 degrees. For example, 3 cooldowns give 120
		// degrees and labels at 315, 195 and 75. With no cooldowns the loop never runs.
		float angel = 360f/m_lstSkillCds.Count;

		GameObject labelParent = (GameObject)m_cUIManager["EnemySkillLabelParent"];

		for (int i = 0; i < m_lstSkillCds.Count;i++) 
		{
            Vector2 pos = PrisatiaSystem.CalculateForce((315 - angel * i) * (float)(Mathf.PI/180)).normalized;
			GameObject label = NGUITools.AddChild(labelParent,Resources.Load<GameObject>("Balls/CountDown"));
			// Puts each label half the ball size from the centre along its direction, scaled by
			// 1.6875.
			label.transform.localPosition = m_trans.position * 168.75f + new Vector3(pos.x,pos.y) * (m_dwBallSize/2) * 1.6875f;

			m_aniCDText[i] = label.animation;

			m_skillCdLabels[i] = label.GetComponent<UILabel>();
		}
		
		ShowSkillCD();


		//BossBG
		if(m_bIsBoss)
		{
			m_spriteHeadIcon = CoreStaticDataManager.instance.GetResourceTextureById(m_npcInfo.m_dwHeadTextureID);
			m_uIManager[ "BossHeadIcon" ] = m_spriteHeadIcon;


			switch(m_eArmyType)
			{
				case ArmType.eArmType_Arrow:
					m_uIManager[ "BossArmyIcon" ] = "img_inside_box_blue_boss";
					break;
				case ArmType.eArmyType_Cavalry:
					m_uIManager[ "BossArmyIcon" ] = "img_inside_box_red_boss";
					break;
				case ArmType.eArmyType_Infantry:
					m_uIManager[ "BossArmyIcon" ] = "img_inside_box_green_boss";
					break;
				case ArmType.eArmyType_Plan:
					m_uIManager[ "BossArmyIcon" ] = "img_inside_box_yellow_boss";
					break;
				case ArmType.eArmyType_Schemer:
					m_uIManager[ "BossArmyIcon" ] = "img_inside_box_purple_boss";
					break;
			}

			// Bosses place every weak point from index 0.
			ChangeWeakness(0);
		}
	}


	#region Weakness
	/// <summary>
	/// For each index from start up to m_dwWeaknessNum, picks a random angle, casts a ray from the
	/// ball centre and takes the point where it crosses a polygon edge. It retries while that point
	/// overlaps any weak point with a lower index. New indices create an effect object, and
	/// existing ones are moved.
	/// </summary>
	protected void ChangeWeakness(int start)
	{
		for(int i = start;i < m_dwWeaknessNum;i++)
		{
			bool isCross;
			Vector2 point = Vector2.zero;
			do
			{
				isCross = false;
				float angel = UnityEngine.Random.Range(0f,360f);
				//射线起点角度
				for(int j = 0;j < m_polygon.Points.Length;j++)
				{
					Vector2 tempPoint0 = m_Polygon.Points[j] + new Vector2(m_Trans.position.x,m_Trans.position.y);
					Vector2 tempPoint1 = m_Polygon.Points[j] + new Vector2(m_Trans.position.x,m_Trans.position.y) - m_Polygon.Edges[j];
					
					Vector2 rayOriginPoint = m_Trans.position;
					Vector2 rayEndPoint =  PrisatiaSystem.CalculateForce(angel * Mathf.Rad2Deg) * 100 + rayOriginPoint;
					
					int check = PrisatiaSystem.CalculateLineCrossPoint(tempPoint0,tempPoint1,rayOriginPoint,rayEndPoint,out point);
					
					if(check == 1)
					{
						break;
					}
				}

				// Checks only the lower indices, so each point is compared with those already
				// placed in this pass.
				for(int k = 0;k < i;k++)
				{
					Vector3 diff = new Vector3(point.x,point.y) - m_lstWeakness[k].transform.position;
					if(MyCollision.instance.Intersect(m_polyWeakness,m_polyWeakness,diff))
					{
						isCross = true;
						break;
					}
				}

			}
			while(isCross);

			if(i >= m_lstWeakness.Count)
			{
				GameObject go = UnityEngine.Object.Instantiate( Resources.Load<GameObject>("Effect/Skills/eff_act_036") , (Vector3)point , Quaternion.identity ) as GameObject;
				go.transform.parent = m_trans;
				m_lstWeakness.Add(go);
			}
			else
			{
				m_lstWeakness[i].transform.position = new Vector3(point.x ,point.y);
			}

		}
	}
	#endregion






	#region 技能
	/// <summary>
	/// Counts each cooldown down but never below 0, then refreshes the labels. Bosses also move
	/// their weak points to new random spots every round.
	/// </summary>
	public override void RoundChange()
	{
		base.RoundChange();

		for(int i = 0; i < m_lstSkillCds.Count; i++)
		{
			if(m_lstSkillCds[i].now > 0)
				m_lstSkillCds[i].now--;
		}

		ShowSkillCD();

		if(m_bIsBoss)
		{
			ChangeWeakness(0);
		}
	}

	/// <summary>
	/// Does nothing if the label already shows the current value. Otherwise it plays the label
	/// animation, waits 0.07 seconds and then writes the new number.
	/// </summary>
	protected IEnumerator ChangeCDLabel(int index)
	{
		if(m_skillCdLabels[index].text != m_lstSkillCds[index].now.ToString())
		{
			m_aniCDText[index].Play();
			yield return new WaitForSeconds(0.07f);
			m_skillCdLabels[index].text = m_lstSkillCds[index].now.ToString();
		}
	}
	
	public void ShowSkillCD()
	{
		for(int i = 0;i < m_lstSkillCds.Count; i++)
		{
			m_uIManager.StartCoroutine( ChangeCDLabel( i ) );
		}
	}

	#region 主动技能部分

	/// <summary>
	/// Returns true only if some cooldown's now is exactly 1. Values of 0 or above 1 give false.
	/// </summary>
	public bool HasSkillRease()
	{
		for (int i = 0; i < m_lstSkillCds.Count;i++) 
		{
			if(m_lstSkillCds[i].now == 1)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Each active skill decides for itself through CanReleaseSkill with EnemyShot. Every skill
	/// that passes is released, in list order.
	/// </summary>
	public void ReleaseSkill()
	{
		for(int i = 0;i < m_activedSkills.Count;i++)
		{
			
			if(m_activedSkills[i].CanReleaseSkill(SkillTriggerType.EnemyShot))
			{
				m_activedSkills[i].ReleaseSkill();
			}
		}
	}
	#endregion
	#endregion

	#region 作为射击目标的技能
	/// <summary>
	/// Only bosses have weak points. The method returns the position of the first weak point whose
	/// shape meets the given polygon at pos, and Vector3.zero means no hit.
	/// </summary>
	public override Vector3 CheckAttackWeakness(Vector3 pos,Polygon2 polygon)
	{
		if(!m_bIsBoss)
			return Vector3.zero;

		for(int i = 0;i < m_lstWeakness.Count;i++)
		{
			Vector3 diff =  m_lstWeakness[i].transform.position  - pos;
			if(MyCollision.instance.Intersect(m_polyWeakness,polygon,diff))
			{
				return m_lstWeakness[i].transform.position;
			}
		}
		return Vector3.zero;
	}

	#endregion

	#region 受伤
	/// <summary>
	/// Plays the hit animation, counts the hit and adds the computed damage to RoundSufferDamage
	/// before the life check. An enemy already at zero life returns false without calling the base.
	/// </summary>
	public override bool UnderAttack(BallBase source,uint att) 
	{
		BallAnimate = BallAnimateState.UnderAttack;
		GameManagerBase.s_instance.RoundHitNum++;

		
		uint realDamage = GetAttackValue(source,att);
		RoundSufferDamage += realDamage;
		
		if(Life == 0 )
			return false;

		return base.UnderAttack(source,att);
	}

	/// <summary>
	/// Resets the offset, stops any running recoil, shifts the parent by the given vector and
	/// starts a new timer. Because of this, rapid hits each restart the 0.2-second recoil.
	/// </summary>
	public void UnderAttackMove(Vector2 angel)
	{

		m_transUnderAttParent.localPosition = Vector3.zero;
		if(m_ieUnderAttMove != null)
		{
			m_uIManager.StopCoroutine(m_ieUnderAttMove);
		}
		
		m_transUnderAttParent.localPosition = new Vector3(angel.x,angel.y);
		m_ieUnderAttMove = UnderAttackPosChange();
		m_uIManager.StartCoroutine(m_ieUnderAttMove);
	}

	protected IEnumerator UnderAttackPosChange()
	{
		yield return new WaitForSeconds(0.2f);
		m_transUnderAttParent.localPosition = Vector3.zero;
		
	
		m_ieUnderAttMove = null;
	}
	#endregion



	#region 死亡
	/// <summary>
	/// Waits 1 second so the killing blow can show, then flags releasing and removes this enemy
	/// from the enemy list. It destroys the cooldown labels, plays the death or run-away effect,
	/// drops its area skills, waits another 0.5 seconds and finally destroys the ball and the HP
	/// bar.
	/// </summary>
	protected IEnumerator DisposeEnemy()
	{
		yield return new WaitForSeconds(1);
		yield return new WaitForEndOfFrame();

		m_bIsRealeasing = true;

		//从集合中移除
		GameManagerBase.s_instance.m_lstEnemies.Remove(this);
		
		//技能cd label移除
		for(int i = 0; i < m_skillCdLabels.Length;i++)
		{
			UnityEngine.Object.Destroy(m_skillCdLabels[i].gameObject);
		}

		if(m_bIsBoss)
		{
			// A boss in the last paragraph dies. In any earlier paragraph it plays the run-away
			// clip instead.
			if(GameManagerBase.s_instance.IsLastParagraph)
			{
				BallAnimate = BallAnimateState.NormalEnemyDeath;
				SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_035,m_trans.position,Vector3.zero);
				SoundManager.instance.PlaySound(100054);
			}
			else
			{
				BallAnimate = BallAnimateState.BossRunAway;
				SoundManager.instance.PlaySound(100053);
				SoundManager.instance.PlaySound(100096);
			}

		}
		else
		{
			BallAnimate = BallAnimateState.NormalEnemyDeath;
			SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_034,m_trans.position,Vector3.zero);
			
			SoundManager.instance.PlaySound(100052);	
		}


		for(int i = 0;i < m_lstAreaSkills.Count;i++)
		{
			// Null entries, and entries no longer in the global list, are skipped.
			if(m_lstAreaSkills[i] != null && GameManagerBase.s_instance.m_lstAreaSkills.Contains(m_lstAreaSkills[i]))
			{
				GameManagerBase.s_instance.m_lstAreaSkills.Remove(m_lstAreaSkills[i]);
			}
		}

		yield return new WaitForSeconds(0.5f);
		yield return new WaitForEndOfFrame();

		// Balances the increment made in the Life setter when life reached zero.
		EffectAutoBase.OnSceneCount--;

		UnityEngine.Object.Destroy(m_ObjGo);
		UnityEngine.Object.Destroy(m_objHPUI);
	}
	#endregion



}
