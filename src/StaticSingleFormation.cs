using System;

/// <summary>
/// One slot of a StaticFormation: where the enemy stands and what kind of grid it is.
/// </summary>
public class StaticSingleFormation
{
	public uint m_positionId;
	public SingleGridType m_gridType;

	public StaticSingleFormation(DataRow data)
	{
		m_positionId = data.Pull(m_positionId);
		m_gridType = data.Pull(m_gridType);
	}
}
