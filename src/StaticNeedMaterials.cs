using System;

/// <summary>
/// One materials rule (NeedMaterials table); the meaning of the six arguments depends on the
/// type: Intensify is star, card id, intensify/10+1, item id, item count, money; Advance is star,
/// ArmType, item id, item count; Material is target item, source item, source count; Evolve is
/// item id, count. m_nItemID and m_nNum name the item id and count of an Advance row.
/// </summary>
public class StaticNeedMaterials
{
	public NeedMaterialType m_type;
	public int m_arg1;
	public int m_arg2;
	public int m_arg3;
	public int m_arg4;
	public int m_arg5;
	public int m_arg6;

	public StaticNeedMaterials(DataRow data)
	{
		m_type = data.Pull(m_type);
		m_arg1 = data.Pull(m_arg1);
		m_arg2 = data.Pull(m_arg2);
		m_arg3 = data.Pull(m_arg3);
		m_arg4 = data.Pull(m_arg4);
		m_arg5 = data.Pull(m_arg5);
		m_arg6 = data.Pull(m_arg6);
	}

	public int m_nItemID
	{
		get { return m_arg3; }
	}

	public int m_nNum
	{
		get { return m_arg4; }
	}
}
