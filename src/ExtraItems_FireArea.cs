/*
 * Fire area item that stores the usual area fields plus an attack value in m_dwAttack.
 */
using UnityEngine;

public class ExtraItems_FireArea : ExtraItems 
{
	public uint m_dwAttack;
	public ExtraItems_FireArea(Polygon2 _poly,Vector2 _center,GameObject _obj,uint _round,uint _att)
    {
		m_eType = ExtraItemType.FireArea;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;
		m_dwRoundLeft = _round;
		m_dwAttack = _att;
    }
}
