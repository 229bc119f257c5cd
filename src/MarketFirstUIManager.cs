/*
 * Builds and drives the first market panel, whose three buttons lead back to the main page, to the
 * diamond market in MarketUIManager or to the energy purchase in MenuSceneButtomUIViewManager. The
 * panel is created once, on first access to the singleton, and ShowUp and Hide only forward to the
 * base view.
 */
using UnityEngine;

public class MarketFirstUIManager : MainTypeUIViewBase
{
	private UIItemManager m_uiManager;

	private static MarketFirstUIManager m_instance = null;
	public static MarketFirstUIManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new MarketFirstUIManager();
			}
			return m_instance;
		}
	}

	public MarketFirstUIManager()
	{
		// Because the panel is built in the constructor, the prefab loads on first access to
		// instance, not on the first ShowUp.
		UIInstance();
	}

	protected override void UIInstance()
	{
		this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Market/MarketFirstUIPanel"));
		NGUITools.AdjustDepth(this.m_objSelf, 100);
		this.m_uiManager = this.m_objSelf.GetComponent<UIItemManager>();
		this.m_uiManager["onclick_BackBtn"] = new EventDelegate(MarketPageBack);
		this.m_uiManager["onclick_BuyDiamond"] = new EventDelegate(OnBuyDiamond);
		this.m_uiManager["onclick_BuyEnergy"] = new EventDelegate(OnBuyEnergy);
	}
	/// <summary>
	/// 界面显示
	/// </summary>
	public override void ShowUp()
	{
		base.ShowUp();
	}
	/// <summary>
	/// 市场别界面返回主界面
	/// </summary>
	public void MarketPageBack()
	{
		MainPageUIViewManager.instance.ShowUp();
	}
	/// <summary>
	/// 购买钻石
	/// </summary>
	public void OnBuyDiamond()
	{
		MarketUIManager.instance.ShowUp();
	}
	/// <summary>
	/// 购买耐力
	/// </summary>
	public void OnBuyEnergy()
	{
		MenuSceneButtomUIViewManager.instance.OnBuyEnergy();
	}

	/// <summary>
	/// 界面隐藏
	/// </summary>
	public override void Hide()
	{
		base.Hide();
	}
}
