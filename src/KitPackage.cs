/*
 * Drives one page of a looping horizontal carousel. When the page's world x passes ±0.568, it
 * jumps 1000 local units to the other end, renames itself after its new slot and reports that
 * index. It also scales and layers itself by its distance from the centre. It runs in edit mode
 * too, and only recomputes when its x has moved.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class KitPackage : MonoBehaviour
{
	private Transform m_trans;
	private UIPanel m_panel;

	public Action<int, bool> m_OnPosChange;

	/// <summary>
	/// Starts out of range so the first Update always recomputes.
	/// </summary>
	private float cachedX = -10;

	private void Start()
	{
		m_trans = transform;
		// Slot name from local x in 200-unit steps: -400 gives 0 and 0 gives 2.
		m_trans.name = (((int)m_trans.localPosition.x + 400) / 200).ToString();
		m_panel = GetComponent<UIPanel>();
	}
	

	private void Update()
	{
		if (cachedX != m_trans.position.x)
		{
			if (m_trans.position.x <= -0.568f)
			{
				m_trans.localPosition += new Vector3(1000, 0);
				int index = (int)m_trans.localPosition.x / 200;
			    m_trans.name = index.ToString();
			    if (m_OnPosChange != null)
			    {
			        m_OnPosChange(index, false);
			    }
			}
			else if (m_trans.position.x >= 0.568f)
			{
				m_trans.localPosition -= new Vector3(1000, 0);
				int index = (int)m_trans.localPosition.x / 200;
			    m_trans.name = index.ToString();
			    if (m_OnPosChange != null)
			    {
			        m_OnPosChange(index, true);
			    }
			}

            // Scale falls as 1 - 0.9·|x| and is clamped at 0.4, so x = 0.2 gives 0.82 and depth
            // 13. Pages nearer the centre get a higher depth.
            float dis = Mathf.Abs(m_trans.position.x) * 3;
			float scale = 1 - dis * 0.3f;
            scale = scale < 0.4f ? 0.4f : scale;
			m_trans.localScale = new Vector3(scale, scale, 1);

            if (scale < 0.625f)
            {
                m_panel.depth = 11;
            }
            else if (scale < 0.8125f)
            {
                m_panel.depth = 12;
            }
            else if (scale < 0.85f)
            {
                m_panel.depth = 13;
            }
            else
            {
                m_panel.depth = 15;
            }

			cachedX = m_trans.position.x;
		}
	}
}
