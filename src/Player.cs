/*
 * Drives one player-controlled ball in a 2D collision game. Init builds its stats, head icon,
 * effects and skills from a PlayerSingleCard, and the coroutines move it once it is shot. ShotBall
 * starts BallStartMoving, which splits each frame's elapsed time into steps for TryMove. TryMove
 * sweeps the ball against enemies, barriers and walls, bounces it and fires hit reactions, while
 * AfterMove checks what the ball now overlaps: enemies, other players, items and area skills.
 * Players touched by the moving ball are launched through FriendlyShot and FriendlyMove, which
 * reuse TryMove on a shorter clock, and the head-icon handlers toggle the main skill or show card
 * details on a long press.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Movement time in this class is counted in ten-thousandths of a second: Time.time deltas are
/// multiplied by 10000, and step times are multiplied by 0.0001 before they reach TryMove, so 35000
/// stands for 3.5 seconds.
/// </summary>
public class Player : BallBase
{
	//flat parameters
	public BallBase m_cLastFriendly;
	/// <summary>
	/// Set on every enemy hit in AttackEnemy; m_cLastFriendly above is set the same way for each
	/// newly touched player in CheckThrowingPlayers.
	/// </summary>
	public BallBase m_cLastEnemy;
	/// <summary>
	/// Consumed once by BallStartMoving after a frame's movement: a value above zero resets the
	/// speed to that multiple of the launch speed in the current direction, and the field then goes
	/// back to 0.
	/// </summary>
	public float	m_fResetMovement;

	/// <summary>
	/// When set and its transform still exists, AttackEnemy sends the damage to this enemy instead
	/// of the one actually struck.
	/// </summary>
	public Enemy	m_cLockedTarget; 

	public GameObject	m_objFriendlyIcon;

	/// <summary>
	/// Swaps Through and Catapult attack types for one shot only; BallStartMoving swaps them before
	/// moving, swaps them back after, and clears this flag.
	/// </summary>
	public bool m_bChangeAttack;

	/// <summary>
	/// When true, players touched by the moving ball become moving balls themselves and are shot in
	/// a random direction instead of being pushed.
	/// </summary>
	public bool	m_bChickenBlood;		//temprory play

	/// <summary>
	/// Invoked at the very end of BallStartMoving, and only if this player is still
	/// GameManagerBase's NowPlayer.
	/// </summary>
	protected EventHandler onBallMoveOver;

	/// <summary>
	/// Trail and release effects are parented to the ball; the trail is destroyed when the move
	/// ends and the release effect when the main skill is turned off or used.
	/// </summary>
	protected GameObject m_goTrail;
	protected GameObject m_goRealeaseEffect;
	protected GameObject m_objNormalEffect;
	protected GameObject m_objSelectedEffect;

	/// <summary>
	/// Main-skill cooldown in rounds; RoundChange counts it down, and it is refilled to max after
	/// the skill is cast.
	/// </summary>
	protected MaxAndNow m_mainSkillCD;

	protected bool	m_bRealeaseMainSkill;

	/// <summary>
	/// True for the ball the player shot. A ball without this flag only bounces and does not
	/// attack, hit walls or break barriers in TryMove.
	/// </summary>
	protected bool	m_bIsNowBall;

	/// <summary>
	/// Velocity in world units per second; TryMove advances the position by this times the step
	/// time in seconds.
	/// </summary>
	protected Vector2	m_v2Movement = Vector2.zero;
	
	//Calculate parameters in player round
	protected String	m_szMainSkillName = string.Empty;
	
	public bool 	m_bFriendlyShot = true;
	
	/// <summary>
	/// One-shot flags: each lets its First* skill trigger fire on the first matching impact, then
	/// it stays false until something sets it back.
	/// </summary>
	public bool		m_bFirstWall = true;
	public bool		m_bFristEnemy = true;
	public bool		m_bFristPlayer = true;
	
	/// <summary>
	/// Cleared when a move ends, together with the contact and attacked lists.
	/// </summary>
	public List<BallBase>	m_lstLastSkillTargets = new List<BallBase>();
	//End
	
	//root object list
	protected List<ExtraItems>	m_lstThrowingAreaSkill = new List<ExtraItems>();
	
	/// <summary>
	/// Enemies and players the ball currently overlaps; checks compare against it so a contact
	/// counts on entry, and for Through balls again on exit.
	/// </summary>
	protected List<BallBase>		m_lstThrowingBalls = new List<BallBase>();
	
	/// <summary>
	/// Each enemy hit during the current move, without duplicates; cleared when the move ends.
	/// </summary>
	public List<BallBase>		m_lstAttackedEnemy = new List<BallBase>();

	/// <summary>
	/// The four lists from here are parallel scratch lists that TryMove clears and refills on every
	/// pass: collision time, surface normal, index in its source list, and collision kind.
	/// </summary>
	private List<float>			tLstTime = new List<float>();

	private List<Vector2>		tLstV2 = new List<Vector2>();

	private List<int>			tLstIndex = new List<int>();

	private List<CollideDefine>	tLstIsEnemy = new List<CollideDefine>();
	//end
	
	//Player param
	public PlayerSingleCard	m_playerCard;
	//End
	
	protected Sprite		m_spriteHalfPic;

	protected Animation	m_aniMainSkillCD;

	protected Transform	m_transHeadIconCDBG;

	protected TweenScale m_tweenHeadIconCDBG;

	public SpriteRenderer	m_sRenMainTexture;
	
	//skill sound id
	private	uint			m_dwMaleMainSkillSound;
	
	private uint			m_dwFemaleMainSkillSound;
	//End
	protected float	m_fCachedForce;
	
	//player move time controller
	protected IEnumerator	m_ieFriendlyMove;
 
	/// <summary>
	/// Remaining move time, in ten-thousandths of a second. Setting it to 0 or below ends the
	/// movement loops.
	/// </summary>
	public int	m_iPlayerMoveTimeLeft = 35000;
	
	/// <summary>
	/// Created once in the constructor; BallStartMoving starts it when the main skill is cast and
	/// stops it when the move ends.
	/// </summary>
	protected IEnumerator	m_ieTimeInterval;
	//End
	protected IEnumerator	m_ieLongPress;

	/// <summary>
	/// These two are swapped against each other to show the main skill as ready or as armed for the
	/// next shot.
	/// </summary>
	private GameObject	m_objMainSkillReadyEffect;
	private GameObject	m_objMainSkillGoEffect;

	//special feature
	public bool		m_bIgnoreAll;
	/// <summary>
	/// This flag and m_bIgnoreAll are cleared at the end of every shot; the other ignore flags are
	/// not reset anywhere in this class.
	/// </summary>
	public bool		m_bMianCeZhiCe;
	public bool		m_bIgnoreJuMaZhuang;
	public bool		m_bIgnoreFireWall;
	public bool		m_bIgnoreReflection;
	public bool		m_bIgnoreWeiShe;
	public bool		m_bHydra;
	public bool		m_bIgnoreFireArea;
	public bool		m_bIgnorePoisonArea;
	public bool		m_bIgnoreEarthArea;
	//End

	public Player(UIItemManager _pUIManager, EventHandler onOver, PlayerSingleCard _pCard) : base(_pUIManager)
	{
		// The callback and the card must be stored before Init runs, because Init reads
		// m_playerCard throughout.
		onBallMoveOver = onOver;
		
		m_playerCard = _pCard;

		Init();

		// The timer enumerator is built only after Init; it is not started here.
		m_ieTimeInterval = TimeInterval();
	}

	/// <summary>
	/// Once the player-death flag is set, any new animation state is ignored. Selected only starts
	/// "XuanZe" if it is not already playing, so setting it again does not restart the clip.
	/// PlayerBallDeath first stops a running under-attack coroutine, so that coroutine cannot later
	/// replace the "XuanYun" clip.
	/// </summary>
	public override BallAnimateState BallAnimate 
	{
		set
		{
			if(GameManagerBase.s_instance.m_bPlayerDeath)
			{
				return;
			}

			base.BallAnimate = value;

			if(value == BallAnimateState.Selected)
			{
				if(!m_animatBall.IsPlaying("XuanZe"))
				{
					m_animatBall.Play("XuanZe", PlayMode.StopAll);
				}
			}
			else if(value == BallAnimateState.PlayerBallDeath)
			{
				if(m_bShowingUnderAttack)
				{
					m_cUIManager.StopCoroutine(m_ieChangeAnimationState);
					
					m_ieChangeAnimationState = null;
				}
				
				m_animatBall.Play("XuanYun", PlayMode.StopAll);
			}
		}
	}

	/// <summary>
	/// Arms or disarms the main skill for the next shot. True spawns the release effect on the
	/// ball, sets the label to "GO", shows the go effect and freezes the cooldown tween at scale
	/// one. False stops the loop sound, destroys the effect, sets the label back to "OK" and
	/// restarts the tween.
	/// </summary>
	public bool RealeaseMainSkill 
	{
		get{ return m_bRealeaseMainSkill; }
		set
		{
			SoundManager.instance.PlayLoopSound(100081);

			m_bRealeaseMainSkill = value;
			if(value)
			{
				//play sound
				SoundManager.instance.PlayLoopSound(100081);
				//effect
				m_goRealeaseEffect = GameObject.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_act_010"), m_trans.position, Quaternion.identity) as GameObject; 
				m_goRealeaseEffect.transform.parent = m_trans;

				m_cUIManager["CountDownLabel"] = "GO";
				m_objMainSkillReadyEffect.SetActive(false);
				m_objMainSkillGoEffect.SetActive(true);

				//cancel countdown tween
				m_tweenHeadIconCDBG.enabled = false;
				// The tween is disabled mid-animation, so the scale is reset by hand to avoid
				// leaving the icon partly scaled.
				m_transHeadIconCDBG.localScale = Vector3.one;
			}
			else
			{
				//play sound
				SoundManager.instance.StopLoopSound(100081);

				//effect
				GameObject.Destroy(m_goRealeaseEffect);

				m_cUIManager["CountDownLabel"] = "OK";
				m_objMainSkillReadyEffect.SetActive(true);
				m_objMainSkillGoEffect.SetActive(false);

				m_tweenHeadIconCDBG.enabled = true;
			}
		}
	}

	/// <summary>
	/// Besides storing the flag, it swaps which of the normal and selected effects is visible, so
	/// exactly one of the two is active.
	/// </summary>
	public bool	IsMoveBall
	{
		get{ return m_bIsNowBall; }
		set{ m_bIsNowBall = value;
			if(value)
			{
				m_objNormalEffect.SetActive(false);
				m_objSelectedEffect.SetActive(true);
			}
			else
			{
				m_objNormalEffect.SetActive(true);
				m_objSelectedEffect.SetActive(false);
			}}
	}

	/// <summary>
	/// Loaded from the card's main texture on first use and cached afterwards.
	/// </summary>
	public Sprite HalfPicSprite 
	{
		get
		{
			if(m_spriteHalfPic == null)
			{
				m_spriteHalfPic = CoreStaticDataManager.instance.GetResourceTextureById(m_playerCard.m_mainTexture);
			}
			return m_spriteHalfPic; 
		}
	}

	public Vector2 Movement 
	{
		get{ return m_v2Movement; }
	}

	public uint MainSkillCDMax
	{
		get{ return m_mainSkillCD.max; }
	}

	/// <summary>
	/// Each write starts ChangeCDLabel, so the head-icon label and the ready effect follow the new
	/// value after a short delay.
	/// </summary>
	public uint	MainSKillCDNow
	{
		get{ return m_mainSkillCD.now; }
		set
		{
			m_mainSkillCD.now = value;

			m_uIManager.StartCoroutine(ChangeCDLabel());
		}
	}

	/// <summary>
	/// Each write refreshes the HP bar and the "current / max" label; reaching 0 reports the death
	/// to GameManagerBase, and does so again on every later write of 0. Because Life is unsigned,
	/// damage code in this class checks Life &lt; damage before subtracting and sets 0 instead, so
	/// the value never wraps around.
	/// </summary>
	public override uint Life
	{
		get{ return base.Life; }
		set
		{
			base.Life = value;

			m_cUIManager["PlayerHpAmount"] = LifePercent;
			m_cUIManager["PlayerHpNumLabel"] = string.Format("{0} / {1}", Life, LifeMax);
			if(Life == 0)
			{
				MyDebugger.Log("Player death!!!!!!!!!!");
				GameManagerBase.s_instance.OnPlayerDeath();
			}
		}
	}

	/// <summary>
	/// Scales linearly with Speed: 200 gives 200/200 × 3.5 × 10000 = 35000 (3.5 s), and 300 gives
	/// 52500.
	/// </summary>
	public int PlayerMoveFullTime 
	{
		//how to calculate move time
		get{ return (int)(Speed / 200f * 3.5f * 10000.0f); }
	}
	
	/// <summary>
	/// Uses float division, so 30 of 120 gives 0.25 rather than the 0 that integer division would
	/// give.
	/// </summary>
	public override float LifePercent
	{
		get{ return  (float)Life/(float)LifeMax;}
	}

	/// <summary>
	/// Keeps the sprite's colour and changes only its alpha: fully opaque when attackable, 0.3 when
	/// not.
	/// </summary>
	public override bool CanBeAttacked
	{
		get{ return base.CanBeAttacked; }
		set
		{
			base.CanBeAttacked = value;

			if(value)
			{
				m_sRenMainTexture.color = new Color(m_sRenMainTexture.color.r, m_sRenMainTexture.color.g, m_sRenMainTexture.color.b, 1f);
			}
			else
			{
				m_sRenMainTexture.color = new Color(m_sRenMainTexture.color.r, m_sRenMainTexture.color.g, m_sRenMainTexture.color.b, 0.3f);
			}
		}
	}

	/// <summary>
	/// Turns a launch angle into a velocity. Speed is clamped to 200–500 and multiplied by 0.01 ×
	/// 16 × 0.2857 = 0.045712 per speed unit, so Speed 300 gives CalculateForce(angle) × 13.7136,
	/// Speed 100 is treated as 200 (× 9.1424), and Speed 600 as 500 (× 22.856).
	/// </summary>
	protected Vector2 GetBallShotSpeed(float angel)
	{
		if(Speed < 200f)
		{
			return PrisatiaSystem.CalculateForce(angel) * 0.01f * 200f * 16f * 0.2857f;
		}
		else if(Speed > 500f)
		{
			return PrisatiaSystem.CalculateForce(angel) * 0.01f * 500f * 16f * 0.2857f;
		}
		else
		{
			return PrisatiaSystem.CalculateForce(angel) * 0.01f * Speed * 16f * 0.2857f;
		}
	}

	/// <summary>
	/// Reflects velocity xVel off a surface with normal N, using v − 2(v·N)N, which assumes N has
	/// unit length. Example: v = (3, −4), N = (0, 1) gives dot −4, so the result is (3, −4) + 8 ×
	/// (0, 1) = (3, 4).
	/// </summary>
	protected Vector2 CalculateForce(Vector2 xVel, Vector2 N)
	{
		return xVel - 2 * Vector2.Dot(xVel,N) * N;
	}

	/// <summary>
	/// Must run after base.Init, which provides m_trans and the UI manager used below. It builds
	/// the ball's size, effects and collision polygon, sums its stats from card, extra and
	/// equipment values, creates the head icon, applies passive skills, and adds assist and unique
	/// sub-skills to m_activedSkills. The assist and unique skill IDs are looked up without a
	/// check, so both must exist in m_dicSkills.
	/// </summary>
	public override void Init()
	{
		base.Init();

		Transform transPlayerTexture = (Transform)m_cUIManager["PlayerTexture"];
		
		m_objFriendlyIcon = (GameObject)m_cUIManager["FriendlyIconObj"];

		m_sRenMainTexture = transPlayerTexture.GetComponent<SpriteRenderer>();
		m_sRenMainTexture.sprite = CoreStaticDataManager.instance.GetResourceTextureById(m_playerCard.m_battleTexture);

		//flat setting
		//ball size first infection by star level
		if(((int)m_playerCard.m_eStarType+1)/2 > 4)
		{
			// With integer division, ((int)star + 1) / 2 > 4 holds only for star enum values of 9
			// or more: 8 gives 9/2 = 4, which fails, while 9 gives 10/2 = 5. Those balls get the
			// large size and the eff_act_016/001 effect pair.
			m_dwBallSize = CONST_DATA.LARGE_PLAYER_SIZE;
			
			m_objNormalEffect= InstanceEffect("Effect/Skills/eff_act_016", m_trans.position);
			
			m_objSelectedEffect = InstanceEffect("Effect/Skills/eff_act_001", m_trans.position);
		}
		else
		{
			m_dwBallSize = CONST_DATA.SMALL_PLAYER_SIZE;

			m_objNormalEffect = InstanceEffect("Effect/Skills/eff_act_037", m_trans.position);
			
			m_objSelectedEffect = InstanceEffect("Effect/Skills/eff_act_038", m_trans.position);
		}
		// The collision polygon is built from the same size as the sprite, so the visuals and the
		// hit shape stay in step.
		m_polygon = new Polygon2((int)m_dwBallSize);
		
		// The texture is drawn at 256 size units per unit of scale, so a size of 256 gives scale 1
		// and 128 gives 0.5.
		float scale = (float)m_dwBallSize / 256f;
		transPlayerTexture.localScale = new Vector3(scale, scale);
		
		// Both effects are parented to the animated transform so they move with the ball; only the
		// normal effect starts visible, and IsMoveBall swaps them later.
		m_objSelectedEffect.transform.parent = m_transAnimat;
		m_objNormalEffect.transform.parent = m_transAnimat;
		
		m_objSelectedEffect.SetActive(false);
		//End

		//Speed
		m_dwSpeed = m_playerCard.m_cardSpeed + m_playerCard.m_cardExtraSpeed + m_playerCard.m_EquipSpeed;
		//End

		//Hp
		m_dwHp = m_playerCard.m_cardHp + m_playerCard.m_cardExtraHp + m_playerCard.m_EquipHp;
		//End

		//Attack
		m_dwAttack = m_playerCard.m_cardAttack + m_playerCard.m_cardExtraAttack + m_playerCard.m_EquipAttack;
		//End

		//Critical
		m_dwCritical = (uint)m_playerCard.m_cardCriticalRatio + (uint)m_playerCard.m_cardExtraCriticalRatio + m_playerCard.m_EquipCriticalRatio;
		// Critical and block ratios are summed as unsigned values, from card, extra and equipment.
		m_dwBlock = (uint)m_playerCard.m_cardBlockRatio + (uint)m_playerCard.m_cardExtraBlockRatio + m_playerCard.m_EquipBlockRatio;

		// The critical and block values are cast to ushort, so a sum above 65535 would wrap.
		m_dwCriticalValue = (ushort)(m_playerCard.m_cardCriticalValue + m_playerCard.m_EquipCriticalValue);
		m_dwBlockValue = (ushort)(m_playerCard.m_cardBlockValue + m_playerCard.m_EquipBlockValue);
		//End

		m_eAttackType = m_playerCard.m_eCardAttackType;
		m_eArmyType = m_playerCard.m_eArmType;
		m_eCamp = m_playerCard.m_eCamp;
		//End
		
		m_eSex = m_playerCard.m_eSex;
		
		//Create HeadIcon
		GameObject goHeadIcon = NGUITools.AddChild(GameManagerBase.s_instance.m_objHeadParent, Resources.Load<GameObject>("Balls/HeadIcon"));
		// The head icon is a separate prefab under the shared head parent, and its own
		// UIItemManager is used to fill it.
		UIItemManager uiItems = goHeadIcon.GetComponent<UIItemManager>();

		uiItems["HeadPic"] = CoreStaticDataManager.instance.GetResourceTextureById(m_playerCard.m_headTexture);
		// The frame colour depends on arm type; an arm type not listed here keeps the prefab's
		// default frame.
		switch(m_eArmyType)
		{
			case ArmType.eArmType_Arrow:
			uiItems["BackGroundPic"] = "img_commanders_box_blue";
			break;
			
			case ArmType.eArmyType_Cavalry:
			uiItems["BackGroundPic"] = "img_commanders_box_red";
			break;
			
			case ArmType.eArmyType_Infantry:
			uiItems["BackGroundPic"] = "img_commanders_box_green";
			break;
			
			case ArmType.eArmyType_Plan:
			uiItems["BackGroundPic"] = "img_commanders_box_yellow";
			break;
			
			case ArmType.eArmyType_Schemer:
			uiItems["BackGroundPic"] = "img_commanders_box_purple";
			break;
		}

		//设置单个UI对象的属性
		m_uIManager.onSceneItems.Add(new UIItemManager.MyDictionay("CountDownLabel", uiItems.GetPropertyFromList("CountDownLabel")));
		// The head icon's countdown label and click button are registered in this ball's UI
		// manager, so the later m_cUIManager["CountDownLabel"] writes reach the head icon.
		m_uIManager.onSceneItems.Add(new UIItemManager.MyDictionay("BtnOnClick", uiItems.GetPropertyFromList("BtnOnClick")));
		
		m_transHeadIconCDBG = (Transform)uiItems["CDScale"];
		m_tweenHeadIconCDBG = m_transHeadIconCDBG.GetComponent<TweenScale>();
		m_aniMainSkillCD = (Animation)uiItems["CDAnimate"];
		
		// Click, press and release on the head icon call OnHeadIconClick, OnHeadIconPress and
		// OnHeadIconRelease.
		uiItems["BtnOnClick"] = new EventDelegate(OnHeadIconClick);
		uiItems["BtnOnPress"] = new EventDelegate(OnHeadIconPress);
		uiItems["BtnOnRelease"] = new EventDelegate(OnHeadIconRelease);

		// After the icon is registered, the grid is repositioned so icons added one after another
		// line up.
		GameManagerBase.s_instance.m_lstHeadIcons.Add(goHeadIcon.transform);

		GameManagerBase.s_instance.m_gridHeadParent.Reposition();
		
		m_objMainSkillReadyEffect = (GameObject)uiItems["MainSkillReadyEffect"];
		m_objMainSkillGoEffect = (GameObject)uiItems["MainSkillGoEffect"];

		//Passivity skill init
		if(m_playerCard.m_dwPassivitySkillID != 0)
		{
			// An ID of 0 means there is no passive skill. Each sub-skill type hands this player to
			// its matching SkillSpecialType setup, and unlisted types are skipped.
			StaticSkill	passivitySkill = CoreStaticDataManager.instance.m_dicSkills[m_playerCard.m_dwPassivitySkillID];

			for(int i = 0; i < passivitySkill.m_cSubSkills.Length; i++)
			{
				switch(passivitySkill.m_cSubSkills[i].m_eType)
				{
					case SkillType.PassivitySkillIgroneWeiShe:
					SkillSpecialType.PassivitySkillIngoreWeiShe(this);
					break;

					case SkillType.PassivitySkillIgroneJuMaZhuang:
					SkillSpecialType.PassivitySkillIngoreJuMaZhuang(this);
					break;

					case SkillType.PassivitySkillIgroneFireWall:
					SkillSpecialType.PassivitySkillIngoreFireWall(this);
					break;

					case SkillType.PassivitySkillIgroneReflection:
					SkillSpecialType.PassivitySkillIngoreReflection(this);
					break;

					case SkillType.PassivitySkillHydra:
					SkillSpecialType.PassivitySkillHydra(this);
					break;

					case SkillType.PassivityIgnoreFireArea:
					SkillSpecialType.PassivitySkillIgnoreFireArea(this);
					break;

					case SkillType.PassivityIgnoreEarthArea:
					SkillSpecialType.PassivitySkillIgnoreEarthArea(this);
					break;

					case SkillType.PassivityIgnorePoisonArea:
					SkillSpecialType.PassivitySkillIgnorePoisonArea(this);
					break;
				}
			}
		}
		//End

		//Assist skill init
		StaticSkill	assistSkill = CoreStaticDataManager.instance.m_dicSkills[m_playerCard.m_dwAssistSkillID];

		// Every assist sub-skill becomes its own AssistSkill in the shared active-skill list.
		for(int i = 0; i < assistSkill.m_cSubSkills.Length; i++)
		{
			m_activedSkills.Add(new AssistSkill(this, assistSkill.m_cSubSkills[i]));
		}

		// The friendly icon on the ball shows the assist skill's texture.
		m_cUIManager["FriendlyIconSprite"] = CoreStaticDataManager.instance.GetResourceTextureById(assistSkill.m_dwTextureID);
		//End

		//MainSkill init
		StaticSkill mainSkill = CoreStaticDataManager.instance.m_dicSkills[m_playerCard.m_dwUniqueSkillID];

		// Both voice sounds are kept; BallStartMoving picks one by m_eSex when the main skill is
		// cast.
		m_dwMaleMainSkillSound = mainSkill.m_dwMaleSound;
		m_dwFemaleMainSkillSound = mainSkill.m_dwFemaleSound;

		// The cooldown is built from the skill's CD value; the check below treats a current value
		// of 0 as ready.
		m_mainSkillCD = new MaxAndNow(mainSkill.m_bySkillCD);

		m_szMainSkillName = mainSkill.m_szName;

		//create main skill
		for(int i = 0; i < mainSkill.m_cSubSkills.Length; i++)
		{
			// Unique sub-skills join the same list as the assist ones, so RealeaseSkill reaches
			// both kinds.
			m_activedSkills.Add(new UniqueSkill(this, mainSkill.m_cSubSkills[i]));
		}

		// This sets the initial label directly; later changes go through MainSKillCDNow and
		// ChangeCDLabel.
		if(m_mainSkillCD.now == 0)
		{
			m_objMainSkillReadyEffect.SetActive(true);
			m_cUIManager["CountDownLabel"] = "OK";
		}
		else
		{
			m_cUIManager["CountDownLabel"] = m_mainSkillCD.now.ToString();
		}
	}

	/// <summary>
	/// Skips the first round change after the ball appears, so a new ball does not lose cooldown in
	/// the round it arrives.
	/// </summary>
	public override void RoundChange()
	{
		if(this.m_bJustShowUp)
		{
			this.m_bJustShowUp = false;
			
			return;
		}

		base.RoundChange();

		// The > 0 guard keeps the unsigned value from wrapping below 0, and the write goes through
		// the setter so the label is refreshed.
		if(MainSKillCDNow > 0)
		{
			MainSKillCDNow--;
		}
	}

	/// <summary>
	/// Plays the countdown animation, then after 0.07 s shows either "OK" with the ready effect and
	/// the tween running, or the remaining rounds.
	/// </summary>
	protected IEnumerator ChangeCDLabel()
	{
		m_aniMainSkillCD.Play();

		yield return new WaitForSeconds(0.07f);

		if(m_mainSkillCD.now == 0)
		{
			m_cUIManager["CountDownLabel"] = "OK";
			m_objMainSkillReadyEffect.SetActive(true);

			m_tweenHeadIconCDBG.enabled = true;
		}
		else
		{
			m_cUIManager["CountDownLabel"] = m_mainSkillCD.now.ToString();
		}
	}

	/// <summary>
	/// Adds a block effect, a floating "Dang" prefab and a sound on top of the base block check;
	/// the result itself is passed through unchanged.
	/// </summary>
	protected override bool CheckBlock()
	{
		bool isBlock = base.CheckBlock();

		if(isBlock)
		{
			//block effect
			SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_014, m_trans.position, Vector3.zero);
			
			//block effect
			GameObject goCrit =  NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent, 
			                                        Resources.Load<GameObject>("Balls/Dang"));
			// World positions are multiplied by 168.75 wherever this class places a prefab under
			// the UI effect parent.
			goCrit.transform.localPosition = m_trans.position * 168.75f;

			SoundManager.instance.PlaySound(100066);
		}

		return isBlock;
	}

	/// <summary>
	/// Sets the hit animation first, then adds the adjusted damage to the round total, and finally
	/// lets the base class apply the raw value and report whether the hit finished the ball.
	/// </summary>
	public override bool UnderAttack(BallBase source, uint att)
	{
		BallAnimate = BallAnimateState.UnderAttack;

		uint	realAtt = GetAttackValue(source, att);

		RoundSufferDamage += realAtt;

		bool	isOver = base.UnderAttack(source, att);

		return isOver;
	}
	
	#region 移动部分
	/// <summary>
	/// The angle is in radians: 57.29578 converts it to degrees, and the +90 turns the launch
	/// effect to face it. The trail is parented to the ball and destroyed by BallStartMoving when
	/// the move ends.
	/// </summary>
	public void ShotBall(float angel)
	{
		GameObject goShot = InstanceEffect("Effect/Skills/eff_act_002", m_trans.position);
		
		goShot.transform.eulerAngles = new Vector3(0, 0, angel*57.29578f+90);
		
		m_goTrail = InstanceEffect("Effect/Skills/eff_act_007", m_trans.position);
		m_goTrail.transform.parent = m_trans;
		
		m_cUIManager.StartCoroutine(BallStartMoving(angel));
	}

	/// <summary>
	/// Timeinterval
	/// </summary>
	/// <returns>The interval.</returns>
	protected IEnumerator TimeInterval()
	{
		// Ticks every 0.1 s and fires TimeBatch3 on every third tick, about every 0.3 s, for as
		// long as it runs.
		int count = 0;
		while(true)
		{
			yield return new WaitForSeconds(0.1f);

			count++;
			if(count % 3 == 0)
			{
				//move trigger
				RealeaseSkill(SkillTriggerType.TimeBatch3);
			}
		}
	}

	//move after impact
	protected void FriendlyShot(Vector2 force)
	{
		// Only one push may run at a time: a second hit stops the earlier FriendlyMove and starts
		// again with the new force.
		if(m_ieFriendlyMove != null)
		{
			m_cUIManager.StopCoroutine(m_ieFriendlyMove);

			m_ieFriendlyMove = null;
		}

		m_ieFriendlyMove = FriendlyMove(force);

		m_cUIManager.StartCoroutine(m_ieFriendlyMove);
	}

	/// <summary>
	/// Moves a pushed ball on the same 500-unit step clock as BallStartMoving, but with only 2500
	/// units (0.25 s) left. passedTime therefore starts at 35000 − 2500 = 32500, step index 65, so
	/// boundaries 66 to 70 each cut the velocity by 0.9. The force is scaled by 0.01 × 50 × 16 ×
	/// 0.2857 = 2.2856.
	/// </summary>
	protected IEnumerator FriendlyMove(Vector2 force)
	{
		m_iPlayerMoveTimeLeft = 2500;

		m_v2Movement = force * 0.01f * 50f * 16f * 0.2857f;

		float	tStartTime = Time.time;
		while(m_iPlayerMoveTimeLeft > 0)
		{
			yield return new WaitForEndOfFrame();

			int	fSenceLastFrame = (int)((Time.time  - tStartTime) * 10000.0f);

			// passedTime is how far along the 35000-unit clock the ball is, and nowTime adds this
			// frame's elapsed time capped at 35000.
			int	passedTime = 35000 - (m_iPlayerMoveTimeLeft < 0 ? 0 : m_iPlayerMoveTimeLeft);
			int	nowTime = passedTime + fSenceLastFrame > 35000 ? 35000 : passedTime + fSenceLastFrame;

			/*move by calculate move time
			second move*/
			int	startIndex = passedTime / 500;
			// Every 500-unit (0.05 s) boundary crossed this frame gets its own TryMove, so damping
			// is applied at fixed points whatever the frame rate. Example: passedTime 400 with a
			// 160-unit frame gives nowTime 560, so one step of 100 reaches the boundary and the
			// remaining 60 follow below.
			int	endIndex = nowTime / 500;
			while(endIndex > startIndex)
			{
				int	tIndex = ++startIndex;
				int	tMoveTime = tIndex * 500 - passedTime;
				
				TryMove(tMoveTime * 0.0001f);
				if(tIndex >= 60)
				{
					m_v2Movement = m_v2Movement * 0.9f;
				}

				passedTime += tMoveTime;
				m_iPlayerMoveTimeLeft -= tMoveTime;
			}
			/*end*/
			/*end move*/

			/*last move by this fream
			second move*/
			int	ttMoveTime = nowTime - passedTime;
			
			// Moves the rest of the frame's time, the part past the last boundary crossed.
			TryMove(ttMoveTime * 0.0001f);

			m_iPlayerMoveTimeLeft -= ttMoveTime;
			/*end*/
			/*end move*/

			tStartTime = Time.time;
		}

		m_ieFriendlyMove = null;
	}

	//check throwing enemies with player
	protected void CheckThrowingEnemies()
	{
		// Hits Through-ball enemies both on entry and on exit: the first loop collects enemies
		// that stopped overlapping, and the second collects enemies that newly overlap.
		List<BallBase>	tTrowingBalls = new List<BallBase>();

		// Runs backwards so RemoveAt does not skip entries. Balls whose transform is gone are
		// dropped without a hit.
		for(int i = m_lstThrowingBalls.Count - 1; i >= 0 ; i--)
		{
			if(m_lstThrowingBalls[i].m_Trans == null)
			{
				m_lstThrowingBalls.RemoveAt(i);
			}
			else if(m_lstThrowingBalls[i] is Enemy)
			{
				Vector3 pos = m_trans.position - m_lstThrowingBalls[i].m_Trans.position;
				
				if(!MyCollision.instance.Intersect(m_polygon, m_lstThrowingBalls[i].m_Polygon, new Vector2(pos.x, pos.y)))
				{
					tTrowingBalls.Add(m_lstThrowingBalls[i]);

					m_lstThrowingBalls.RemoveAt(i);
				}
			}
		}

		// Contains() keeps an enemy that still overlaps from being hit again on every frame.
		for(int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
		{
			Vector3 pos = m_trans.position - GameManagerBase.s_instance.m_lstEnemies[i].m_Trans.position;
			
			if(MyCollision.instance.Intersect(m_polygon, GameManagerBase.s_instance.m_lstEnemies[i].m_Polygon, new Vector2(pos.x, pos.y))
			   && !m_lstThrowingBalls.Contains(GameManagerBase.s_instance.m_lstEnemies[i]))
			{
				m_lstThrowingBalls.Add(GameManagerBase.s_instance.m_lstEnemies[i]);

				tTrowingBalls.Add(GameManagerBase.s_instance.m_lstEnemies[i]);
			}
		}

		for(int i = 0; i < tTrowingBalls.Count; i++)
		{
			// The hit point is the midpoint between the two ball centres.
			Vector3 attPoint = (tTrowingBalls[i].m_Trans.position + m_trans.position) / 2.0f;

			AttackEnemy(tTrowingBalls[i] as Enemy, attPoint);
		}
	}

	//check throwing items with player
	protected void CheckThrowingAreaSkill()
	{
		// Tracks which area skills the ball is inside, so each area's effect applies once on entry
		// rather than every frame.
		List<ExtraItems>	tTrowingAreaSkill = new List<ExtraItems>();

		// Runs backwards for RemoveAt. Leaving an EarthArea with more than 5000 units left
		// restores the launch speed stored in m_fCachedForce in the current direction, undoing the
		// 0.2 slowdown applied on entry.
		for(int i = m_lstThrowingAreaSkill.Count - 1; i >= 0 ; i--)
		{
			Vector2	pos = new Vector2(m_trans.position.x, m_trans.position.y) - m_lstThrowingAreaSkill[i].m_v2CenterPos;
			
			if(!MyCollision.instance.Intersect(m_polygon, m_lstThrowingAreaSkill[i].m_polygon, pos))
			{
				if(m_lstThrowingAreaSkill[i].m_eType == ExtraItemType.EarthArea
				   && m_iPlayerMoveTimeLeft > 5000)
				{
					m_v2Movement = m_v2Movement.normalized * m_fCachedForce;
				}

				m_lstThrowingAreaSkill.RemoveAt(i);
			}
		}

		// Only slowdown, poison, fire and earth areas are entered here; shields and JuMaZhuang are
		// handled as obstacles in TryMove.
		for(int i = 0; i < GameManagerBase.s_instance.m_lstAreaSkills.Count; i++)
		{
			switch(GameManagerBase.s_instance.m_lstAreaSkills[i].m_eType)
			{
				case ExtraItemType.SlowdownArea:
				case ExtraItemType.PoisonArea:
				case ExtraItemType.FireArea:
				case ExtraItemType.EarthArea:

				Vector2	pos = new Vector2(m_trans.position.x, m_trans.position.y) - GameManagerBase.s_instance.m_lstAreaSkills[i].m_v2CenterPos;
				
				if(MyCollision.instance.Intersect(m_polygon, GameManagerBase.s_instance.m_lstAreaSkills[i].m_polygon, new Vector2(pos.x, pos.y))
				   && !m_lstThrowingAreaSkill.Contains(GameManagerBase.s_instance.m_lstAreaSkills[i]))
				{
					m_lstThrowingAreaSkill.Add(GameManagerBase.s_instance.m_lstAreaSkills[i]);
					
					tTrowingAreaSkill.Add(GameManagerBase.s_instance.m_lstAreaSkills[i]);
				}
				break;
			}
		}

		for(int i = 0; i < tTrowingAreaSkill.Count; i++)
		{
			//BUFF HERE
			switch(tTrowingAreaSkill[i].m_eType)
			{
				case ExtraItemType.SlowdownArea:
				{
					SkillEffectPoolManager.SceneEffect	effectID = SkillEffectPoolManager.SceneEffect.eff_sk_152;

					// When nothing ignores it, the slowdown ends the move outright if under 5000
					// units remain; otherwise it halves both time and speed. Example: 20000 left
					// and velocity (10, 0) become 10000 and (5, 0). An ignored slowdown still
					// shows eff_sk_152 instead of eff_sk_140.
					if(!m_bIgnoreAll && !m_bMianCeZhiCe && !m_bIgnoreWeiShe)
					{
						effectID = SkillEffectPoolManager.SceneEffect.eff_sk_140;

						if(m_iPlayerMoveTimeLeft<5000)
						{
							m_iPlayerMoveTimeLeft = 0;
						}
						else
						{
							m_iPlayerMoveTimeLeft /= 2;
							m_v2Movement *= 0.5f;
						}
						SoundManager.instance.PlaySound(100073);
					}

					GameObject goWeiShiZhen = SkillEffectPoolManager.instance.ShowEffectObject(effectID
					                                                                           ,m_trans.position, Vector3.zero);
					goWeiShiZhen.transform.parent = m_trans;
				}
				break;

				case ExtraItemType.FireArea:
				// Fire areas deal their attack once per entry, with the same unsigned-safe
				// subtraction used by Life.
				if(!m_bIgnoreAll && !m_bIgnoreFireArea)
				{
					ExtraItems_FireArea	fireArea = tTrowingAreaSkill[i] as ExtraItems_FireArea;

					GameObject goFireArea = SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_sk_131
							                                           , m_trans.position, Vector3.zero);
					goFireArea.transform.parent = m_trans;
					
					GameManagerBase.s_instance.SetNormalHudLabel(this, fireArea.m_dwAttack, HudTextColor.Red);
					
					if(Life < fireArea.m_dwAttack)
					{
						Life = 0;
					}
					else
					{
						Life -= fireArea.m_dwAttack;
					}
				}
				break;

				case ExtraItemType.EarthArea:
				if(!m_bIgnoreAll && !m_bIgnoreEarthArea)
				{
					// Earth cuts the speed to a fifth; leaving the area may restore it, as checked
					// at the top of this method.
					m_v2Movement *= 0.2f;

					GameObject	goCiYinZhen = SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_sk_134
					                                                                          , m_trans.position, Vector3.zero);
					goCiYinZhen.transform.parent = m_trans;
				}

				break;
				
				case ExtraItemType.PoisonArea:
				//BUFF HERE
				if(!m_bIgnoreAll && !m_bIgnorePoisonArea)
				{
					ExtraItems_PoisonArea poisonArea = tTrowingAreaSkill[i] as ExtraItems_PoisonArea;

					// A poison buff with the same area id only has its duration refreshed, so
					// re-entering never stacks a second buff or effect.
					int	existBuffIndex = CheckExistBuff(poisonArea.m_id);
					if(existBuffIndex != -1)
					{
						m_lstBuff[existBuffIndex].m_dwTimeLeft = poisonArea.m_dwBuffRound;
					}
					else
					{
						GameObject	goDuXiaoShou = GameObject.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_sk_137"), m_trans.position, Quaternion.identity) as GameObject;
						goDuXiaoShou.transform.parent = m_trans;

						Buff buff = new Buff(poisonArea.m_id, 
						                     poisonArea.m_dwBuffRound,
						                     goDuXiaoShou,
						                     poisonArea.m_iAttack,
						                     SkillValueType.Absolutely);
						buff.m_eType = BUFFTYEP.HP;
						
						m_lstBuff.Add(buff);
					}
				}
				break;
			}
		}
	}

	//attack enemy
	protected void AttackEnemy(Enemy enemy, Vector3 attPoint)
	{
		// m_cLastEnemy always follows the latest hit, while the attacked list records each enemy
		// only once per move.
		m_cLastEnemy = enemy;
		
		if(!m_lstAttackedEnemy.Contains(enemy))
		{
			m_lstAttackedEnemy.Add(enemy);
		}

		//钝刀减速
		if(m_iPlayerMoveTimeLeft > 5000)
		{
			// Each hit costs move time only while more than 5000 units remain: 1000 for Catapult
			// and 2000 for Through. Other attack types lose nothing.
			if(m_eAttackType == CardAttackType.eCardAttackType_Catapult)
			{
				m_iPlayerMoveTimeLeft -= 1000;
			}
			else if(m_eAttackType == CardAttackType.eCardAttackType_Through)
			{
				m_iPlayerMoveTimeLeft -= 2000;
			}
		}
		
		// Critical is read once and reused below, so the damage, effects, sound and HUD label all
		// agree.
		bool	bCritical = Critical;
		
		Vector3	v3AttPoint = enemy.CheckAttackWeakness(m_trans.position, m_polygon);
		
		//check weakpoint
		uint	tAttValue = bCritical ? (uint)(Attack * CriticalValue) : Attack;
		// A non-zero weak point doubles the damage. Multipliers then stack in order: critical,
		// weak point ×2, not attackable ×1.5, army restrain ×1.35, truncated at each cast.
		// Example: Attack 100 with CriticalValue 1.5 gives 150, then 300, then 405 with restrain.
		if(v3AttPoint != Vector3.zero)
		{
			tAttValue*=2;
			SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_030, v3AttPoint, Vector3.zero);
			
			GameManagerBase.s_instance.TotalWeakPoint++;
		}
		//End
		else
		{
			if(m_eAttackType == CardAttackType.eCardAttackType_Through)
			{
				// Without a weak point, the hit effect is chosen by numeric SceneEffect index from
				// the attack type and the critical flag.
				SkillEffectPoolManager.instance.ShowEffectObject((SkillEffectPoolManager.SceneEffect)(bCritical ? 3 : 2)
				                                                 , attPoint, Vector3.zero);
			}
			else if(m_eAttackType == CardAttackType.eCardAttackType_Catapult)
			{
				SkillEffectPoolManager.instance.ShowEffectObject((SkillEffectPoolManager.SceneEffect)(bCritical ? 1 : 0)
				                                                 , attPoint, Vector3.zero);
			}
		}
		
		if(bCritical)
		{
			SkillEffectPoolManager.instance.ShowEffectObject((SkillEffectPoolManager.SceneEffect)(m_eAttackType == CardAttackType.eCardAttackType_Through ? 8 : 9)
			                                                 , attPoint, Vector3.zero);
			
			SoundManager.instance.PlaySound(100067);
		}
		else
		{
			SoundManager.instance.PlaySound(
				(uint)((m_eAttackType == CardAttackType.eCardAttackType_Through ? 100045 : 100044)));
		}
		
		if(!CanBeAttacked)
		{
			tAttValue = (uint)(tAttValue*1.5f);
		}
		
		if(BallBase.CheckArmyRestrain(this, enemy))
		{
			tAttValue = (uint)(tAttValue*1.35f);
		}
		
		Enemy target = enemy;
		BallBase attackOne = this;

		// Enemy reflection damages this player on every hit it does not ignore, with the same
		// unsigned-safe subtraction.
		if(enemy.m_dwReflectionValue > 0 && !m_bIgnoreAll && !m_bIgnoreReflection)
		{
			GameManagerBase.s_instance.SetNormalHudLabel(this, enemy.m_dwReflectionValue, HudTextColor.Red);

			if(Life < enemy.m_dwReflectionValue)
			{
				Life = 0;
			}
			else
			{
				Life -= enemy.m_dwReflectionValue;
			}
		}

		// The locked target takes the damage and the HUD number instead of the enemy that was
		// touched, as long as its transform still exists.
		if(m_cLockedTarget != null && m_cLockedTarget.m_Trans != null)
		{
			target = m_cLockedTarget;
			attackOne = this;
		}

		if(bCritical)
		{
			GameManagerBase.s_instance.SetCritHudLabel(target, tAttValue);
		}
		else
		{
			GameManagerBase.s_instance.SetNormalHudLabel(target, tAttValue, HudTextColor.White);
		}

		// A true result means the target was finished: a "zan" prefab appears and the Kill trigger
		// fires. Otherwise the target is knocked along the ball's direction by 0.2, with a "He"
		// prefab on a critical or, 20% of the time, a "Ca" prefab.
		if(target.UnderAttack(attackOne, tAttValue))
		{
			GameObject	goXuanYun = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent, 
			                                               Resources.Load<GameObject>("Balls/zan"));
			goXuanYun.transform.localPosition = attPoint * 168.75f;
			
			RealeaseSkill(SkillTriggerType.Kill);
		}
		else
		{
			target.UnderAttackMove(m_v2Movement.normalized * 0.2f);
			
			if(bCritical)
			{
				GameObject	goHeXin = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent,
				                                             Resources.Load<GameObject>("Balls/He"));
				goHeXin.transform.localPosition = attPoint * 168.75f;
			}
			else if(UnityEngine.Random.value < 0.2f)
			{
				GameObject	goCaNi = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent,
				                                            Resources.Load<GameObject>("Balls/Ca"));
				goCaNi.transform.localPosition = attPoint * 168.75f;
			}
		}
		
		// ImpactEnemy fires on every hit, whether or not it killed; FirstImpactEnemy fires only on
		// the first hit while m_bFristEnemy is true.
		RealeaseSkill(SkillTriggerType.ImpactEnemy);
		
		if(m_bFristEnemy)
		{	
			m_bFristEnemy = false;
			
			RealeaseSkill(SkillTriggerType.FirstImpactEnemy);
		}
	}

	//check throwing players
	protected void CheckThrowingPlayers()
	{
		// The two lists run in parallel: the players newly touched and the push vector Collide
		// returned for each.
		List<Player>	lastThrowingPlayers = new List<Player>();

		List<Vector2>	lstPushOffset = new List<Vector2>();
		// Removes players that no longer overlap, so touching them again later counts as a new
		// contact.
		for(int i = m_lstThrowingBalls.Count - 1; i >= 0 ; i--)
		{
			//check last trowing palyers
			if(m_lstThrowingBalls[i] is Player)
			{
				//check last trowing balls
				Vector3 pos = m_trans.position - m_lstThrowingBalls[i].m_Trans.position;
				
				if(!MyCollision.instance.Intersect(m_polygon, m_lstThrowingBalls[i].m_Polygon, new Vector2(pos.x, pos.y)))
				{
					m_lstThrowingBalls.RemoveAt(i);
				}
			}
		}

		// Skips this ball and any ball that is already moving. A negative collide time, which
		// TryMove also treats as an existing overlap, counts as contact.
		for(int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
		{
			if(GameManagerBase.s_instance.m_lstPlayers[i] == this || GameManagerBase.s_instance.m_lstPlayers[i].m_bIsNowBall)
			{
				continue;
			}

			Vector3 pos = m_trans.position - GameManagerBase.s_instance.m_lstPlayers[i].m_Trans.position;

			Vector2 tV2Push;
			float	tTime = 1.0f;
			bool	bResult = MyCollision.instance.Collide(m_polygon, GameManagerBase.s_instance.m_lstPlayers[i].m_polygon, new Vector2(pos.x, pos.y), m_v2Movement, out tV2Push , ref tTime);
			
			if(bResult && tTime < 0 && !m_lstThrowingBalls.Contains(GameManagerBase.s_instance.m_lstPlayers[i]))
			{
				m_lstThrowingBalls.Add(GameManagerBase.s_instance.m_lstPlayers[i]);

				lastThrowingPlayers.Add(GameManagerBase.s_instance.m_lstPlayers[i]);
				
				lstPushOffset.Add(tV2Push);
			}
		}
	
		// Each touched player fires its own FriendlyShot trigger and is then pushed along the
		// negated push vector, or with m_bChickenBlood set becomes a moving ball shot at a random
		// angle converted to radians. This ball then fires ImpactFriendly, and FirstImpactFriendly
		// only once.
		for(int i = 0; i < lastThrowingPlayers.Count; i++)
		{
			m_cLastFriendly = lastThrowingPlayers[i];

			lastThrowingPlayers[i].RealeaseSkill(SkillTriggerType.FriendlyShot);

			if(!m_bChickenBlood)
			{
				lastThrowingPlayers[i].FriendlyShot(-lstPushOffset[i]);
			}
			else
			{
				lastThrowingPlayers[i].m_bIsNowBall = true;
				lastThrowingPlayers[i].ShotBall(UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad);
			}

			RealeaseSkill(SkillTriggerType.ImpactFriendly);

			if(m_bFristPlayer)
			{	
				m_bFristPlayer = false;

				RealeaseSkill(SkillTriggerType.FirstImpactFriendly);
			}
		}
	}

	/// <summary>
	/// Tries the move.
	/// </summary>
	/// <param name="tTime">T time.</param>
	protected void TryMove(float tTime)
	{
		// Sweeps the ball for tTime seconds, working on a local copy of the position and writing
		// it back to the transform once at the end. Each pass finds the earliest collision, moves
		// to it, reacts and reflects, then goes on with the remaining time.
		Vector3	v3CachedPos = m_trans.position;
		
		int	infinit = 0;
		
		// At most 11 passes run, which ends back-and-forth bounces in tight spaces. A reaction
		// such as a slowdown can also zero the move time and stop the sweep.
		while(tTime > 0)
		{
			//is moved too slow or player canceld move
			if(infinit++ > 10 || m_iPlayerMoveTimeLeft <= 0)
			{
				break;
			}

			tLstTime.Clear();

			tLstV2.Clear();

			tLstIndex.Clear();

			tLstIsEnemy.Clear();
			//check enemy
			if(!m_bIsNowBall || m_eAttackType == CardAttackType.eCardAttackType_Catapult)
			{
				// Enemy and shield sweeps run for non-moving balls and for Catapult balls; a
				// moving Through ball skips them and passes through enemies, which
				// CheckThrowingEnemies hits instead.
				for(int i = 0 ; i < GameManagerBase.s_instance.m_lstEnemies.Count ; i++)
				{
					Vector3 pos = v3CachedPos - GameManagerBase.s_instance.m_lstEnemies[i].m_Trans.position;

					Polygon2	enemyPolygon = GameManagerBase.s_instance.m_lstEnemies[i].m_Polygon;

					Vector2	tV2Ref;
					float	tTime2 = tTime;			
					bool	bResult = MyCollision.instance.Collide(m_polygon, enemyPolygon, new Vector2(pos.x, pos.y), m_v2Movement,out tV2Ref, ref tTime2);

					if(bResult)
					{
						tLstTime.Add(tTime2);

						tLstV2.Add(tV2Ref);

						tLstIndex.Add(i);

						tLstIsEnemy.Add(CollideDefine.Enemy);
					}
				}
				
				//check commander shield
				for(int i = 0 ; i < GameManagerBase.s_instance.m_lstAreaSkills.Count; i++)
				{
					if(GameManagerBase.s_instance.m_lstAreaSkills[i].m_eType != ExtraItemType.Shield)
					{
						continue;
					}
					
					Vector2 pos = new Vector2(v3CachedPos.x, v3CachedPos.y) - GameManagerBase.s_instance.m_lstAreaSkills[i].m_v2CenterPos;

					Polygon2 areaPolygon = GameManagerBase.s_instance.m_lstAreaSkills[i].m_polygon;
					
					Vector2	tV2Ref;
					float	tTime2 = tTime;			
					bool	bResult = MyCollision.instance.Collide(m_polygon, areaPolygon, new Vector2(pos.x, pos.y), m_v2Movement,out tV2Ref, ref tTime2);

					if(bResult)
					{
						tLstTime.Add(tTime2);
						
						tLstV2.Add(tV2Ref);
						
						tLstIndex.Add(i);
						
						tLstIsEnemy.Add(CollideDefine.AreaSkill);
					}
				}
			}
			//end

			//end check enemy

			//check ju ma zhuang
			//check commander barrier
			if(!m_bIsNowBall || (!m_bIgnoreAll && !m_bIgnoreJuMaZhuang))
			{
				// JuMaZhuang barriers block every non-moving ball, and block the moving ball
				// unless it ignores all or ignores JuMaZhuang.
				for(int i = 0 ; i < GameManagerBase.s_instance.m_lstAreaSkills.Count; i++)
				{
					if(GameManagerBase.s_instance.m_lstAreaSkills[i].m_eType != ExtraItemType.JuMaZhuang)
					{
						continue;
					}
					
					Vector2 pos = new Vector2(v3CachedPos.x, v3CachedPos.y) - GameManagerBase.s_instance.m_lstAreaSkills[i].m_v2CenterPos;

					Polygon2 areaPolygon = GameManagerBase.s_instance.m_lstAreaSkills[i].m_polygon;
					
					Vector2	tV2Ref;
					float	tTime2 = tTime;			
					bool	bResult = MyCollision.instance.Collide(m_polygon, areaPolygon, new Vector2(pos.x, pos.y), m_v2Movement,out tV2Ref, ref tTime2);
					
					if(bResult)
					{
						tLstTime.Add(tTime2);
						
						tLstV2.Add(tV2Ref);
						
						tLstIndex.Add(i);
						
						tLstIsEnemy.Add(CollideDefine.AreaSkill);
					}
				}
			}
			//end
			//end

			//check wall
			for(int i = 0 ; i < GameManagerBase.s_instance.m_arrWalls.Length ; i++)
			{
				// Walls are sorted by index into WallDefine and CollideDefine, so m_arrWalls and
				// m_arrWallPoss must follow WallDefine's order.
				Vector3		tWallPos = v3CachedPos - GameManagerBase.s_instance.m_arrWallPoss[i];

				Polygon2	wallPolygon = GameManagerBase.s_instance.m_arrWalls[i];
				
				if(MyCollision.instance.Intersect(m_polygon, wallPolygon, tWallPos))
				{
					// If the ball already overlaps a wall, its relative position is replaced by a
					// point just outside that wall on the wall's axis, so the sweep sees a surface
					// instead of a deep overlap. For a size of 256, the offset is (0.004 × 256 +
					// 1) × 1.01 = 2.04424.
					float tDefenceDis = (0.004f * (float)m_dwBallSize + 1f) * 1.01f;

					switch((WallDefine)i)
					{
						case WallDefine.UP:
						tWallPos = new Vector3(tWallPos.x, -tDefenceDis);
						break;
						
						case WallDefine.BUTTOM:
						tWallPos = new Vector3(tWallPos.x, tDefenceDis);
						break;
						
						case WallDefine.LEFT:
						tWallPos = new Vector3(tDefenceDis, tWallPos.y);
						break;
						
						case WallDefine.RIGHT:
						tWallPos = new Vector3(-tDefenceDis, tWallPos.y);
						break;
					}
				}
				
				Vector2	tV2Ref;
				float	tTime2 = tTime;
				bool	bResult = MyCollision.instance.Collide(m_polygon, wallPolygon
				                              , new Vector2(tWallPos.x, tWallPos.y), m_v2Movement , out tV2Ref, ref tTime2);
				if(bResult)
				{
					tLstTime.Add(tTime2);
					
					tLstV2.Add(tV2Ref);
					
					tLstIndex.Add(i);
					
					// The wall kind is stored as 1 + index, which relies on CollideDefine's wall
					// entries sitting one above the matching WallDefine values; the wall-hit
					// branch reverses it with − 1.
					tLstIsEnemy.Add((CollideDefine)(1 + i));
				}
			}
			//end

			//compare fastest time collider
			float Ts = -1;
			
			// Ts becomes the smallest positive collision time, and stays −1 if there is none.
			for(int i = 0 ; i < tLstTime.Count ; i++)
			{
				if(tLstTime[i] > 0)
				{
					if(Ts == -1 || tLstTime[i] < Ts)
					{
						Ts = tLstTime[i];
					}
				}
			}
			
			// Every candidate later than Ts is dropped, while overlaps (negative times) and ties
			// with Ts are kept, so corner hits are handled together.
			if(Ts != -1)
			{
				for(int i = tLstTime.Count - 1 ; i >= 0 ; i--)
				{
					if(tLstTime[i] > Ts)
					{
						tLstTime.RemoveAt(i);
						
						tLstV2.RemoveAt(i);
						
						tLstIndex.RemoveAt(i);
						
						tLstIsEnemy.RemoveAt(i);
					}
				}
			}
			//end
			
			bool	bHas = false;
			
			//在这里会得到3种碰撞的信息
			for(int i = 0 ; i < tLstTime.Count ; i++)
			{
				// A negative time marks an existing overlap: the position is pushed back along the
				// normal by that time × 1.01, and the remaining time is adjusted by the same
				// amount.
				if(tLstTime[i] < 0)
				{
					Vector2 v2OldPos = tLstV2[i] * (tLstTime[i] * 1.01f);
					Vector3 tOverOld = new Vector3(v2OldPos.x, v2OldPos.y);
					v3CachedPos = v3CachedPos - tOverOld;
					
					tTime -= tLstTime[i];
				}
				else
				{
					// Only the moving ball reacts: enemies are attacked at the contact point,
					// walls fire their triggers, and barriers lose HP. A pushed player only
					// bounces.
					if(m_bIsNowBall)
					{
						if(tLstIsEnemy[i] == CollideDefine.Enemy)
						{
							Vector2 v2Pos = m_v2Movement * tLstTime[i];
							Vector3 v3Pos = v3CachedPos + new Vector3(v2Pos.x, v2Pos.y);
							
							AttackEnemy(GameManagerBase.s_instance.m_lstEnemies[tLstIndex[i]], v3Pos);
						}
						else if(tLstIsEnemy[i] == CollideDefine.WallUP
						        || tLstIsEnemy[i] == CollideDefine.WallBUTTOM
						        || tLstIsEnemy[i] == CollideDefine.WallLEFT
						        || tLstIsEnemy[i] == CollideDefine.WallRIGHT)
						{
							Vector2 v2Pos = m_v2Movement * tLstTime[i];
							Vector3 v3Pos = v3CachedPos + new Vector3(v2Pos.x, v2Pos.y);
							
							SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_015, v3Pos, Vector3.zero);
							
							RealeaseSkill(SkillTriggerType.ImpactWall);
							if(m_bFirstWall)
							{	
								m_bFirstWall = false;

								RealeaseSkill(SkillTriggerType.FirstImpactWall);
							}

							SoundManager.instance.PlaySound(100046);
							//check last throwing area skill fire wall
							WallDefine	wallImpact = (WallDefine)((int)tLstIsEnemy[i] - 1);
							// Fire walls damage the ball only when placed on the same wall it hit,
							// and only if nothing ignores them.
							for(int j = 0; j < GameManagerBase.s_instance.m_lstAreaSkills.Count; j++)
							{
								if(GameManagerBase.s_instance.m_lstAreaSkills[j].m_eType == ExtraItemType.FireWall)
								{
									ExtraItems_FireWall	fireWallArea = GameManagerBase.s_instance.m_lstAreaSkills[j] as ExtraItems_FireWall;

									if(wallImpact == fireWallArea.m_eWall
									   && !m_bIgnoreAll && !m_bMianCeZhiCe && !m_bIgnoreFireWall)
									{
										GameObject	goFireArea = SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_sk_131
										                                                                          , m_trans.position, Vector3.zero);
										goFireArea.transform.parent = m_trans;
										GameManagerBase.s_instance.SetNormalHudLabel(this, fireWallArea.m_dwAttack, HudTextColor.Red);
										
										if(Life < fireWallArea.m_dwAttack)
										{
											Life = 0;
										}
										else
										{
											Life -= fireWallArea.m_dwAttack;
										}
									}
								}
							}
						}
						else
						{
							SoundManager.instance.PlaySound(100098);

							switch(GameManagerBase.s_instance.m_lstAreaSkills[tLstIndex[i]].m_eType)
							{
								case ExtraItemType.JuMaZhuang:

								ExtraItems_JuMaZhuang	jumazhuang = GameManagerBase.s_instance.m_lstAreaSkills[tLstIndex[i]] as ExtraItems_JuMaZhuang;

								SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_015, jumazhuang.m_v2CenterPos, Vector3.zero);

								// A hit removes 1 HP from the barrier, or 4 if the ball ignores
								// all or has Hydra, never going below 0.
								uint	dHp = (uint)(m_bIgnoreAll || m_bHydra? 4 : 1);

								if(jumazhuang.HP < dHp)
								{
									jumazhuang.HP = 0;
								}
								else
								{
									jumazhuang.HP -= dHp;
								}

								if(!m_bIgnoreAll && !m_bIgnoreReflection)
								{
									// The reflected damage is the ball's Attack times the
									// barrier's reflection ratio, truncated to an integer. When
									// ignored, an effect is shown instead.
									uint value = (uint)(Attack * jumazhuang.m_fReflection);
									GameManagerBase.s_instance.SetNormalHudLabel(this, value, HudTextColor.Red);
									
									if(Life < value)
									{
										Life = 0;
									}
									else
									{
										Life -= value;
									}
								}
								else
								{
									GameObject go = SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_sk_153,
									                                                            m_trans.position, Vector3.zero);
									go.transform.parent = m_trans;
								}
								break;

								case ExtraItemType.Shield:

								ExtraItems_Shield	shield = GameManagerBase.s_instance.m_lstAreaSkills[tLstIndex[i]] as ExtraItems_Shield;

								SkillEffectPoolManager.instance.ShowEffectObject(SkillEffectPoolManager.SceneEffect.eff_act_015
								                                                 , shield.m_v2CenterPos, Vector3.zero);

								dHp = (uint)(m_bIgnoreAll || m_bHydra ? 4 : 1);
								
								if(shield.HP < dHp)
								{
									shield.HP = 0;
								}
								else
								{
									shield.HP -= dHp;
								}
								break;
							}
						}
					}
					
					// The position advances to the contact time only once per pass, but the
					// velocity is reflected off every tied normal in turn. Example: hitting top
					// and right walls at once turns (3, 4) into (−3, −4).
					if(!bHas)
					{
						v3CachedPos = v3CachedPos + new Vector3(m_v2Movement.x, m_v2Movement.y) * tLstTime[i];
						tTime -= tLstTime[i];
						
						bHas = true;
					}
					m_v2Movement = CalculateForce(m_v2Movement, tLstV2[i]);
				}
			}
			
			//not catch any collider
			if(tLstTime.Count == 0)
			{
				// With no collision at all, the ball moves its full remaining time and the loop
				// ends.
				v3CachedPos = v3CachedPos + new Vector3(m_v2Movement.x, m_v2Movement.y) * tTime;
				
				tTime = 0;
			}
			//end
		}
		
		// The transform moves only once the whole sweep is done.
		m_trans.position = v3CachedPos;
	}

	//after every try move end
	protected void AfterMove()
	{
		//check thorwing enemies when m_eAttackType = eCardAttackType_Through
		if(m_eAttackType == CardAttackType.eCardAttackType_Through)
		{
			// Through balls find enemy contacts by overlap here, since TryMove does not sweep them
			// against enemies.
			CheckThrowingEnemies();
		}
		//end
		
		//check thorwing players
		CheckThrowingPlayers();
		//end
		
		//check items
		for(int i = GameManagerBase.s_instance.m_lstItems.Count - 1; i >= 0; i--)
		{
			// No record of touched items is kept in this method, so ItemEffect runs on every frame
			// the overlap holds unless it takes the item out of the list.
			Vector3 pos = m_trans.position - GameManagerBase.s_instance.m_lstItems[i].m_v3Pos;
			
			if(MyCollision.instance.Intersect(m_polygon, GameManagerBase.s_instance.m_lstItems[i].m_polygon, pos))
			{
				SoundManager.instance.PlaySound(100056);

				GameManagerBase.s_instance.m_lstItems[i].ItemEffect();
			}
		}
		//end
		
		//check hitbox area skill cover
		CheckThrowingAreaSkill();
		//end
	}

	/// <summary>
	/// Balls the start moving.
	/// </summary>
	/// <returns>The start moving.</returns>
	/// <param name="angel">Angel.</param>
	protected IEnumerator BallStartMoving(float angel)
	{
		// A shared count of running effects and moves; this coroutine adds itself here and, at the
		// end, waits for the count to reach 0 before reporting the move over.
		++EffectAutoBase.OnSceneCount;
		
		//Main skill realease 
		if(m_bRealeaseMainSkill)
		{
			//play sound
			SoundManager.instance.StopLoopSound(100081);

			// Casting the armed main skill: the loop sound stops and the card's voice plays by
			// sex.
			if(m_eSex == CardSex.Male)
			{
				SoundManager.instance.PlaySound(m_dwMaleMainSkillSound);
			}
			else
			{
				SoundManager.instance.PlaySound(m_dwFemaleMainSkillSound);
			}

			GameManagerBase.s_instance.TotalMainSkill++;

			//Cut in screen
			string	path = string.Empty;

			m_objMainSkillGoEffect.SetActive(false);

			// The cut-in prefab is chosen by camp; a camp other than these four leaves the path
			// empty.
			if(m_eCamp == Camp.eCAMP_1)
			{
				path = "Effect/UI/GameSkill_Shu";
			}
			else if(m_eCamp == Camp.eCAMP_2)
			{
				path = "Effect/UI/GameSkill_Wei";
			}
			else if(m_eCamp == Camp.eCAMP_3)
			{
				path = "Effect/UI/GameSkill_Wu";
			}
			else if(m_eCamp == Camp.eCAMP_4)
			{
				path = "Effect/UI/GameSkill_Qun";
			}

			GameObject goUIRoot = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIRoot,
			                                         Resources.Load<GameObject>(path));
			UIItemManager	skillUI = goUIRoot.GetComponent<UIItemManager>();
			skillUI["SkillName"] = Localization.Get(m_szMainSkillName);
			Transform transBPic = (Transform)skillUI["MainPic"];
			transBPic.GetComponent<UI2DSprite>().sprite2D = HalfPicSprite;
			
			transBPic.localScale = Vector3.zero;

			// The portrait grows from the ball's UI position to a fixed spot over about 0.3 s. The
			// loop keeps going until tf reaches 1.1, so the final frame lands at Lerp's clamped
			// end.
			float	sTime = Time.time;
			float	tf = 0;
			do
			{
				transBPic.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tf);
				transBPic.localPosition = Vector3.Lerp(m_trans.position * 168.75f, new Vector3(-8f, 180f) , tf);
				yield return new WaitForEndOfFrame();
				tf = (Time.time - sTime) / 0.3f;
			}while(tf < 1.1f);
			// The cut-in stays on screen for 1.2 s before the cooldown refills, through the
			// setter, and the UI is destroyed.
			yield return new WaitForSeconds(1.2f);
			
			MainSKillCDNow = MainSkillCDMax;
			
			m_objMainSkillReadyEffect.SetActive(false);
			m_tweenHeadIconCDBG.enabled = false;
			m_transHeadIconCDBG.localScale = Vector3.one;

			GameObject.Destroy(goUIRoot);
			//End
					
			m_cUIManager.StartCoroutine(m_ieTimeInterval);
		}

		// Immediately fires before the ball starts moving, and the 0.1 s wait lets its effects
		// begin first.
		RealeaseSkill(SkillTriggerType.Immediately);

		yield return new WaitForSeconds(0.1f);

		// The attack type is swapped here for this shot; it is swapped back after the move.
		if(m_bChangeAttack)
		{
			if(m_eAttackType == CardAttackType.eCardAttackType_Through)
			{
				m_eAttackType = CardAttackType.eCardAttackType_Catapult;
			}
			else if(m_eAttackType == CardAttackType.eCardAttackType_Catapult)
			{
				m_eAttackType = CardAttackType.eCardAttackType_Through;
			}
		}

		// m_fCachedForce keeps the launch speed's size, which CheckThrowingAreaSkill uses to
		// restore speed after an earth area.
		m_v2Movement = GetBallShotSpeed(angel);
		m_fCachedForce = m_v2Movement.magnitude;
		
		/*start move while*/
		m_iPlayerMoveTimeLeft = PlayerMoveFullTime;
		// The same 500-unit step clock as FriendlyMove. With Speed 200 the clock starts at
		// passedTime 0, and from boundary index 60 (3.0 s) each step multiplies the velocity by
		// 0.8.
		while(m_iPlayerMoveTimeLeft > 0)
		{
			float	tStartTime = Time.time;
			
			yield return null;

			// While moving is paused, the frame start time is moved forward, so the paused frame's
			// time is not counted.
			if(GameManagerBase.s_instance.m_bIsPauseMoving)
			{
				tStartTime = Time.time;
			}
			else
			{
				int	fSenceLastFrame = (int)((Time.time  - tStartTime) * 10000.0f);
				
				int	passedTime = 35000 - (m_iPlayerMoveTimeLeft < 0 ? 0 : m_iPlayerMoveTimeLeft);
				int	nowTime = passedTime + fSenceLastFrame > 35000 ? 35000 : passedTime + fSenceLastFrame;
				
				/*move by calculate move time*/
				int	startIndex = passedTime / 500;
				int	endIndex = nowTime / 500;
				
				while(endIndex > startIndex)
				{
					int	tIndex = ++startIndex;
					int	tMoveTime = tIndex * 500 - passedTime;
					
					TryMove(tMoveTime * 0.0001f);

					if(tIndex >= 60)
					{
						m_v2Movement = m_v2Movement * 0.8f;
					}

					passedTime += tMoveTime;
					
					m_iPlayerMoveTimeLeft -= tMoveTime;
				}
				/*end*/
				/*last move by this fream*/
				int	ttMoveTime = nowTime - passedTime;
				
				// After this frame's last partial step, AfterMove handles overlaps once per frame,
				// then any pending speed reset is applied.
				TryMove(ttMoveTime * 0.0001f);
				
				m_iPlayerMoveTimeLeft -= ttMoveTime;
				/*end*/
				
				AfterMove();

				// Example: a value of 0.5 sets the velocity to half the launch speed for the
				// current angle, then updates the cached size.
				if(m_fResetMovement > 0)
				{
					float	nowAngel = PrisatiaSystem.CalculateAngle(m_v2Movement);

					m_v2Movement = GetBallShotSpeed(nowAngel) * m_fResetMovement;
					m_fCachedForce = m_v2Movement.magnitude;

					m_fResetMovement = 0f;
				}
			}
		}
		/*end move while*/

		//trmpory process
		if(m_eAttackType == CardAttackType.eCardAttackType_Through)
		{
			// Through balls that stop while still inside an enemy are pushed out along their
			// direction by the reported distance × 1.01, and that enemy gets its exit hit.
			for(int i = 0; i < m_lstThrowingBalls.Count; i++)
			{
				if(m_lstThrowingBalls[i] is Enemy)
				{
					Vector3 tOffset = m_trans.position - m_lstThrowingBalls[i].m_Trans.position;
					
					float 	tf;
					
					if(MyCollision.instance.CollidePush(m_polygon, m_lstThrowingBalls[i].m_Polygon, new Vector2(tOffset.x, tOffset.y), m_v2Movement.normalized, out tf))
					{
						Vector2 tPos = m_v2Movement.normalized * tf * 1.01f;
						
						m_trans.position += new Vector3(tPos.x, tPos.y);
						
						AttackEnemy(m_lstThrowingBalls[i] as Enemy, (m_lstThrowingBalls[i].m_Trans.position + m_trans.position) / 2.0f);
					}
				}
			}
			
		}

		GameObject.Destroy(m_goTrail);
		
		//can be attacked
		if(!CanBeAttacked)
		{
			// A ball made unattackable during the shot becomes attackable again once it stops.
			CanBeAttacked = true;
		}

		//on ball move end
		RealeaseSkill(SkillTriggerType.AfterMove);

		// The backing field is cleared directly, so the setter's sound, label and tween changes do
		// not run again; the release effect and the timer are ended by hand.
		if(RealeaseMainSkill)
		{
			m_bRealeaseMainSkill = false;

			GameObject.Destroy(m_goRealeaseEffect);
			
			m_cUIManager.StopCoroutine(m_ieTimeInterval);
		}
		//End
		m_lstThrowingBalls.Clear();
		// The contact lists are cleared only after the AfterMove trigger, so skills fired by that
		// trigger still see this move's targets.
		m_lstThrowingAreaSkill.Clear();	//it must be clear at last
		m_lstLastSkillTargets.Clear();
		m_lstAttackedEnemy.Clear();

		// Restores the attack type swapped before the move and uses up the flag.
		if(m_bChangeAttack)
		{
			if(m_eAttackType == CardAttackType.eCardAttackType_Through)
			{
				m_eAttackType = CardAttackType.eCardAttackType_Catapult;
			}
			else if(m_eAttackType == CardAttackType.eCardAttackType_Catapult)
			{
				m_eAttackType = CardAttackType.eCardAttackType_Through;
			}

			m_bChangeAttack = false;
		}

		// These two ignore flags last for one shot only.
		if(m_bIgnoreAll)
		{
			m_bIgnoreAll = false;
		}

		if(m_bMianCeZhiCe)
		{
			m_bMianCeZhiCe = false;
		}

		--EffectAutoBase.OnSceneCount;

		// The callback waits until every effect counted in OnSceneCount has finished.
		while(EffectAutoBase.OnSceneCount > 0)
		{
			yield return null;
		}

		//inovke player move end command
		if(GameManagerBase.s_instance.NowPlayer == this && onBallMoveOver != null)
		{
			// The move-over callback runs only if this player is still the current one, so a ball
			// launched as someone else's target never ends the turn.
			onBallMoveOver(this, null);
		}
	}
	#endregion

	#region 点击区域
	/// <summary>
	/// Toggles arming of the main skill, but only while input is allowed, this ball is the one
	/// being moved, and the cooldown is 0.
	/// </summary>
	public void OnHeadIconClick()
	{
		//approach main skill CD time is 0, can be click
		if(GameManagerBase.s_instance.m_bCanMove && m_bIsNowBall && MainSKillCDNow == 0)
		{
			RealeaseMainSkill = !RealeaseMainSkill;
		}
	}
	
	/// <summary>
	/// Blocks moving while a press is being timed, and starts only one long-press check at a time.
	/// </summary>
	public void OnHeadIconPress()
	{
		//input is in effective time, start check long pressing
		if(GameManagerBase.s_instance.m_bCanMove && m_ieLongPress == null)
		{
			GameManagerBase.s_instance.m_bCanMove = false;

			m_ieLongPress = CheckLongPress(UICamera.currentTouch);
			m_uIManager.StartCoroutine(m_ieLongPress);
		}
	}
	
	/// <summary>
	/// Releasing before the check finishes restores moving and cancels the check; the card detail
	/// view is hidden in every case.
	/// </summary>
	public void OnHeadIconRelease()
	{
		//long press effective
		if(m_ieLongPress != null)
		{
			//resume ball move
			GameManagerBase.s_instance.m_bCanMove = true;

			m_uIManager.StopCoroutine(m_ieLongPress);
			m_ieLongPress = null;
		}

		GameManagerBase.s_instance.InvisibleCardDetaiView();
	}

	//check is long press
	IEnumerator CheckLongPress(UICamera.MouseOrTouch touch)
	{
		// A press counts as long after 0.5 s, and only if the touch has moved less than 2 on both
		// axes.
		yield return new WaitForSeconds(0.5f);

		//long press animation start, if press action is right
		if(touch.totalDelta.x < 2f && touch.totalDelta.y < 2f)
		{
			GameManagerBase.s_instance.VisibleCardDetailView(m_playerCard);
		}
		//cancel long press
		else
		{
			// A press that moved too far is not a long press, so moving is allowed again here.
			GameManagerBase.s_instance.m_bCanMove = true;
		}

		// Cleared in both branches, so a later release does not try to stop this finished check.
		m_ieLongPress = null;
	}
	#endregion
}
