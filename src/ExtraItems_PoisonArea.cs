/*
 * Poison area item with a signed attack value and a buff length in rounds. Each instance gets a
 * fresh Guid, so two areas with equal fields still differ by m_id.
 */
using UnityEngine;
using System;

public class ExtraItems_PoisonArea : ExtraItems 
{
	public int m_iAttack;

	public uint m_dwBuffRound;

	public Guid m_id;
	public ExtraItems_PoisonArea(Polygon2 _poly,Vector2 _center,GameObject _obj,uint _round,int _att,uint _buffRound)
    {
		m_eType = ExtraItemType.PoisonArea;
		m_polygon = _poly;
		m_v2CenterPos = _center;
		m_objEffect = _obj;
		m_dwRoundLeft = _round;
		m_iAttack = _att;
		m_id = Guid.NewGuid();
		m_dwBuffRound = _buffRound;
    }
}
