/*
 * Reads one stage row into public fields, one column after another in declaration order, and
 * checks no value. GateConnection looks stages up by m_id. It rejects entering or sweeping when
 * the player's current energy is below m_energyCost and subtracts that cost on success. It also
 * compares m_battleType to tell a GuoGuanZhanJiang or novice stage from a normal one.
 */
using System;

/// <summary>
/// One stage (BattleScene table): its chapter, type, cost, pictures and the conditions of its
/// second and third star.
/// </summary>
public class StaticBattleScene
{
	public ushort m_id;
	public BattleSceneType m_battleType;
	public ushort m_chapterId;
	public ushort m_nextBattleId;
	public uint m_biographyCardId;
	public byte m_byBattleDifficulty;
	public ushort m_energyCost;
	public string m_description;
	public uint m_textureSourceId;
	public uint m_FirstMaptextureSourceId;
	public eBattleStarType m_eStar2Type;
	public ushort m_wStar2Param;
	public eBattleStarType m_eStar3Type;
	public ushort m_wStar3Param;

	public StaticBattleScene(DataRow data)
	{
		// No column is named in these calls, so each value comes from its place in the row; keep
		// this order in step with the table or every later field shifts.
		m_id = data.Pull(m_id);
		m_battleType = data.Pull(m_battleType);
		m_chapterId = data.Pull(m_chapterId);
		m_nextBattleId = data.Pull(m_nextBattleId);
		m_biographyCardId = data.Pull(m_biographyCardId);
		m_byBattleDifficulty = data.Pull(m_byBattleDifficulty);
		m_energyCost = data.Pull(m_energyCost);
		// The text column uses the Pull overload that takes no argument, unlike the numeric and
		// enum columns around it.
		m_description = data.Pull();
		m_textureSourceId = data.Pull(m_textureSourceId);
		m_FirstMaptextureSourceId = data.Pull(m_FirstMaptextureSourceId);
		m_eStar2Type = data.Pull(m_eStar2Type);
		m_wStar2Param = data.Pull(m_wStar2Param);
		m_eStar3Type = data.Pull(m_eStar3Type);
		m_wStar3Param = data.Pull(m_wStar3Param);
	}
}
