using System;

/// <summary>
/// One enemy (NPCInfo table) with its three skill slots; a skill id of 0 is an empty slot.
/// </summary>
public class StaticNPCInfo
{
	public const int MAX_SKILL_NUM = 3;

	public uint m_id;
	public uint m_dwHP;
	public uint m_dwAttack;
	public ArmType m_eArmType;
	public Camp m_eCamp;
	public CardSex m_eSex;
	public uint m_dwBattleID;
	public uint m_dwHeadTextureID;
	public uint[] m_arrSkillID = new uint[MAX_SKILL_NUM];

	public StaticNPCInfo(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_dwHP = data.Pull(m_dwHP);
		m_dwAttack = data.Pull(m_dwAttack);
		m_eArmType = data.Pull(m_eArmType);
		m_eCamp = data.Pull(m_eCamp);
		m_eSex = data.Pull(m_eSex);
		m_dwBattleID = data.Pull(m_dwBattleID);
		m_dwHeadTextureID = data.Pull(m_dwHeadTextureID);
		for (int i = 0; i < MAX_SKILL_NUM; i++)
		{
			m_arrSkillID[i] = data.Pull(m_arrSkillID[i]);
		}
	}
}
