using System;

/// <summary>
/// One enemy formation (Formation table): the slot count followed by each slot's position id and
/// grid type.
/// </summary>
public class StaticFormation
{
	public ushort m_id;
	public int m_singleFormationCount;
	public StaticSingleFormation[] m_singleFomations;

	public StaticFormation(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_singleFormationCount = data.Pull(m_singleFormationCount);
		m_singleFomations = new StaticSingleFormation[m_singleFormationCount];
		for (int i = 0; i < m_singleFormationCount; i++)
		{
			m_singleFomations[i] = new StaticSingleFormation(data);
		}
	}
}
