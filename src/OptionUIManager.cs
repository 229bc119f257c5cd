/*
 * Runs the settings panel, wiring its buttons to the sound pop-up, the gift-code view, two
 * external web pages, game exit and account switching. Back returns to the main page.
 */
using UnityEngine;

public class OptionUIManager : MainTypeUIViewBase
{
	private UIItemManager m_uiManager;

	private static OptionUIManager m_instance = null;
	public static OptionUIManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new OptionUIManager();
			}
			return m_instance;
		}
	}

	public OptionUIManager()
	{
		UIInstance();
	}

	protected override void UIInstance()
	{
		this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Option/OptionUIPanel"));
		NGUITools.AdjustDepth(this.m_objSelf, 100);
		this.m_uiManager = this.m_objSelf.GetComponent<UIItemManager>();
		this.m_uiManager["btn_back"] = new EventDelegate(Back);
		this.m_uiManager["btn_Music"] = new EventDelegate(OnMusic);
		//礼包
		this.m_uiManager["onclick_cdkBtn"] = new EventDelegate(OnCDK);
		this.m_uiManager["onclick_homepage"] = new EventDelegate(OnHomePage);
		this.m_uiManager["onclick_fb"] = new EventDelegate(OnFB);
		this.m_uiManager["onclick_exit"] = new EventDelegate(OnExit);
		this.m_uiManager["onclick_switchAcc"] = new EventDelegate(OnSwitchAcc);

		(this.m_uiManager["obj_homepage"] as GameObject).SetActive(true);
		(this.m_uiManager["obj_fb"] as GameObject).SetActive(true);
		(this.m_uiManager["obj_switchaccount"] as GameObject).SetActive(true);
		(this.m_uiManager["obj_ExitBtn"] as GameObject).SetActive(true);
	}

	private void OnMusic()
	{
		OptionMusicUIManager.instance.ShowUp();
	}

	private void OnCDK()
	{
		CDKPrizeUIView.instance.ShowUp();
	}

	/// <summary>
	/// 返回按钮回调
	/// </summary>
	private void Back()
	{
		MainPageUIViewManager.instance.ShowUp();
	}

	private void OnHomePage()
	{
		// Opens the page outside the game through Application.OpenURL.
		Application.OpenURL("http://game.example/mh/");
	}

	private void OnFB()
	{
		Application.OpenURL("https://www.facebook.com/MarbleHero");
	}
	private void OnExit()
	{
		HTSDK.instance.SDKExitGame();
	}
	private void OnSwitchAcc()
	{
		// The message connection is disposed first, then the login scene is loaded, and the SDK
		// account change is called last.
		MessageManager.s_instance.DisposeSelf();
		UIManager.instance.InstanceLoginScene();
		HTSDK.instance.SDKChangeAccount();
	}
}
