using System;

/// <summary>
/// One start condition of a tutorial flow (GuideFlow table).
/// </summary>
public class StaticFlowInfo
{
	public byte m_FlowID;
	public GuideFlowCheckType m_eFlowType;
	public int m_iParam;

	public StaticFlowInfo(DataRow data)
	{
		m_FlowID = data.Pull(m_FlowID);
		m_eFlowType = data.Pull(m_eFlowType);
		m_iParam = data.Pull(m_iParam);
	}
}
