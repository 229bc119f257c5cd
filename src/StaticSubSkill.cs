using System;

/// <summary>
/// One effect of a StaticSkill, read from the skill's row: type, trigger, value type and value (an
/// absolute amount or ten-thousandths), the effect and hit-effect resources (0 = none), the camera
/// reaction, and three arguments whose meaning depends on the type (counts, or enum member names).
/// </summary>
public class StaticSubSkill
{
	public SkillType m_eType;
	public SkillTriggerType m_eTrigger;
	public SkillValueType m_eValueType;
	public int m_dwValue;
	public uint m_dwSkillEffect;
	public uint m_dwSkillUnderAttEffect;
	public SkillUnderAttackCameraType m_eCameraType;
	public string arg1;
	public string arg2;
	public string arg3;

	public StaticSubSkill(DataRow data)
	{
		m_eType = data.Pull(m_eType);
		m_eTrigger = data.Pull(m_eTrigger);
		m_eValueType = data.Pull(m_eValueType);
		m_dwValue = data.Pull(m_dwValue);
		m_dwSkillEffect = data.Pull(m_dwSkillEffect);
		m_dwSkillUnderAttEffect = data.Pull(m_dwSkillUnderAttEffect);
		m_eCameraType = data.Pull(m_eCameraType);
		arg1 = data.Pull();
		arg2 = data.Pull();
		arg3 = data.Pull();
	}
}
