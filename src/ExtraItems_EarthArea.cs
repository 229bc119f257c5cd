/*
 * Earth area item that only stores its polygon, centre, effect object and round count.
 */
using UnityEngine;

public class ExtraItems_EarthArea : ExtraItems 
{
	public ExtraItems_EarthArea(Polygon2 _poly,Vector2 _center,GameObject _obj,uint _round)
    {
		m_eType = ExtraItemType.EarthArea;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;
		m_dwRoundLeft = _round;
    }
}
