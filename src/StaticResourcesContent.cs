using System;

/// <summary>
/// One resource bundle entry (ResourcesContent table); only its id is read.
/// </summary>
public class StaticResourcesContent
{
	public ushort m_id;

	public StaticResourcesContent(DataRow data)
	{
		m_id = data.Pull(m_id);
	}
}
