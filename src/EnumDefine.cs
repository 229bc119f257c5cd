/*
 * Declares the enums and the single delegate type used as shared vocabulary for scenes, cards,
 * items, camps, guides, UI state and message settings. Unless a value is given, each member counts
 * up from the one before it, starting at 0. Several enums begin with a None member and end with a
 * Max member that equals the number of members before it. GuideInfo and MessageSettingFlag are bit
 * flags with power-of-two values, so their members combine with OR and are tested with AND. The
 * using directive supplies FlagsAttribute.
 */
using System;

public enum BattleSceneType
{
	None,
	NormalBattle,
	SourceBattle,
	BiographyBattle,
	ActivityBattle,
	NoviceBattle,
	GuoGuanZhanJiangBattle,
	/// <summary>
	/// Max equals 7 here, the count of the members before it.
	/// </summary>
	Max
}

public enum ChapterType
{
	eChapterType_None,
	eChapterType_Normal,
	eChapterType_Legend,
	eChapterType_Activity
}

public enum Camp
{
	/// <summary>
	/// Because NONE is -1, the remaining members take 0 through 5: ALL is 0, eCAMP_1 to eCAMP_4 are
	/// 1 to 4, and MAX is 5.
	/// </summary>
	eCAMP_NONE = -1,
	eCAMP_ALL,
	eCAMP_1,
	eCAMP_2,
	eCAMP_3,
	eCAMP_4,
	eCAMP_MAX
}

public enum PVPSpeed
{
	Speed_None,
	Speed_X1,
	Speed_X2,
	Speed_X3
}

public enum CaptainSkillAttributeType
{
	None,
	Attack,
	Speed,
	HP,
	Critical,
	CriticalValue,
	Block,
	BlockValue
}

public enum ItemType
{
	eItemType_None,
	eItemType_Equip,
	eItemType_Armssymbol,
	eItemType_Material,
	eItemType_Diamond,
	eItemType_Money,
	eItemType_NormalSoul,
	eItemType_SpecialSoul,
	eItemType_Energy,
	eItemType_CardExp,
	eItemType_Attribute,
	eItemType_Max
}

public enum CardBaseType
{
	None,
	NormalCard,
	MoneyCard,
	ExpCard,
	SourceCard,
	Max
}

public enum CardType
{
	eCardType_None,
	eCardType_Attack,
	eCardType_Speed,
	eCardType_Normal,
	eCardType_Schemer,
	eCardType_Max
}

public enum CardSex
{
	None,
	Male,
	Female
}

public enum NeedMaterialType
{
	eNeedMaterialType_None,
	eNeedMaterialType_Intensify,
	eNeedMaterialType_Advance,
	eNeedMaterialType_Material,
	eNeedMaterialType_Evolve,
	eNeedMaterialType_Max
}

public enum CardAttackType
{
	eCardAttackType_None,
	eCardAttackType_Catapult,
	eCardAttackType_Through,
	eCardAttackType_Max
}

/// <summary>
/// The byte backing limits the values to 0..255. The four members here use 0..3.
/// </summary>
public enum PVPItemType : byte
{
	none,
	attack,
	power,
	hp
}

public enum OverBattleType : byte
{
	eOverBattleType_None,
	eOverBattleType_OneStar,
	eOverBattleType_TwoStar,
	eOverBattleType_AllStar
}

public enum GameTipType
{
	NONE,
	GAME_TIP_LOADING,
	GAME_TIP_WIN,
	GAME_TIP_FAILED
}

public enum HudTextColor
{
	White,
	Red,
	Green,
	Black
}

public enum CollideDefine
{
	Enemy,
	WallUP,
	WallRIGHT,
	WallBUTTOM,
	WallLEFT,
	AreaSkill
}

public enum GeneralsSortType
{
	None,
	SelectGenerals,
	SellGenerals,
	ComposeGenerals,
	LineUp
}

public enum BtnUnlockFunction
{
	None,
	CardLevelUp,
	CardRankUp,
	CardIntensify,
	CardEquip,
	InGameKit,
	Fuben,
	PVP,
	BlackMarket,
	Guoguanzhanjiang
}

[Flags]
public enum GuideInfo : long
{
	CardLevelUp = 1L,
	CardRankUp = 2L,
	JunShiFu = 4L,
	Intensify = 8L,
	InGameKit = 16L,
	JiLueFu = 32L,
	FuBen = 64L,
	PVP = 128L,
	BlackMarket = 256L,
	GuoGuanZhanJiang = 512L,
	XiLian = 1024L
}

public enum GuideFlowCheckType
{
	None,
	ExpGreater,
	ExpLess,
	FormationPosNull,
	CardNum,
	ALlCardExpEqual,
	AllCardIntensify,
	GuideInfoState,
	IsNewPlayer,
	BattleSceneID,
	GameState
}

public enum GuideOtherType
{
	None,
	WaitForServer,
	WaitForClient,
	BattleStep,
	ShowFirstInfo,
	EnterGuideBattle,
	ShowNickName,
	Unlockbtn,
	MoveObject
}

public enum MarketPageType
{
	None,
	Diamond,
	VIP
}

public enum GameUIState
{
	LoginScene,
	MenuScene,
	InGameScene,
	PVPScene
}

[Flags]
public enum MessageSettingFlag : byte
{
	NONE = 0,
	ISCOMPRESSED = 1,
	ISENCRYPTED = 2,
	ISRESENTED = 4
}

public enum EVERSION_RESULTCODE
{
	/// <summary>
	/// SUCCESS is 0 and FAILED is 1.
	/// </summary>
	RC_GATE_SERVERCLIENT_VERSION_SUCCESS,
	RC_GATE_SERVERCLIENT_VERSION_FAILED
}

public enum GameItemType
{
	SmallHP,
	MidHP,
	LargeHp,
	Attack,
	Speed,
	SingleCD,
	TotalCD,
	SingleTracker,
	TotalTracker
}

public enum ExtraItemType
{
	JuMaZhuang,
	Shield,
	FireWall,
	SlowdownArea,
	PoisonArea,
	FireArea,
	EarthArea
}

public enum LineUpType
{
	LineUpType_None,
	LineUpType_Pve,
	LineUpType_Pvp,
	LineUpType_Vs
}

/// <summary>
/// A handler that takes one byte as its only argument.
/// </summary>
public delegate void MessageReceiveSingleByte(byte b);

public enum ItemBagShowType
{
	ALL,
	BINGFU,
	JINNANG,
	CANUSED,
	LEVELUP,
	JIANGHUN
}
