/*
 * Base for pickup items. The constructor gives each one an 80-size polygon and a random spot on
 * the field border. Subclasses create the object through ShowItem and supply ShowItemEffect.
 * ItemEffect destroys the object and removes it from the manager's list before the effect
 * coroutine starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class GameItem
{
	public Polygon2			m_polygon;
	public Vector3			m_v3Pos;
	public GameObject       m_objItem;

	public GameItemType 	m_eItemType;

	protected uint			m_dwLiveRound;

	public GameItem()
	{
		m_polygon = new Polygon2(80);
		RandomItemPos();
	}

	public virtual void ItemEffect()
	{
		DisposeItem();
		GameManagerBase.s_instance.m_uiManager.StartCoroutine( ShowItemEffect() );
	}

	public virtual void RoundChange()
	{
		m_dwLiveRound++;
	}

	public abstract IEnumerator ShowItemEffect();
	
	public virtual void DisposeItem()
	{
		Object.Destroy(m_objItem);
		GameManagerBase.s_instance.m_lstItems.Remove(this);
	}

	/// <summary>
	/// Picks one of four sides with equal chance, since the integer Random.Range excludes 4. On the
	/// left or right side, x is -2.6 or 2.6 and y is between -2.4 and 3.8. On the top or bottom
	/// side, y is 3.8 or -2.4 and x is between -2.6 and 2.6.
	/// </summary>
	protected virtual void RandomItemPos()
	{
		int randomIndex = Random.Range(0,4);
		if(randomIndex == 0)
		{
			m_v3Pos = new Vector3(-2.6f,Random.Range(-2.4f,3.8f));
		}
		else if(randomIndex == 1)
		{
			m_v3Pos = new Vector3(Random.Range(-2.6f,2.6f),3.8f);
		}
		else if(randomIndex == 2)
		{
			m_v3Pos = new Vector3(2.6f,Random.Range(-2.4f,3.8f));
		}
		else
		{
			m_v3Pos = new Vector3(Random.Range(-2.6f,2.6f),-2.4f);
		}
	}


	protected virtual void ShowItem(string path)
	{
		m_objItem = Object.Instantiate(Resources.Load<GameObject>(path),m_v3Pos,Quaternion.identity) as GameObject;
		m_objItem.transform.parent = GameManagerBase.s_instance.m_transItemRoot;
	}
}
