/*
 * Lists legend battle scenes in a five-cell recycled scroll view and checks a clicked scene before
 * it opens the reinforcement picker. Scenes whose biography card sits in the player's formation at
 * max level and five stars are sorted first. UIInstance runs once from the singleton's
 * constructor: it builds the cell pool and loads the scene list from static data. ShowUp calls
 * Init, which registers the socket handler, rebuilds the eligible-card array, re-sorts the list
 * and resets the scroll view, while OnScrollViewChange fills cells as they scroll. A click goes
 * from OnItemClick through ShowHelpUI to SelectHelpManager, either directly or through
 * OnReinForcementsList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChapterSelectLegendManager : MainTypeUIViewBase {
	/// <summary>
	/// Number of pooled cells; the scroll view recycles these five objects for every scene in the
	/// list.
	/// </summary>
	const uint MAX_LEGENDFORPAGE_NUM = 5;

	/// <summary>
	/// Tint for cells whose biography card is not eligible, so they look dimmed next to OK_COLOR.
	/// </summary>
	static Color NONE_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);
	static Color OK_COLOR = Color.white;

	static ChapterSelectLegendManager m_instance = null;

	public UIItemManager m_uiManager;
	InfinityScroolView m_infinityScrollView;
	UIGrid m_grid;
	public GameObject[] m_objLegends;
	public UIItemManager[] m_uiLegends;
	/// <summary>
	/// List position currently bound to each pool slot. OnScrollViewChange writes it and the click
	/// handlers read it at click time.
	/// </summary>
	public int[] m_arrRefIndexs;
	/// <summary>
	/// One entry per formation row: the card ID if that card is max level and five-star,
	/// uint.MaxValue for an empty row, and left at its default otherwise.
	/// </summary>
	uint[] m_arrInposCards;
	/// <summary>
	/// Set only after the material confirmation succeeds; OnReinForcementsList reads it when the
	/// reinforcement list arrives.
	/// </summary>
	public StaticBattleScene currLegendBattleScene;
	/// <summary>
	/// Filled once in UIInstance and re-sorted in place by every Init.
	/// </summary>
	List<StaticBattleScene> m_listLegendBattleScenes = new List<StaticBattleScene>();

	public static ChapterSelectLegendManager instance {
		get{ 
			if (m_instance == null) {
				// The constructor calls UIInstance, so the first access to instance loads and
				// builds the whole panel.
				m_instance = new ChapterSelectLegendManager ();
			}
			return m_instance;
		}
	}

	public ChapterSelectLegendManager(){
		UIInstance ();
	}

	protected override void UIInstance(){
		m_objSelf = UIManager.instance.InstanceUI (Resources.Load<GameObject> ("Battle/SelectLegendUIManager"));
		NGUITools.AdjustDepth (m_objSelf, 100);
		m_uiManager = m_objSelf.GetComponent<UIItemManager> ();
		m_uiManager["btn_back"] = new EventDelegate (Back);

		GameObject t_objScrollView = (GameObject)m_uiManager ["obj_ScrollView"];
		m_infinityScrollView = t_objScrollView.GetComponent<InfinityScroolView> ();
		m_grid = t_objScrollView.GetComponentInChildren<UIGrid> ();
		GameObject t_grid = m_grid.gameObject;
		GameObject t_prefab = Resources.Load<GameObject> ("Battle/SelectLegend");
		m_objLegends = new GameObject[MAX_LEGENDFORPAGE_NUM];
		m_uiLegends = new UIItemManager[MAX_LEGENDFORPAGE_NUM];
		m_arrRefIndexs = new int[MAX_LEGENDFORPAGE_NUM];
		for (int index = 0; index < MAX_LEGENDFORPAGE_NUM; index++) {
			m_objLegends[index] = NGUITools.AddChild(t_grid, t_prefab);
			m_uiLegends[index] = m_objLegends[index].GetComponent<UIItemManager>();
			m_objLegends[index].transform.SetSiblingIndex(index);
			UIEventTrigger t_trigger = m_objLegends[index].GetComponent<UIEventTrigger>();
			// Copies the loop variable so each lambda keeps its own slot. Because the handler
			// looks up m_arrRefIndexs when clicked, one delegate serves whatever scene the cell
			// holds after scrolling.
			int slot = index;
			t_trigger.onClick.Add(new EventDelegate(()=>{
				OnItemClick(m_arrRefIndexs[slot]);
			}));
		}
		// Lays out the five cells once before the scroll view starts recycling them.
		m_grid.Reposition ();

		m_infinityScrollView.OnCellChange = new InfinityScroolView.SDelegate (OnScrollViewChange);

		// Resolves each legend scene id through m_dicBattleScenes; an id missing from that
		// dictionary makes the indexer throw.
		for (int i = 0; i < CoreStaticDataManager.instance.m_lstLegendBattleScenes.Length; i++) {
			m_listLegendBattleScenes.Add(CoreStaticDataManager.instance.m_dicBattleScenes[CoreStaticDataManager.instance.m_lstLegendBattleScenes[i]]);
		}
	}

	public override void ShowUp(){
		base.ShowUp ();
		Init ();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(){
		// Registers OnReinForcementsList so that the reinforcement-list reply requested in
		// ShowHelpUI opens the helper picker for currLegendBattleScene.
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 8)] = new EventHandler(OnReinForcementsList);
		// Rebuilt on every Init so eligibility follows the current formation and card levels.
		m_arrInposCards = new uint[CoreDataManager.instance.PlayerBattleArray.GetLength(0)];
		for (int i = 0; i < m_arrInposCards.Length; i++) {
			// A formation row holding 65535 is skipped as empty and never looked up as a card.
			if (CoreDataManager.instance.PlayerBattleArray[i, 0] != 65535) {
				PlayerSingleCard t_card = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[i, 0]);
				if (t_card.m_cardLv == t_card.m_cardMaxLv && t_card.m_eStarType == StarType.eStarType_FiveStar) {
					m_arrInposCards[i] = t_card.m_ID;
				}
			} else {
				m_arrInposCards[i] = uint.MaxValue;
			}
		}
		// Eligible scenes come first, each group ordered by id. For example, ids 3 (eligible), 1
		// (not) and 2 (eligible) sort to 2, 3, 1.
		m_listLegendBattleScenes.Sort((StaticBattleScene x, StaticBattleScene y) => {
			if (CheckInposCard(x.m_biographyCardId) == CheckInposCard(y.m_biographyCardId)) {
				return x.m_id.CompareTo(y.m_id);
			}
			if (CheckInposCard(x.m_biographyCardId)) {
				return -1;
			}
			return 1;
		});
		// Resets the scroll view only after sorting, so list positions match what the cells show.
		m_infinityScrollView.Init (m_listLegendBattleScenes.Count);
	}

	bool CheckInposCard(uint _id){
		for (int i = 0; i < m_arrInposCards.Length; i++) {
			if (m_arrInposCards[i] == _id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the formation row holding the card, or -1. Unlike CheckInposCard, it ignores level
	/// and star rank, which lets OnItemClick tell "not in formation" apart from "not max level".
	/// </summary>
	int CheckFormationCard(uint _id){
		for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(0); i++) {
			if (CoreDataManager.instance.PlayerBattleArray[i, 0] != 65535) {
				PlayerSingleCard t_card = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[i, 0]);
				if (t_card.m_ID == _id) {
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Precondition: index is a row that holds a card, as returned by CheckFormationCard. Star rank
	/// is not checked here.
	/// </summary>
	bool CheckCardExp(int index){
		ushort t_cardIndex = CoreDataManager.instance.PlayerBattleArray[index, 0];
		PlayerSingleCard t_card = CoreDataManager.instance.GetPlayerSingleCard(t_cardIndex);
		return t_card.m_cardLv == t_card.m_cardMaxLv;
	}

	void OnScrollViewChange(int arrIndex,int realIndex){
		// Stored before the hide check so the slot's click handler always reads the current
		// binding.
		m_arrRefIndexs[arrIndex] = realIndex;
		if (realIndex >= m_listLegendBattleScenes.Count) {
			m_objLegends[arrIndex].SetActive(false);
		}else{
			m_objLegends[arrIndex].SetActive(true);
			UIItemManager t_ui = m_uiLegends[arrIndex];
			StaticBattleScene t_scene = m_listLegendBattleScenes[realIndex];
			StaticChapter t_chapter = CoreStaticDataManager.instance.m_dicChapters[(ushort)t_scene.m_chapterId];
			t_ui["label_FinallyTimes"] = Localization.Get(t_chapter.m_description);
			t_ui["label_levelName"] = Localization.Get(t_scene.m_description);
			Sprite t_sprite = CoreStaticDataManager.instance.GetResourceTextureById(t_scene.m_textureSourceId);
			GameObject t_objHead = t_ui["obj_HeadIcon"] as GameObject;
			UI2DSprite t_headSprite = t_objHead.GetComponent<UI2DSprite>();
			t_headSprite.sprite2D = t_sprite;
			// The top border keeps 302 pixels below it. For example, a texture 400 pixels high
			// gets a top border of 98.
			t_headSprite.border = new Vector4(0f, t_sprite.textureRect.height - 302f, 0f, 0f);
			t_headSprite.width = (int)t_sprite.textureRect.width;
			// The biography card's camp picks the cell background. A camp outside these four keeps
			// the sprite the recycled cell showed before.
			switch (CoreStaticDataManager.instance.m_dicCards[t_scene.m_biographyCardId].m_eCamp) {
			case Camp.eCAMP_1:
				t_ui["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById(700015);
				break;
			case Camp.eCAMP_2:
				t_ui["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById(700014);
				break;
			case Camp.eCAMP_3:
				t_ui["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById(700016);
				break;
			case Camp.eCAMP_4:
				t_ui["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById(700017);
				break;
			}
			t_ui["label_Energy"] = t_scene.m_energyCost;
			// Uses the array Init built, so the tint matches the sort order.
			if (CheckInposCard(t_scene.m_biographyCardId)) {
				t_ui["color_bgPic"] = OK_COLOR;
				t_ui["color_CardPic"] = OK_COLOR;
			} else {
				t_ui["color_bgPic"] = NONE_COLOR;
				t_ui["color_CardPic"] = NONE_COLOR;
			}
		}
	}

	/// <summary>
	/// Checks run in order and the first failure shows a warning and stops: card not in formation,
	/// card not max level, then too little energy.
	/// </summary>
	void OnItemClick(int realIndex){
		StaticBattleScene sbs = m_listLegendBattleScenes[realIndex];
		int t_formationIndex = CheckFormationCard(sbs.m_biographyCardId);
		if (t_formationIndex == -1) {
			WarnManager.instance.ShowUp(string.Format(Localization.Get("112111"), Localization.Get(CoreStaticDataManager.instance.m_dicCards[sbs.m_biographyCardId].m_szCardName)), Localization.Get("btn_ok"), null);
			return;
		}
		if (!CheckCardExp(t_formationIndex)) {
			WarnManager.instance.ShowUp(string.Format(Localization.Get("112112"), Localization.Get(CoreStaticDataManager.instance.m_dicCards[sbs.m_biographyCardId].m_szCardName)), Localization.Get("btn_ok"), null);
			return;
		}
		if (CoreDataManager.instance.CurrEnergy < sbs.m_energyCost) {
			WarnManager.instance.ShowUp(Localization.Get("tips_war_noap"), Localization.Get("btn_ok"), null);
			return;
		}
		// The dialog shows the item name, the required count and the owned count. The confirm
		// callback checks the count again and does nothing if the player has too few.
		StaticNeedMaterials snm = CoreStaticDataManager.instance.GetNeedMaterialsForEvolve();
		string t_itemName = CoreStaticDataManager.instance.m_dicItems[(uint)snm.m_arg1].m_itemName;
		WarnManager.instance.ShowUp(string.Format(Localization.Get("ui_war_biographies_use1"), t_itemName, snm.m_arg2, CoreDataManager.instance.GetPlayerItemBagDura((uint)snm.m_arg1)), Localization.Get("btn_ok"), () => {
			if (CoreDataManager.instance.GetPlayerItemBagDura((uint)snm.m_arg1) >= snm.m_arg2) {
				currLegendBattleScene = sbs;
				ShowHelpUI(currLegendBattleScene);
			}
		});
	}

	public void ShowHelpUI(StaticBattleScene sbs){
		// Does nothing while a message is already pending.
		if (MessageManager.s_instance.m_bWaiting) {
			return;
		}
		// With at least five cached reinforcements the picker opens at once. Otherwise a list
		// request is sent and OnReinForcementsList opens the picker when the reply comes.
		if (CoreDataManager.instance.reinforcementList.Count >= 5) {
			Hide ();
			SelectHelpManager.instance.ShowUp(sbs, ChapterType.eChapterType_Legend);
		} else if (BattleManager.inatance.ReinforcementsList()) {
			MyDebugger.Log("Send Reinforcement OK", new object[0]);
		} else {
			MyDebugger.Log("Send Reinforcement List error", new object[0]);
		}
	}

	/// <summary>
	/// 返回
	/// </summary>
	public void Back(){
		SelectModelUIManager.instance.ShowUp ();
	}

	void OnReinForcementsList(object sender, EventArgs e){
		SelectHelpManager.instance.ShowUp(currLegendBattleScene, ChapterType.eChapterType_Legend);
	}

	public override void Hide(){
		base.Hide ();
	}
}
