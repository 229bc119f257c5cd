using System;

/// <summary>
/// One skill (Skill table): name, description, cooldown (999 = passive), icon and voices, then the
/// sub-skill count followed by that many sub-skills of ten cells each (see StaticSubSkill).
/// </summary>
public class StaticSkill
{
	public uint m_dwID;
	public string m_szName;
	public string m_szDescription;
	public ushort m_bySkillCD;
	public uint m_dwTextureID;
	public uint m_dwMaleSound;
	public uint m_dwFemaleSound;
	public StaticSubSkill[] m_cSubSkills;

	public StaticSkill(DataRow data)
	{
		m_dwID = data.Pull(m_dwID);
		m_szName = data.Pull();
		m_szDescription = data.Pull();
		m_bySkillCD = data.Pull(m_bySkillCD);
		m_dwTextureID = data.Pull(m_dwTextureID);
		m_dwMaleSound = data.Pull(m_dwMaleSound);
		m_dwFemaleSound = data.Pull(m_dwFemaleSound);
		int iCount = data.Pull(0);
		m_cSubSkills = new StaticSubSkill[iCount];
		for (int i = 0; i < iCount; i++)
		{
			m_cSubSkills[i] = new StaticSubSkill(data);
		}
	}
}
