/*
 * Applies the chosen sort layer and sort order to this object's particle renderer at start. Each
 * frame it puts them back if the renderer's layer ID no longer matches the selected enum value.
 * The enum's integer value is used directly as the sorting layer ID, and ExecuteInEditMode makes
 * this run in the editor too.
 */
using UnityEngine;

/// <summary>
/// 此脚本用于调整粒子的渲染层级
/// </summary>
[ExecuteInEditMode]
public class EffectLayer : MonoBehaviour {

	public enum SortLayer{
		/// <summary>
		/// 默认--相当于最下层
		/// </summary>
		DeFault = 0,

		/// <summary>
		/// 最低层 -- 相当于在背景下面 你可以用此层级做一些背景辉光(暂定)
		/// </summary>
		Effect_Back = 1,

		/// <summary>
		/// 背景层 -- 相当于Background层级 
		/// </summary>
		BackGround = 2,

		/// <summary>
		/// 敌人的球层
		/// </summary>
		EnemyBall = 3,

		/// <summary>
		/// 玩家的球层
		/// </summary>
		PlayerBall = 4,

		/// <summary>
		/// 特效层 -- 最上层
		/// </summary>
		Effect_Front = 5,
	}

	/// <summary>
	/// 排序图层.
	/// </summary>
	public SortLayer sortLayer = 0;

	/// <summary>
	/// 排序顺序.
	/// </summary>
	public int sortOrder = 0;

	private Renderer m_tRender = null;

	private Renderer m_TRender{
		get{
			if(m_tRender == null){
				// The renderer is looked up on first access and cached, so later calls reuse it
				// unless the reference becomes null.
				m_tRender = particleSystem.renderer;
			}
			return m_tRender;
		}
	}

	void Start () {
		m_TRender.sortingLayerID = (int)sortLayer;
		m_TRender.sortingOrder = sortOrder;
	}

	/// <summary>
	/// 防止 运行状态下 又改 属性
	/// </summary>
	void Update () {
		// Only the layer ID is compared, so changing sortOrder by itself is not reapplied until
		// the layer also differs.
		if(m_TRender.sortingLayerID != (int)sortLayer){
			m_TRender.sortingLayerID = (int)sortLayer;
			m_TRender.sortingOrder = sortOrder;
		}
	}
}
