using System;

/// <summary>
/// A sound (AudioResource table): its id and the name it loads by under sound/.
/// </summary>
public class StaticAudioResource
{
	public uint m_id;
	public string m_szResourceName;

	public StaticAudioResource(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_szResourceName = data.Pull();
	}
}
