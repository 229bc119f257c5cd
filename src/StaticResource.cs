using System;

/// <summary>
/// A picture or effect (Resource table): its id and the name it loads by.
/// </summary>
public class StaticResource
{
	public uint m_id;
	public string m_szResourceName;

	public StaticResource(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_szResourceName = data.Pull();
	}
}
