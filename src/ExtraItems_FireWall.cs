/*
 * Fire wall item tied to a WallDefine side with an attack value. It sets no polygon or centre.
 */
using UnityEngine;

public class ExtraItems_FireWall : ExtraItems 
{
	public uint m_dwAttack;
	public WallDefine m_eWall;

	public ExtraItems_FireWall(GameObject _obj,uint _round,uint _att,WallDefine _wall)
    {
		m_eType = ExtraItemType.FireWall;
		m_objEffect = _obj;

		m_dwRoundLeft = _round;
		m_dwAttack = _att;
		m_eWall = _wall;
    }
}
