using System;

/// <summary>
/// One step of a tutorial flow (GuideInfo table); the three parameters depend on the step type.
/// </summary>
public class StaticGuideInfo
{
	public byte m_bFlowID;
	public SingleGuideType m_eGuideType;
	public string m_szParam1;
	public string m_szParam2;
	public string m_szParam3;

	public StaticGuideInfo(DataRow data)
	{
		m_bFlowID = data.Pull(m_bFlowID);
		m_eGuideType = data.Pull(m_eGuideType);
		m_szParam1 = data.Pull();
		m_szParam2 = data.Pull();
		m_szParam3 = data.Pull();
	}
}
