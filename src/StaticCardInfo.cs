/*
 * Reads one card row into public fields, one column after another in declaration order, through
 * DataRow.Pull. The constructor is the only logic: it keeps no state beyond the fields and checks
 * no range. The fields are either uint or ushort, and the card name is the single text column.
 */
using System;

/// <summary>
/// One card (CardInfo table). Stats are the level-1 base and the per-level growth that the
/// Formula script turns into a card's stats; speed, critical and block are in hundredths.
/// </summary>
public class StaticCardInfo
{
	public uint m_id;
	public string m_szCardName;
	public StarType m_eStarType;
	public CardType m_eCardType;
	public ArmType m_eArmType;
	public Camp m_eCamp;
	public CardSex m_eSex;
	public CardAttackType m_eCardAttackType;
	public uint m_dwNextId;
	public uint m_dwHeadTextureID;
	public uint m_dwMainTextureID;
	public uint m_dwBattleTextureID;
	public uint m_dwBaseHP;
	public ushort m_wHPGrowUp;
	public uint m_dwBaseAttack;
	public ushort m_wAttackGrowUp;
	public uint m_dwBaseSpeed;
	public ushort m_wSpeedGrowUp;
	/// <summary>
	/// A ratio in hundredths, so a stored 1500 means 15.00; its growth below is in the same unit.
	/// </summary>
	public ushort m_wBaseCriticalRatio;
	public ushort m_wCriticalRatioGrowUp;
	public ushort m_wBaseBlockRatio;
	public ushort m_wBlockRatioGrowUp;
	public ushort m_wCriticalValue;
	public ushort m_wBlockValue;
	public uint m_dwAssistSkillID;
	public uint m_dwCaptainSkillID;
	public uint m_dwPassivitySkillID;
	public uint m_dwUniqueSkillID;
	public uint m_dwSpecialSoulCode;
	public ushort m_wSpecialSoulNum;
	/// <summary>
	/// Caps on added attributes: the HP, attack and speed caps are uint like their base values,
	/// while the two ratio caps are ushort like the ratios.
	/// </summary>
	public uint m_dwMaxHPAppendAttrValue;
	public uint m_dwMaxAttackAppendAttrValue;
	public uint m_dwMaxSpeedAppendAttrValue;
	public ushort m_wMaxCriticalAppendAttrRatio;
	public ushort m_wMaxBlockAppendAttrRatio;

	public StaticCardInfo(DataRow data)
	{
		// No column is named, so values come by position; the order of these calls must match the
		// table's column order or every later field is misread.
		m_id = data.Pull(m_id);
		// The name is the only text column and takes the Pull overload with no argument.
		m_szCardName = data.Pull();
		m_eStarType = data.Pull(m_eStarType);
		m_eCardType = data.Pull(m_eCardType);
		m_eArmType = data.Pull(m_eArmType);
		m_eCamp = data.Pull(m_eCamp);
		m_eSex = data.Pull(m_eSex);
		m_eCardAttackType = data.Pull(m_eCardAttackType);
		m_dwNextId = data.Pull(m_dwNextId);
		m_dwHeadTextureID = data.Pull(m_dwHeadTextureID);
		m_dwMainTextureID = data.Pull(m_dwMainTextureID);
		m_dwBattleTextureID = data.Pull(m_dwBattleTextureID);
		m_dwBaseHP = data.Pull(m_dwBaseHP);
		m_wHPGrowUp = data.Pull(m_wHPGrowUp);
		m_dwBaseAttack = data.Pull(m_dwBaseAttack);
		m_wAttackGrowUp = data.Pull(m_wAttackGrowUp);
		m_dwBaseSpeed = data.Pull(m_dwBaseSpeed);
		m_wSpeedGrowUp = data.Pull(m_wSpeedGrowUp);
		m_wBaseCriticalRatio = data.Pull(m_wBaseCriticalRatio);
		m_wCriticalRatioGrowUp = data.Pull(m_wCriticalRatioGrowUp);
		m_wBaseBlockRatio = data.Pull(m_wBaseBlockRatio);
		m_wBlockRatioGrowUp = data.Pull(m_wBlockRatioGrowUp);
		m_wCriticalValue = data.Pull(m_wCriticalValue);
		m_wBlockValue = data.Pull(m_wBlockValue);
		m_dwAssistSkillID = data.Pull(m_dwAssistSkillID);
		m_dwCaptainSkillID = data.Pull(m_dwCaptainSkillID);
		m_dwPassivitySkillID = data.Pull(m_dwPassivitySkillID);
		m_dwUniqueSkillID = data.Pull(m_dwUniqueSkillID);
		m_dwSpecialSoulCode = data.Pull(m_dwSpecialSoulCode);
		m_wSpecialSoulNum = data.Pull(m_wSpecialSoulNum);
		m_dwMaxHPAppendAttrValue = data.Pull(m_dwMaxHPAppendAttrValue);
		m_dwMaxAttackAppendAttrValue = data.Pull(m_dwMaxAttackAppendAttrValue);
		m_dwMaxSpeedAppendAttrValue = data.Pull(m_dwMaxSpeedAppendAttrValue);
		m_wMaxCriticalAppendAttrRatio = data.Pull(m_wMaxCriticalAppendAttrRatio);
		m_wMaxBlockAppendAttrRatio = data.Pull(m_wMaxBlockAppendAttrRatio);
	}
}
