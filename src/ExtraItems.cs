/*
 * Base for area items placed on the field. It holds their shape, centre, effect object and rounds
 * left. Setting RoundLeft to 0 destroys the effect object at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public abstract class ExtraItems 
{
	public ExtraItemType m_eType;
	public Polygon2 m_polygon;
	public Vector2 m_v2CenterPos;
	public GameObject m_objEffect;

	protected uint m_dwRoundLeft;

	protected ExtraItems()
	{
	}

	public uint RoundLeft
	{
		get
		{
			return m_dwRoundLeft;
		}
		set
		{
			m_dwRoundLeft = value;

			if(value == 0)
			{
				GameManagerBase.s_instance.m_uiManager.StartCoroutine( DisposeEffect() );
			}
		}
	}

	public IEnumerator DisposeEffect()
	{
		yield return new WaitForEndOfFrame();

		if(m_objEffect)
		{
			Object.Destroy(m_objEffect);
		}
	}
}
