/*
 * Shows the chapter list for normal or activity battles in a five-cell recycled scroll view and
 * opens the level list for a clicked chapter. ShowUp(BattleSceneType) sets the battle type before
 * the parameterless ShowUp runs Init. Init loads the chapters and, in activity mode, the countdown
 * seconds for each chapter, then resets the scroll view. In activity mode one coroutine moves
 * every countdown one step toward zero each second. Each visible cell runs its own coroutine that
 * redraws its label from the shared m_lstCountNums. The Materials and Card buttons switch the
 * activity category and rerun Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class SelectChapterManager : MainTypeUIViewBase {

	static SelectChapterManager m_instance = null;

	public static SelectChapterManager instance {
		get{ 
			if (m_instance == null) {
				m_instance = new SelectChapterManager ();
			}
			return m_instance;
		}
	}

	public SelectChapterManager(){
		UIInstance ();
	}

	UIItemManager m_uiManager;
	InfinityScroolView m_infinityScrollView;
	UIGrid m_grid;
	GameObject[] m_arrObjChapters;
	UIItemManager[] m_arrChapterUIs;
	/// <summary>
	/// Must be set before ShowUp runs Init; it selects how chapters load, how cells fill and where
	/// Back goes.
	/// </summary>
	public BattleSceneType currBattleType;

	List<StaticChapter> m_lstChapters = new List<StaticChapter>();
	/// <summary>
	/// Countdown seconds for each chapter, aligned by index with m_lstChapters. Values may be
	/// positive or negative and are ticked toward zero.
	/// </summary>
	List<int> m_lstCountNums = new List<int>();
	ActivityBattleType currActivityBattleType = ActivityBattleType.ActivityBattleType_material;
	IEnumerator m_ieAllCountDown;
	/// <summary>
	/// One label coroutine per pool slot, so a recycled slot can stop the one it started before.
	/// </summary>
	IEnumerator[] m_ieUICountDowns = new IEnumerator[5];

	protected override void UIInstance(){
		m_objSelf = UIManager.instance.InstanceUI (Resources.Load<GameObject> ("Battle/SelectChapterPanel"));
		NGUITools.AdjustDepth (m_objSelf, 100);
		m_uiManager = m_objSelf.GetComponent<UIItemManager> ();
		m_uiManager["btn_back"] = new EventDelegate (SelectChapterPageBack);
		m_uiManager["btn_Materials"] = new EventDelegate (OnMaterials);
		m_uiManager["btn_Card"] = new EventDelegate (OnCard);

		GameObject t_objScrollView = (GameObject)m_uiManager ["obj_ScrollView"];
		m_infinityScrollView = t_objScrollView.GetComponent<InfinityScroolView> () ;
		m_grid = t_objScrollView.GetComponentInChildren<UIGrid> ();
		GameObject t_grid = m_grid.gameObject;
		GameObject t_prefab = Resources.Load<GameObject> ("Battle/ChapterUIManager");
		m_arrObjChapters = new GameObject[5];
		m_arrChapterUIs = new UIItemManager[5];
		for (int index = 0; index < 5; index++) {
			m_arrObjChapters[index] = NGUITools.AddChild(t_grid,t_prefab);
			m_arrChapterUIs[index] = m_arrObjChapters[index].GetComponent<UIItemManager>();
			m_arrObjChapters[index].transform.SetSiblingIndex(index);
			m_arrObjChapters[index].name = index.ToString();
		}
		m_grid.Reposition ();


		m_infinityScrollView.OnCellChange = new InfinityScroolView.SDelegate (OnScrollViewChange);
	}

	public override void ShowUp(){
		base.ShowUp ();
		Init ();
	}

	/// <summary>
	/// 显示PVE关卡主页
	/// </summary>
	/// <param name="battleType">Battle type.</param>
	public void ShowUp(BattleSceneType battleType){
		currBattleType = battleType;
		ShowUp ();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	void Init(){
		// None is handled the same way as NormalBattle.
		switch (currBattleType) {
		case BattleSceneType.None:
		case BattleSceneType.NormalBattle:
			m_uiManager["active_ActivityBtns"] =false;
			m_lstChapters = CoreDataManager.instance.GetChapters();
			break;
		case BattleSceneType.ActivityBattle:	
			m_uiManager["active_ActivityBtns"] =true;
			CoreDataManager.instance.GetCardActivityChapter(out m_lstChapters,out m_lstCountNums,currActivityBattleType);
			// Stops the previous tick coroutine so repeated Init calls, such as switching
			// categories, don't stack tickers that would count down faster than once per second.
			if(m_ieAllCountDown != null){
				m_uiManager.StopCoroutine(m_ieAllCountDown);
				m_ieAllCountDown = null;
			}
			m_ieAllCountDown = StartCountDown();
			m_uiManager.StartCoroutine(m_ieAllCountDown);
			break;
		}
		// The type label follows the activity category whatever the battle type is.
		switch (currActivityBattleType) {
		case ActivityBattleType.ActivityBattleType_card:
			m_uiManager["label_Type"] = Localization.Get("20102");
			break;
		case ActivityBattleType.ActivityBattleType_none:
		case ActivityBattleType.ActivityBattleType_material:
			m_uiManager["label_Type"] = Localization.Get("20101");
			break;
		}
		m_infinityScrollView.Init (m_lstChapters.Count);
	}

	/// <summary>
	/// Starts the count down.
	/// </summary>
	/// <returns>The count down.</returns>
	IEnumerator StartCountDown(){
		// Each second, positive values drop by one and negative values rise by one. For example, 3
		// becomes 2, -2 becomes -1, and 0 stays 0.
		while (true) {
			yield return new WaitForSeconds(1);
			for (int i = 0; i < m_lstCountNums.Count; i++) {
				if(m_lstCountNums[i] > 0){
					m_lstCountNums[i] -= 1;
				}else if (m_lstCountNums[i] < 0){
					m_lstCountNums[i] += 1;
				}
			}
		}
	}

	/// <summary>
	/// 隐藏UI
	/// </summary>
	public override void Hide(){
		base.Hide ();
	}

	/// <summary>
	/// 训咯UI
	/// </summary>
	void OnCard(){
		currActivityBattleType = ActivityBattleType.ActivityBattleType_card;
		Init ();
	}

	/// <summary>
	/// 物资训咯
	/// </summary>
	void OnMaterials(){
		currActivityBattleType = ActivityBattleType.ActivityBattleType_material;
		Init ();
	}

	/// <summary>
	/// 返回
	/// </summary>
	void SelectChapterPageBack(){
		// Activity battles return to the main page, normal battles to mode selection; any other
		// type does nothing.
		switch (currBattleType) {
		case BattleSceneType.ActivityBattle:
			MainPageUIViewManager.instance.ShowUp();
			break;
		case BattleSceneType.None:
		case BattleSceneType.NormalBattle:
			SelectModelUIManager.instance.ShowUp ();
			break;
		}
	}

	/// <summary>
	/// ScrollView Function
	/// </summary>
	/// <param name="arrIndex">Arr index.</param>
	/// <param name="realIndex">Real index.</param>
	void OnScrollViewChange(int arrIndex,int realIndex){
		if (realIndex >= m_lstChapters.Count) {
			m_arrObjChapters[arrIndex].SetActive(false);
		}else{
			m_arrObjChapters[arrIndex].SetActive(true);
			StaticChapter t_chapter = m_lstChapters[realIndex];
			switch (currBattleType) {
			case BattleSceneType.None:
			case BattleSceneType.NormalBattle:
				// States 0, 1 and 2 set the new and complete flags. Any other value leaves the
				// flags from the cell's previous binding.
				byte currState = CoreDataManager.instance.GetBattleSceneNumByChapterID(t_chapter.m_id);
				switch (currState) {
				case 0:
					m_arrChapterUIs[arrIndex]["active_IsNew"] = true;
					m_arrChapterUIs [arrIndex] ["active_IsComplete"] = false;
					break;
				case 1:
					m_arrChapterUIs[arrIndex]["active_IsNew"] = false;
					m_arrChapterUIs [arrIndex] ["active_IsComplete"] = false;
					break;
				case 2:
					m_arrChapterUIs[arrIndex]["active_IsNew"] = false;
					m_arrChapterUIs [arrIndex] ["active_IsComplete"] = true;
					break;
				}
				((GameObject)m_arrChapterUIs[arrIndex]["obj_StarParent"]).SetActive(true);
				m_arrChapterUIs [arrIndex] ["label_ChapterName"] = string.Empty;
				break;
			case BattleSceneType.ActivityBattle:
				m_arrChapterUIs[arrIndex]["active_IsNew"] = false;
				m_arrChapterUIs [arrIndex] ["active_IsComplete"] = false;
				((GameObject)m_arrChapterUIs[arrIndex]["obj_StarParent"]).SetActive(false);
				// Slots are recycled, so the coroutine left from the previous chapter is stopped
				// before a new one starts.
				if(m_ieUICountDowns[arrIndex] != null){
					m_uiManager.StopCoroutine(m_ieUICountDowns[arrIndex]);
					m_ieUICountDowns[arrIndex] = null;
				}
				// A zero countdown clears the label and starts no coroutine.
				if(m_lstCountNums[realIndex] == 0){
					m_arrChapterUIs [arrIndex] ["label_FinallyTime"] = string.Empty;
				}else{
					m_ieUICountDowns[arrIndex] = SetCountDownLabel(m_arrChapterUIs [arrIndex],realIndex);
					m_uiManager.StartCoroutine(m_ieUICountDowns[arrIndex]);
				}
				m_arrChapterUIs [arrIndex] ["label_ChapterName"] = Localization.Get(t_chapter.m_chapterName);
				break;
			}
			//统一设置
			m_arrChapterUIs[arrIndex]["label_StarNumber"] = CoreDataManager.instance.GetStarByChapterID(t_chapter.m_id) + "/12";
			m_arrChapterUIs [arrIndex] ["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById ((uint)(t_chapter.m_textureSourceId));

			//设置每个按钮 show levels
			UIEventTrigger trigger = m_arrObjChapters[arrIndex].GetComponent<UIEventTrigger>();
			if(trigger){
				var chapterID = m_lstChapters[realIndex].m_id; 
				// Clears the previous delegate because the cell is reused, and captures this
				// chapter's id when the cell is bound.
				trigger.onClick.Clear();
				trigger.onClick.Add(new EventDelegate(()=>{
					ShowLevel(chapterID);
				}));
			}
		}
	}

	/// <summary>
	/// Redraws the label every second from the value the shared ticker updates. For example, 90061
	/// seconds shows 1 day, 1 hour, 1 minute and 1 second. A value that reaches zero goes to the
	/// second format and shows all zeros.
	/// </summary>
	IEnumerator SetCountDownLabel(UIItemManager _ui,int index){
		while (true) {
			if(m_lstCountNums[index] > 0){
				TimeSpan tSpan = new TimeSpan(0,0,m_lstCountNums[index]);
				_ui["label_FinallyTime"] = string.Format(Localization.Get("120105"),tSpan.Days,tSpan.Hours,tSpan.Minutes,tSpan.Seconds);
			}else{
				TimeSpan tSpan = new TimeSpan(0,0,-m_lstCountNums[index]);
				_ui["label_FinallyTime"] = string.Format(Localization.Get("120106"),tSpan.Days,tSpan.Hours,tSpan.Minutes,tSpan.Seconds);
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// 试看关卡
	/// </summary>
	/// <param name="chapterID">Chapter I.</param>
	void ShowLevel(ushort chapterID){
		// Passes the current battle type on so the level screen matches this list.
		SelectLevelManager.instance.ShowUp (currBattleType, chapterID);
	}

}
