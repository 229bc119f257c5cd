/*
 * The item-bag page. It shows the player's items in an InfinityScroolView backed by a pool of six
 * row objects that are reused as the user scrolls. Category buttons set m_eShowType and call
 * InitSortList, which rebuilds m_lstSortItems from m_lstAllItems by item type; the ALL mode reads
 * m_lstAllItems directly. OnScrollViewChange binds a data index to a pooled row and records it in
 * m_arrRefIndexs, and each row's button closures read that array when clicked. Clicks either use
 * consumables (one or ten) or open the symbol-making view for materials. A server item-used
 * message triggers Init to reload the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemBagUIViewManager : MainTypeUIViewBase
{
    const int MAX_ITEMBAG_ROW_NUM = 6;
    const int MAX_SINGLE_ITEM_BTN_NUM = 2;

    UIItemManager m_uiManager;

    List<PlayerSingleItem> m_lstAllItems;
    List<PlayerSingleItem> m_lstSortItems;
    /// <summary>
    /// The chosen filter persists across ShowUp, so Init reopens the bag in the last selected
    /// category.
    /// </summary>
    ItemBagShowType m_eShowType;

    InfinityScroolView m_infinityScrollView;
    UIGrid m_grid;
    GameObject[] m_arrItemObjs;
    UIItemManager[] m_arrItemUIs;
    UIItemManager[] m_arrHeadUIs;
    GameObject[,] m_arrItemBtnObjs;
    UILabel[,] m_arrItemBtnLabels;
    UIGrid[] m_arrItemBtnGrids;
    /// <summary>
    /// Maps each pooled row to the data index it currently shows. It is written on every cell
    /// change and read when that row's buttons are clicked.
    /// </summary>
    int[] m_arrRefIndexs;

    public ItemBagUIViewManager() { UIInstance(); }

    static ItemBagUIViewManager m_instance = null;
    public static ItemBagUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ItemBagUIViewManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Item/ItemBagPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        this.m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        #region 数据显示
        GameObject scrollViewObj = (GameObject)m_uiManager["obj_ScrollView"];
        this.m_grid = scrollViewObj.GetComponent<UIGrid>();
        this.m_infinityScrollView = scrollViewObj.transform.parent.GetComponent<InfinityScroolView>();
        this.m_arrItemObjs = new GameObject[MAX_ITEMBAG_ROW_NUM];
        this.m_arrItemUIs = new UIItemManager[MAX_ITEMBAG_ROW_NUM];
        this.m_arrHeadUIs = new UIItemManager[MAX_ITEMBAG_ROW_NUM];
        this.m_arrItemBtnObjs = new GameObject[MAX_ITEMBAG_ROW_NUM, MAX_SINGLE_ITEM_BTN_NUM];
        this.m_arrItemBtnLabels = new UILabel[MAX_ITEMBAG_ROW_NUM, MAX_SINGLE_ITEM_BTN_NUM];
        this.m_arrItemBtnGrids = new UIGrid[MAX_ITEMBAG_ROW_NUM];
        this.m_arrRefIndexs = new int[MAX_ITEMBAG_ROW_NUM];
        // Both prefabs are loaded once and cloned for every row.
        GameObject tempItemObj = Resources.Load<GameObject>("Item/PlayerItemBagItem");
        GameObject tempHeadObj = Resources.Load<GameObject>("Other/GameIcon");
        // Each of the six rows gets a head icon and two buttons, taken from the first two children
        // of obj_gridParent, so that prefab needs at least two children.
        for (int i = 0; i < MAX_ITEMBAG_ROW_NUM; ++i)
        {
            this.m_arrItemObjs[i] = NGUITools.AddChild(scrollViewObj, tempItemObj);
            this.m_arrItemUIs[i] = this.m_arrItemObjs[i].GetComponent<UIItemManager>();
            // Setting the sibling index keeps the rows in creation order for the grid layout.
            this.m_arrItemObjs[i].transform.SetSiblingIndex(i);

            GameObject headIconObj = NGUITools.AddChild((GameObject)this.m_arrItemUIs[i]["obj_HeadIconParent"], tempHeadObj);
            this.m_arrHeadUIs[i] = headIconObj.GetComponent<UIItemManager>();

            GameObject gridObj= (GameObject)this.m_arrItemUIs[i]["obj_gridParent"];
            m_arrItemBtnGrids[i] = gridObj.GetComponent<UIGrid>();
            for (int j = 0; j < MAX_SINGLE_ITEM_BTN_NUM; ++j )
            {
                Transform child = gridObj.transform.GetChild(j);
                this.m_arrItemBtnObjs[i, j] = child.gameObject;
                this.m_arrItemBtnLabels[i, j] = this.m_arrItemBtnObjs[i, j].GetComponentInChildren<UILabel>();

                // Copying i and j gives each lambda its own values; capturing the loop variables
                // directly would make every closure see the final values.
                int tempi = i;
                int tempj = j;
                this.m_arrItemBtnObjs[tempi, tempj].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(()=>
                {
                    // The data index is looked up when the button is clicked, not when it is
                    // built, so a reused row always acts on the item it currently shows.
                    OnItemClick(this.m_arrRefIndexs[tempi], tempj);
                }));
            }
        }
        // The grid must be laid out before the scroll view starts handing out cells.
        this.m_grid.Reposition();
        this.m_infinityScrollView.OnCellChange = OnScrollViewChange;
        #endregion
        #region 分类
        m_uiManager["onclick_AllBtn"] = new EventDelegate(OnAllBtn);
        m_uiManager["onclick_BingfuBtn"] = new EventDelegate(OnBingFuBtn);
		m_uiManager["onclick_JinNangBtn"] = new EventDelegate(OnJinNangBtn);
        m_uiManager["onclick_CanUsedBtn"] = new EventDelegate(OnCanUsedBtn);
        m_uiManager["onclick_LevelUpBtn"] = new EventDelegate(OnLevelUpBtn);
        m_uiManager["onclick_SoulBtn"] = new EventDelegate(OnSoulBtn);
        m_uiManager["onclick_BackBtn"] = new EventDelegate(OnBackBtn);
        #endregion
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord(81, 24)] = OnItemUsedCallBack;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    private void Init()
    {
        // The item list is fetched again on every Init, so a refresh after a server update picks
        // up new counts.
        m_lstAllItems = CoreDataManager.instance.GetPlayerItems();
        if(m_eShowType == ItemBagShowType.ALL)
        {
            m_infinityScrollView.Init(m_lstAllItems.Count);
        }
        else
        {
            // Filtered modes rebuild m_lstSortItems from the fresh list, so a filtered view also
            // refreshes after an item is used.
            InitSortList();
        }
    }

    void OnBackBtn()
    {
        MainPageUIViewManager.instance.ShowUp();
    }

	void OnItemUsedCallBack(object sender, System.EventArgs e)
	{
		//根据服务器返回来的跟新列表
		Init();
	}

    void InitSortList()
    {
        // BINGFU keeps materials, JINNANG keeps arms symbols, CANUSED keeps diamond, energy,
        // normal soul and money, LEVELUP keeps card-exp and attribute items, and JIANGHUN keeps
        // special souls. ALL has no case here and is handled by OnAllBtn.
        switch (this.m_eShowType)
        {
            case ItemBagShowType.BINGFU:
                this.m_lstSortItems = m_lstAllItems.Where(t => t.m_itemType == ItemType.eItemType_Material).ToList();
                m_uiManager["label_SortText"] = Localization.Get("14107");
                break;
			case ItemBagShowType.JINNANG:
				this.m_lstSortItems = m_lstAllItems.Where(t => t.m_itemType == ItemType.eItemType_Armssymbol).ToList();
                m_uiManager["label_SortText"] = Localization.Get("14105");
                break;
            case ItemBagShowType.CANUSED:
                this.m_lstSortItems = m_lstAllItems.Where(t => t.m_itemType == ItemType.eItemType_Diamond
                    || t.m_itemType == ItemType.eItemType_Energy
                    || t.m_itemType == ItemType.eItemType_NormalSoul
                    || t.m_itemType == ItemType.eItemType_Money).ToList();
                m_uiManager["label_SortText"] = Localization.Get("14103");
                break;
            case ItemBagShowType.LEVELUP:
                this.m_lstSortItems = m_lstAllItems.Where(t => t.m_itemType == ItemType.eItemType_CardExp ||
                     t.m_itemType == ItemType.eItemType_Attribute).ToList();
                m_uiManager["label_SortText"] = Localization.Get("14104");
                break;
            case ItemBagShowType.JIANGHUN:
                this.m_lstSortItems = m_lstAllItems.Where(t => t.m_itemType == ItemType.eItemType_SpecialSoul).ToList();
                m_uiManager["label_SortText"] = Localization.Get("14106");
                break;
        }
        // The scroll view is re-initialized with the filtered count, so its indexes run over
        // m_lstSortItems.
        m_infinityScrollView.Init(m_lstSortItems.Count);
    }

    void OnItemClick(int index, int useType)
    {
        // The index came from m_arrRefIndexs, so it is read from whichever list the current mode
        // displays.
        PlayerSingleItem pItem = (m_eShowType == ItemBagShowType.ALL) ? m_lstAllItems[index] : m_lstSortItems[index];
        if (pItem.m_itemType == ItemType.eItemType_Diamond ||
          pItem.m_itemType == ItemType.eItemType_Money ||
          pItem.m_itemType == ItemType.eItemType_Energy || 
          pItem.m_itemType == ItemType.eItemType_NormalSoul)
        {
            // The waiting check only guards the use request; opening the material view below is
            // not blocked.
            if (MessageManager.s_instance.m_bWaiting)
            {
                return;
            }
            // useType is the button's column. Column 0 uses one item, and column 1 uses ten; that
            // button is only shown when the stack has at least 10.
            if (useType == 0)
            {
                CardManager.inatance.UseItem(pItem.m_id, 1);
            }
            else
            {
                CardManager.inatance.UseItem(pItem.m_id, 10);
            }
        }
        else if(pItem.m_itemType == ItemType.eItemType_Material)
        {
            BingFuMakeUIView.instance.ShowUp(pItem.m_id);
        }
    }

    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // The mapping is recorded before the bounds check, so even a hidden row keeps its latest
        // index.
        this.m_arrRefIndexs[arrIndex] = realIndex;
        if(m_eShowType == ItemBagShowType.ALL)
        {
            // Example: with 4 items and 6 pooled rows, rows bound to indexes 4 and 5 are hidden.
            if (realIndex >= m_lstAllItems.Count)
            {
                m_arrItemObjs[arrIndex].SetActive(false);
                return;
            }
            m_arrItemObjs[arrIndex].SetActive(true);
        }
        else
        {
            if (realIndex >= m_lstSortItems.Count)
            {
                m_arrItemObjs[arrIndex].SetActive(false);
                return;
            }
            m_arrItemObjs[arrIndex].SetActive(true);
        }

        PlayerSingleItem pItem = (m_eShowType == ItemBagShowType.ALL) ? m_lstAllItems[realIndex] : m_lstSortItems[realIndex];
        CardItemUIManager.instance.SetItemBagItem(pItem, m_arrItemUIs[arrIndex]);
        pItem.SetIcon(m_arrHeadUIs[arrIndex]);
        if (pItem.m_itemType == ItemType.eItemType_Diamond ||
            pItem.m_itemType == ItemType.eItemType_Money ||
            pItem.m_itemType == ItemType.eItemType_Energy ||
            pItem.m_itemType == ItemType.eItemType_NormalSoul)
        {
            m_arrItemBtnObjs[arrIndex, 0].SetActive(true);
            m_arrItemBtnLabels[arrIndex, 0].text = Localization.Get("13134");
            // Example: a stack of 9 shows only the use-one button, while a stack of 10 also shows
            // the use-ten button.
            if (pItem.m_wNum >= 10)
            {
                m_arrItemBtnObjs[arrIndex, 1].SetActive(true);
                m_arrItemBtnLabels[arrIndex, 1].text = Localization.Get("13135");
            }
            else
            {
                m_arrItemBtnObjs[arrIndex, 1].SetActive(false);
            }
            // Re-laying out the grid repositions the visible buttons after one of them is toggled.
            m_arrItemBtnGrids[arrIndex].Reposition();
        }
        else if (pItem.m_itemType == ItemType.eItemType_Material)
        {
            // Materials get a single button only when GetNeedMaterialsForSymbol returns a
            // non-empty array; otherwise both buttons are hidden.
            int syNum = CoreStaticDataManager.instance.GetNeedMaterialsForSymbol(pItem.m_id).Length;
            if (syNum > 0)
            {
                m_arrItemBtnLabels[arrIndex, 0].text = Localization.Get("14109");
                m_arrItemBtnObjs[arrIndex, 0].SetActive(true);
                m_arrItemBtnObjs[arrIndex, 1].SetActive(false);
                m_arrItemBtnGrids[arrIndex].Reposition();
            }else
            {
                m_arrItemBtnObjs[arrIndex, 0].SetActive(false);
                m_arrItemBtnObjs[arrIndex, 1].SetActive(false);
            }
        }
        else
        {
            m_arrItemBtnObjs[arrIndex, 0].SetActive(false);
            m_arrItemBtnObjs[arrIndex, 1].SetActive(false);
        }
    }

    void OnAllBtn()
    {
        m_eShowType = ItemBagShowType.ALL;
        // ALL bypasses InitSortList, so the count and the label are set here directly.
        m_infinityScrollView.Init(m_lstAllItems.Count);
        m_uiManager["label_SortText"] = Localization.Get("14102");
    }

    void OnBingFuBtn()
    {
		m_eShowType = ItemBagShowType.BINGFU;
		InitSortList();
    }

    void OnJinNangBtn()
    {
		m_eShowType = ItemBagShowType.JINNANG;
		InitSortList();
    }

    void OnCanUsedBtn()
    {
        m_eShowType = ItemBagShowType.CANUSED;
        InitSortList();
    }

    void OnLevelUpBtn()
    {
        m_eShowType = ItemBagShowType.LEVELUP;
        InitSortList();
    }

    void OnSoulBtn()
    {
        m_eShowType = ItemBagShowType.JIANGHUN;
        InitSortList();
    }
}
