using System;

/// <summary>
/// A player-level range and the head picture shown for it (headlv table); both bounds inclusive.
/// </summary>
public class StaticPlayerIcon
{
	public byte m_dwMinLevel;
	public byte M_dwMaxLevel;
	public uint m_dwTextureID;

	public StaticPlayerIcon(DataRow data)
	{
		m_dwMinLevel = data.Pull(m_dwMinLevel);
		M_dwMaxLevel = data.Pull(M_dwMaxLevel);
		m_dwTextureID = data.Pull(m_dwTextureID);
	}
}
