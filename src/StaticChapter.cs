using System;

/// <summary>
/// One chapter (Chapter table): name, description and picture.
/// </summary>
public class StaticChapter
{
	public ushort m_id;
	public string m_chapterName;
	public string m_description;
	public uint m_textureSourceId;

	public StaticChapter(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_chapterName = data.Pull();
		m_description = data.Pull();
		m_textureSourceId = data.Pull(m_textureSourceId);
	}
}
