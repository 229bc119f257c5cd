/*
 * Lists the cached reinforcement helpers in a five-cell recycled scroll view and, when one is
 * picked, opens the lineup screen for the stored battle scene with that helper's index. Callers
 * pass the scene and chapter type through ShowUp(StaticBattleScene, ChapterType), which stores
 * them before Init sizes the scroll view to CoreDataManager's reinforcementList. Each bound cell
 * shows the helper's card icon, helper details and card attributes. The back button returns to the
 * legend or level screen depending on the stored chapter type.
 */
using UnityEngine;

public class SelectHelpManager : MainTypeUIViewBase {
	/// <summary>
	/// Number of pooled helper cells that the scroll view recycles.
	/// </summary>
	public const uint MAX_HELPPLAYER_NUM = 5;

	static SelectHelpManager m_instance = null;

	UIItemManager m_uiManager;
	InfinityScroolView m_infinityScrollView;
	UIGrid m_grid;
	public GameObject[] m_arrObjHelps;
	public UIItemManager[] m_arrHelpUIs;
	public GameObject[] m_arrObjHeadIcons;
	public UIItemManager[] m_arrHeadIconUIs;
	public GameObject[] m_arrObjAttributes;
	public UIItemManager[] m_arrAttributesUIs;
	/// <summary>
	/// Stored by ShowUp and handed to the lineup screen on selection.
	/// </summary>
	public StaticBattleScene currBattleScene;
	public ChapterType currChapterType;


	public static SelectHelpManager instance {
		get{ 
			if (m_instance == null) {
				m_instance = new SelectHelpManager ();
			}
			return m_instance;
		}
	}
	
	public SelectHelpManager(){
		UIInstance ();
	}

	protected override void UIInstance(){
		m_objSelf = UIManager.instance.InstanceUI (Resources.Load<GameObject> ("Battle/SelectHelpPanel"));
		NGUITools.AdjustDepth (m_objSelf, 100);
		m_uiManager = m_objSelf.GetComponent<UIItemManager> ();
		m_uiManager["btn_back"] = new EventDelegate (SelectHelpPageBack);

		GameObject t_objScrollView = (GameObject)m_uiManager ["obj_ScrollView"];
		m_infinityScrollView = t_objScrollView.GetComponent<InfinityScroolView> () ;
		m_grid = t_objScrollView.GetComponentInChildren<UIGrid> ();
		GameObject t_grid = m_grid.gameObject;
		GameObject t_prefab = Resources.Load<GameObject> ("Battle/HelpUIManager");
		m_arrObjHelps = new GameObject[MAX_HELPPLAYER_NUM];
		m_arrHelpUIs = new UIItemManager[MAX_HELPPLAYER_NUM];
		m_arrObjHeadIcons = new GameObject[MAX_HELPPLAYER_NUM];
		m_arrHeadIconUIs = new UIItemManager[MAX_HELPPLAYER_NUM];
		m_arrObjAttributes = new GameObject[MAX_HELPPLAYER_NUM];
		m_arrAttributesUIs = new UIItemManager[MAX_HELPPLAYER_NUM];
		for (int index = 0; index < MAX_HELPPLAYER_NUM; index++) {
			m_arrObjHelps [index] = NGUITools.AddChild (t_grid, t_prefab);
			m_arrHelpUIs [index] = m_arrObjHelps [index].GetComponent<UIItemManager> ();
			// Each cell gets its own icon and attribute child, created once here and refilled on
			// each binding.
			GameObject t_objIcon = NGUITools.AddChild((GameObject)m_arrHelpUIs[index]["obj_headParent"], Resources.Load<GameObject>("Other/GameIcon"));
			m_arrObjHeadIcons[index] = t_objIcon;
			m_arrHeadIconUIs[index] = t_objIcon.GetComponent<UIItemManager>();
			GameObject t_objAttribute = NGUITools.AddChild((GameObject)m_arrHelpUIs[index]["obj_AttributeParent"], Resources.Load<GameObject>("Card/Attribute"));
			m_arrObjAttributes[index] = t_objAttribute;
			m_arrAttributesUIs[index] = t_objAttribute.GetComponent<UIItemManager>();
			// Raises the attribute widget's depth so it draws above the cell.
			NGUITools.AdjustDepth(t_objAttribute,102);
			m_arrObjHelps [index].transform.SetSiblingIndex (index);
			m_arrObjHelps [index].name = index.ToString ();
		}
		m_grid.Reposition ();
		
		
		m_infinityScrollView.OnCellChange = new InfinityScroolView.SDelegate (OnScrollViewChange);
	}

	public void ShowUp(StaticBattleScene m_currBattleScene, ChapterType m_CurrChapterType){
		currBattleScene = m_currBattleScene;
		currChapterType = m_CurrChapterType;
		ShowUp ();
	}

	public override void ShowUp(){
		base.ShowUp ();
		Init ();
	}

	public override void Hide(){
		base.Hide ();
	}

	public void Init(){
		// Takes the count now; if reinforcementList changes later, Init must run again.
		m_infinityScrollView.Init (CoreDataManager.instance.reinforcementList.Count);
	}

	void OnScrollViewChange(int arrIndex,int realIndex){
		// Reads the shared list on every binding, so positions past its current end are hidden.
		if (realIndex >= CoreDataManager.instance.reinforcementList.Count) {
			m_arrObjHelps[arrIndex].SetActive(false);
		}else{
			m_arrObjHelps[arrIndex].SetActive(true);
			CoreDataManager.instance.reinforcementList[realIndex].m_Card.SetIcon(m_arrHeadIconUIs[arrIndex]);
			BattleUIManager.instance.SetHelp(CoreDataManager.instance.reinforcementList[realIndex],m_arrHelpUIs[arrIndex]);
			// A new wrapper is created on every binding to push this card's values into the slot's
			// attribute widget.
			CardAttributeUI t_attributeUI = new CardAttributeUI(m_arrAttributesUIs[arrIndex]);
			t_attributeUI.SetValue(CoreDataManager.instance.reinforcementList[realIndex].m_Card);
			GameObject t_objCButton = m_arrHelpUIs[arrIndex]["obj_selectHelp"] as GameObject;
			UIEventTrigger t_eTrigger = t_objCButton.GetComponent<UIEventTrigger>();
			if(t_eTrigger){
				// Captures the list position and clears the old delegate, since the button's cell
				// is reused for other helpers.
				int index = realIndex;
				t_eTrigger.onClick.Clear();
				t_eTrigger.onClick.Add(new EventDelegate(()=>{
					ShowLineUp(index);
				}));
			}
		}
	}

	/// <summary>
	/// 出阵阵容ui
	/// </summary>
	void ShowLineUp(int index){
		// index is the helper's position in reinforcementList.
		SelectLineUpForBattleManager.instance.ShowUp (currBattleScene,index);
	}

	public void SelectHelpPageBack(){
		// Normal and activity chapters both return to level selection; other chapter types do
		// nothing.
		switch (currChapterType) {
		case ChapterType.eChapterType_Legend:
			ChapterSelectLegendManager.instance.ShowUp ();
			break;
		case ChapterType.eChapterType_Normal:
		case ChapterType.eChapterType_Activity:
			SelectLevelManager.instance.ShowUp ();
			break;
		}
	}
}
