/*
 * A loading overlay loaded from StartPage/LoadingPage at depth 350, above the other panels shown
 * here (100 to 250). ShowUp and Hide only toggle the object's active state and do not call the
 * base methods.
 */
using UnityEngine;

public class LoadMaskUIViewManager:UIViewBase
{
	UIItemManager m_uiManager;

	public LoadMaskUIViewManager() { this.UIInstance(); }

	static LoadMaskUIViewManager m_instance = null;
	public static LoadMaskUIViewManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new LoadMaskUIViewManager();
			}
			return m_instance;
		}
	}

	protected override void UIInstance()
	{
		base.UIInstance();
		this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("StartPage/LoadingPage"));
		NGUITools.AdjustDepth(m_objSelf, 350);
		this.m_uiManager = m_objSelf.GetComponent<UIItemManager>();
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}
