using System;

/// <summary>
/// One tip (Tips table): when it shows and its localization key.
/// </summary>
public class StaticGameTips
{
	public GameTipType m_eType;
	public string m_szTipDescription;

	public StaticGameTips(DataRow data)
	{
		m_eType = data.Pull(m_eType);
		m_szTipDescription = data.Pull();
	}
}
