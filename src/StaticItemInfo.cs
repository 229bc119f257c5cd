using System;

/// <summary>
/// One item (ItemInfo table). The six arguments depend on the type (see PlayerSingleItem and
/// PlayerSingleEquip); a kit's m_arg1 is its strategy cost and m_attachSkillId its skill.
/// </summary>
public class StaticItemInfo
{
	public uint m_id;
	public string m_itemName;
	public string m_description;
	public ItemType m_itemType;
	public uint m_iconTextureId;
	public uint m_imageTextureId;
	public uint m_attachSkillId;
	public int m_arg1;
	public int m_arg2;
	public int m_arg3;
	public int m_arg4;
	public int m_arg5;
	public int m_arg6;

	public StaticItemInfo(DataRow data)
	{
		m_id = data.Pull(m_id);
		m_itemName = data.Pull();
		m_description = data.Pull();
		m_itemType = data.Pull(m_itemType);
		m_iconTextureId = data.Pull(m_iconTextureId);
		m_imageTextureId = data.Pull(m_imageTextureId);
		m_attachSkillId = data.Pull(m_attachSkillId);
		m_arg1 = data.Pull(m_arg1);
		m_arg2 = data.Pull(m_arg2);
		m_arg3 = data.Pull(m_arg3);
		m_arg4 = data.Pull(m_arg4);
		m_arg5 = data.Pull(m_arg5);
		m_arg6 = data.Pull(m_arg6);
	}
}
