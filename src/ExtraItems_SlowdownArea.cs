/*
 * Slow-down area item with shape, centre and effect, and a round count fixed at 9999.
 */
using UnityEngine;

public class ExtraItems_SlowdownArea : ExtraItems 
{
	public ExtraItems_SlowdownArea(Polygon2 _poly,Vector2 _center,GameObject _obj)
    {
		m_eType = ExtraItemType.SlowdownArea;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;
		m_dwRoundLeft = 9999;
    }

}
