/*
 * Runs the card bag screen and the card collection screen, each a lazily created singleton built
 * from a prefab, with a fixed pool of cell objects reused by an infinite scroll view. When a cell
 * scrolls into view, OnScrollViewChange records which list entry that pooled cell now shows and
 * fills or hides the cell. A click handler later reads that record to find the card. The bag works
 * in Normal, Sell or FormationSelect mode, which decides what a card click and the back button do.
 * Sell and lineup changes go to the server, and the reply handlers registered in UIInstance
 * refresh or leave the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardBagUIViewManager : MainTypeUIViewBase
{
    /// <summary>
    /// Size of the pool of card cells built once in UIInstance. The scroll view recycles these
    /// cells rather than creating one per card.
    /// </summary>
    const int MAX_CARDBAG_INSTANCE_COUNT = 12;
    /// <summary>
    /// Starting value of m_iSellCardsIndex before any card has been picked for sale.
    /// </summary>
    private const int UNSELECT_SELL_CARD = -1;

    /// <summary>
    /// Cards per grid row. It turns the card count into a row count for the scroll view.
    /// </summary>
    const int MAX_ROW_CARD_NUM = 2;

    UIItemManager m_uiManager;
    InfinityScroolView m_infinityScrollView;
    List<PlayerSingleCard> m_lstCards;
    UIGrid m_grid;

    GameObject[] m_arrCardBagObjs = null;
    GameObject[] m_arrCardHeadIconObjs = null;
    UIItemManager[] m_arrCardBagUIs = null;
    UIItemManager[] m_arrCardHeadIconUIs = null;

    enum ViewType
    {
        Normal, Sell, Book, FormationSelect
    }
    enum SortType
    {
        Moren, Xiyoudu, LV, Zhandouli
    }

    ViewType m_eViewType;
    SortType m_eSortType;

    GameObject m_objNormalButtom;
    GameObject m_objSellButtom;

    /// <summary>
    /// Maps each pooled cell, by its index in the arrays above, to the index in m_lstCards it is
    /// showing. OnScrollViewChange writes it and OnSingleCardClick reads it.
    /// </summary>
    int[] m_arrIndexRef;

    /// <summary>
    /// Formation row and position picked through ShowUp(int, int). They are used only while
    /// m_eViewType is FormationSelect.
    /// </summary>
    int m_iSelectedFormationIndex = 0;
    int m_iSelectedFormationPos = 0;

    public CardBagUIViewManager()
        : base()
    {
        UIInstance();
    }

    static CardBagUIViewManager m_instance = null;
    /// <summary>
    /// The first access calls the constructor, which runs UIInstance and loads the panel prefab.
    /// Later accesses reuse the same object.
    /// </summary>
    public static CardBagUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardBagUIViewManager();
            }
            
            return m_instance;

        }
    }

    /// <summary>
    /// Builds the panel once: it loads the prefab, pools MAX_CARDBAG_INSTANCE_COUNT card cells
    /// under the grid, each with a head icon child, and binds the buttons, the scroll callback and
    /// the two server reply handlers. Card data is loaded later by Init or ShowUp(int, int).
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/CardBagPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_objNormalButtom = (GameObject)m_uiManager["obj_NormalButtomBtns"];
        m_objSellButtom = (GameObject)m_uiManager["obj_SellButtomBtns"];

        GameObject obj_scrollView = (GameObject)m_uiManager["obj_ScrollView"];
        m_infinityScrollView = obj_scrollView.GetComponent<InfinityScroolView>();
        m_grid = obj_scrollView.GetComponentInChildren<UIGrid>();
        GameObject obj_gridParent = m_grid.gameObject;

        m_arrCardBagUIs = new UIItemManager[MAX_CARDBAG_INSTANCE_COUNT];
        m_arrCardHeadIconUIs = new UIItemManager[MAX_CARDBAG_INSTANCE_COUNT];

        m_arrCardBagObjs = new GameObject[MAX_CARDBAG_INSTANCE_COUNT];
        m_arrCardHeadIconObjs = new GameObject[MAX_CARDBAG_INSTANCE_COUNT];
        m_arrIndexRef = new int[MAX_CARDBAG_INSTANCE_COUNT];

        GameObject cardBagCardPrefab = Resources.Load<GameObject>("Card/CardBagCard");
        GameObject CardHeadIconPrefab = Resources.Load<GameObject>("Other/GameIcon");
        for (int i = 0; i < MAX_CARDBAG_INSTANCE_COUNT; ++i)
        {
            m_arrCardBagObjs[i] = NGUITools.AddChild(obj_gridParent, cardBagCardPrefab);
            m_arrCardBagObjs[i].name = i.ToString();

            m_arrCardBagUIs[i] = m_arrCardBagObjs[i].GetComponent<UIItemManager>();
            m_arrCardBagObjs[i].transform.SetSiblingIndex(i);

            // Copies the loop counter so each click lambda keeps its own cell index. A lambda that
            // captured i directly would share one variable, and every cell would report the final
            // value of i.
            int tempI = i;
            m_arrCardBagObjs[i].GetComponent<UIEventTrigger>().onClick.Add(
                    new EventDelegate(() => { OnSingleCardClick(tempI); }));

            GameObject parent = (GameObject)m_arrCardBagUIs[i]["obj_CardHeadIconParent"];

            m_arrCardHeadIconObjs[i] = NGUITools.AddChild(parent, CardHeadIconPrefab);
            m_arrCardHeadIconUIs[i] = m_arrCardHeadIconObjs[i].GetComponent<UIItemManager>();
            m_arrCardHeadIconObjs[i].transform.SetSiblingIndex(i);
        }
        // Lays out the new children as a grid before the scroll view starts recycling them.
        m_grid.Reposition();

        m_infinityScrollView.OnCellChange = OnScrollViewChange;

        m_uiManager["onclick_SellBtn"] = new EventDelegate(OnSellBtn);
        m_uiManager["onclick_BackBtn"] = new EventDelegate(OnBackBtn);
        m_uiManager["onclick_FormationBtn"] = new EventDelegate(OnSetFormationBtn);
        m_uiManager["onclick_BookBtn"] = new EventDelegate(OnBook);

        m_uiManager["onclick_SortMoren"] = new EventDelegate(OnSortMorenBtn);
        m_uiManager["onclick_Sortxiyoudu"] = new EventDelegate(OnSortXiyouduBtn);
        m_uiManager["onclick_SortLV"] = new EventDelegate(OnSortLVBtn);
        m_uiManager["onclick_SortZhandouli"] = new EventDelegate(OnSortZhandouliBtn);

        // Binds the reply to a sell request to OnSellCardCallBack and the reply to a lineup save
        // to OnSetFormationCallBack, each keyed by its request/reply message ID pair.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MessageID.ClientServerSell_ItemReq, (byte)MessageID.ServerClientSell_ItemRep)] = OnSellCardCallBack;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MessageID.ClientServerFormationSet_Req, (byte)MessageID.ServerClientFormationSet_Rep)] = OnSetFormationCallBack;
    }

    /// <summary>
    /// Resets the screen for normal browsing. It reloads the player's cards, returns to Normal mode
    /// and re-sorts with the last chosen sort type, which stays set between openings. SetSortLabel
    /// also rebuilds the scroll view, so it must run after m_lstCards is set.
    /// </summary>
    private void Init()
    {
        m_lstCards = CoreDataManager.instance.GetPlayerCards();

        m_eViewType = ViewType.Normal;

        SetSortLabel();

        m_objNormalButtom.SetActive(true);
        m_objSellButtom.SetActive(false);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Opens the bag to pick a card for a lineup slot. Unlike ShowUp(), this does not call Init(),
    /// but it reloads m_lstCards itself before sorting. Both bottom button bars stay hidden.
    /// </summary>
    public void ShowUp(int formationIndex, int formaionPos)
    {
        base.ShowUp();

        m_eViewType = ViewType.FormationSelect;
        m_iSelectedFormationIndex = formationIndex;
        m_iSelectedFormationPos = formaionPos;

        m_lstCards = CoreDataManager.instance.GetPlayerCards();
        SetSortLabel();

        m_objNormalButtom.SetActive(false);
        m_objSellButtom.SetActive(false);
    }


    /// <summary>
    /// Scroll callback for one pooled cell. arrIndex is the pool slot and realIndex is the card
    /// index it should now show. An index at or past the card count hides the cell, for example the
    /// second cell of the last row when the count is odd.
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrIndexRef[arrIndex] = realIndex;
        if (realIndex >= (m_lstCards.Count))
        {
            m_arrCardBagObjs[arrIndex].SetActive(false);
        }
        else
        {
            m_arrCardBagObjs[arrIndex].SetActive(true);
            CardItemUIManager.instance.SetCardBagCard(m_lstCards[realIndex], m_arrCardBagUIs[arrIndex]);
            m_lstCards[realIndex].SetIcon(m_arrCardHeadIconUIs[arrIndex]);

            // In lineup picking, the in-position mark shows only for cards in the selected
            // formation. Otherwise it shows for cards in any formation.
            if (m_eViewType == ViewType.FormationSelect)
            {
                ((GameObject)m_arrCardBagUIs[arrIndex]["obj_InPosMark"]).SetActive(CheckChardInFormation(m_iSelectedFormationIndex, realIndex));
            }
            else
            {
                ((GameObject)m_arrCardBagUIs[arrIndex]["obj_InPosMark"]).SetActive(CheckChardInFormation(realIndex));
            }

        }
    }


    /// <summary>
    /// Enters sell mode and rebuilds the scroll view with (Count + 1) / 2 rows, for example 5 cards
    /// give 3 rows. It also swaps the normal button bar for the sell bar.
    /// </summary>
    private void OnSellBtn()
    {
        m_eViewType = ViewType.Sell;
        m_infinityScrollView.Init((int)(((m_lstCards.Count + 1) / 2)));

        m_objNormalButtom.SetActive(false);
        m_objSellButtom.SetActive(true);
    }

    private void OnSetFormationBtn()
    {
        PVELineUpUIViewManager.instance.ShowUp(LineUpType.LineUpType_Pve);
    }

    private void OnBook()
    {
        CardBookUIView.instance.ShowUp();
    }


    /// <summary>
    /// Index in m_lstCards of the card last offered for sale. OnSingleCardClick sets it before
    /// opening the sell confirmation, and OnSellCardCallBack removes that entry when the server
    /// replies.
    /// </summary>
    int m_iSellCardsIndex = UNSELECT_SELL_CARD;

    /// <summary>
    /// Runs on the sell reply. It drops the sold card from the local list instead of reloading it,
    /// then rebuilds the rows from the new count.
    /// </summary>
    private void OnSellCardCallBack(object sender, System.EventArgs e)
    {
        SoundManager.instance.PlaySound(100024);
        m_lstCards.RemoveAt(m_iSellCardsIndex);
        m_infinityScrollView.Init((int)(((m_lstCards.Count + 1) / 2)));
    }


    /// <summary>
    /// Back leaves the screen from Normal or FormationSelect. In Sell mode it only returns to
    /// Normal mode, with the normal button bar shown again and the scroll view rebuilt.
    /// </summary>
    private void OnBackBtn()
    {
        switch (m_eViewType)
        {
            case ViewType.Normal:
                MainPageUIViewManager.instance.ShowUp();
                break;
            case ViewType.Sell:
                m_eViewType = ViewType.Normal;
                m_infinityScrollView.Init((int)(((m_lstCards.Count + 1) / 2)));

                m_objNormalButtom.SetActive(true);
                m_objSellButtom.SetActive(false);
                break;
            case ViewType.FormationSelect:
                    PVELineUpUIViewManager.instance.ShowUp();
                
                break;
        }
    }

    /// <summary>
    /// Resolves the clicked pool cell to a card through m_arrIndexRef, then acts by mode: Normal
    /// opens the card detail, Sell opens the sell confirmation, and FormationSelect sends the
    /// card's slot for the chosen lineup position.
    /// </summary>
    private void OnSingleCardClick(int arrIndex)
    {
        int realIndex = m_arrIndexRef[arrIndex];
        switch (m_eViewType)
        {
            case ViewType.Normal:
                CardDetailUIViewManager.instance.ShowUp(m_lstCards[realIndex],false);

                break;
            case ViewType.Sell:

                // Cards placed in any formation cannot be sold. Clicks are also ignored while
                // MessageManager is waiting.
                if (CheckCardInFormation(realIndex))
                {
                    return;
                }

                if (MessageManager.s_instance.m_bWaiting)
                    return;

                m_iSellCardsIndex = realIndex;
                SellConfirmView.instance.ShowUp(m_lstCards[realIndex]);
                break;
            case ViewType.FormationSelect:
                // A card already in the selected formation cannot be placed into it again. The
                // request is also skipped while a message is pending, and the lineup screen
                // reopens only when OnSetFormationCallBack runs.
                if (CheckChardInFormation(m_iSelectedFormationIndex, realIndex))
                {
                    return;
                }

                if (MessageManager.s_instance.m_bWaiting)
                    return;

                FormationManager.inatance.SavePlayerPVEBattleArray((byte)m_iSelectedFormationIndex,
                    (byte)m_iSelectedFormationPos, m_lstCards[realIndex].m_slot);
                MyDataAnalytics.instance.SetFormation((byte)m_iSelectedFormationIndex);

                break;
        }
    }

    private void OnSetFormationCallBack(object sender, System.EventArgs e)
    {
        PVELineUpUIViewManager.instance.ShowUp();
    }

    /// <summary>
    /// Checks every formation, meaning each index along dimension 0 of PlayerBattleArray, for the
    /// card at index in m_lstCards.
    /// </summary>
    private bool CheckCardInFormation(int index)
    {
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(0); ++i)
        {
            if (CheckChardInFormation(i, index))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans the positions, dimension 1, of one formation row and reports true if any cell equals
    /// the m_slot of m_lstCards[index]. Both indices must be in range for the array and the list.
    /// </summary>
    private bool CheckChardInFormation(int formationIndex, int index)
    {
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(1); ++i)
        {
            if (CoreDataManager.instance.PlayerBattleArray[formationIndex, i] == m_lstCards[index].m_slot)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same check as CheckCardInFormation(int): true if the card at index appears in any formation.
    /// </summary>
    private bool CheckChardInFormation(int index)
    {
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(0); ++i)
        {
            if (CheckChardInFormation(i, index))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes a slot value instead of a list index. It scans every formation and position for a cell
    /// equal to pos, so it can be used where only the card object is at hand, as in the sort
    /// comparisons.
    /// </summary>
    private bool CheckChardInFormation(ushort pos)
    {
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(0); ++i)
        {
            for (int j = 0; j < CoreDataManager.instance.PlayerBattleArray.GetLength(1); ++j)
            {
                if (CoreDataManager.instance.PlayerBattleArray[i, j] == pos)
                    return true;
            }
        }

        return false;
    }

    private void OnSortMorenBtn()
    {
        SetSortType(SortType.Moren);
    }

    private void OnSortXiyouduBtn()
    {
        SetSortType(SortType.Xiyoudu);
    }

    private void OnSortLVBtn()
    {
        SetSortType(SortType.LV);
    }

    private void OnSortZhandouliBtn()
    {
        SetSortType(SortType.Zhandouli);
    }

    /// <summary>
    /// Stores the choice and re-sorts right away. The scroll view is rebuilt so the visible cells
    /// refill in the new order.
    /// </summary>
    void SetSortType(SortType type)
    {
        m_eSortType = type;
        SetSortLabel();
    }

    /// <summary>
    /// Sets the sort label and sorts m_lstCards in place for the current sort type. Every order
    /// puts cards in a formation before the rest. Moren then orders by slot ascending, and the
    /// other types order by their key descending, breaking ties by slot ascending. Finally it
    /// rebuilds the scroll view with (Count + MAX_ROW_CARD_NUM - 1) / MAX_ROW_CARD_NUM rows.
    /// </summary>
    void SetSortLabel()
    {
        switch (m_eSortType)
        {
            case SortType.Moren:
                m_uiManager["label_NowSort"] = Localization.Get("13102");
                m_lstCards.Sort((x, y) =>
                    {
                        if (CheckChardInFormation(x.m_slot) == CheckChardInFormation(y.m_slot))
                        {
                            return x.m_slot.CompareTo(y.m_slot);
                        }
                        else
                        {
                            // The two cards differ in formation membership, so the one in a
                            // formation comes first. For example, a card with slot 3 in a
                            // formation sorts before a card with slot 1 that is not.
                            if (CheckChardInFormation(x.m_slot)) return -1;
                            else return 1;
                        }
                    }
                );
                break;
            case SortType.Xiyoudu:
                m_uiManager["label_NowSort"] = Localization.Get("13104");
                m_lstCards.Sort((x, y) =>
                    {
                        if (CheckChardInFormation(x.m_slot) == CheckChardInFormation(y.m_slot))
                        {
                            if (x.m_eStarType == y.m_eStarType)
                            {
                                return x.m_slot.CompareTo(y.m_slot);
                            }
                            else
                            {
                                // Negating the comparison gives descending order, so higher star
                                // types come first.
                                return -x.m_eStarType.CompareTo(y.m_eStarType);
                            }
                        }
                        else
                        {
                            if (CheckChardInFormation(x.m_slot)) return -1;
                            else return 1;
                        }
                    }
                );
                break;
            case SortType.LV:
                m_uiManager["label_NowSort"] = Localization.Get("13103");
                m_lstCards.Sort((x, y) =>
                    {
                        if (CheckChardInFormation(x.m_slot) == CheckChardInFormation(y.m_slot))
                        {
                            if (x.m_cardLv == y.m_cardLv)
                            {
                                return x.m_slot.CompareTo(y.m_slot);
                            }
                            else
                            {
                                // Higher card levels come first. Equal levels fall back to slot
                                // order, which keeps the result repeatable.
                                return -x.m_cardLv.CompareTo(y.m_cardLv);
                            }
                        }
                        else
                        {
                            if (CheckChardInFormation(x.m_slot)) return -1;
                            else return 1;
                        }
                    }
                );
                break;
            case SortType.Zhandouli:
                m_uiManager["label_NowSort"] = Localization.Get("13105");
                m_lstCards.Sort((x, y) =>
                    {
                        if (CheckChardInFormation(x.m_slot) == CheckChardInFormation(y.m_slot))
                        {
                            if (x.m_AllCombat == y.m_AllCombat)
                            {
                                return x.m_slot.CompareTo(y.m_slot);
                            }
                            else
                            {
                                // Higher m_AllCombat comes first. Ties fall back to ascending
                                // slot.
                                return -x.m_AllCombat.CompareTo(y.m_AllCombat);
                            }
                        }
                        else
                        {
                            if (CheckChardInFormation(x.m_slot)) return -1;
                            else return 1;
                        }
                    }
                );
                break;

        }

        // Rounds up to whole rows, for example 5 cards give (5 + 1) / 2 = 3 rows.
        m_infinityScrollView.Init((int)((m_lstCards.Count + MAX_ROW_CARD_NUM - 1) / MAX_ROW_CARD_NUM));
    }
}

//cardbook
public class CardBookUIView : MainTypeUIViewBase
{
    /// <summary>
    /// These two sizes multiply to the pool size of 42 cells. MAX_ITEMBAG_LINE_NUM also divides the
    /// card count into rows in Init.
    /// </summary>
    const int MAX_ITEMBAG_ROW_NUM = 7;
    const int MAX_ITEMBAG_LINE_NUM = 6;

    UIItemManager m_uiManager;
    List<PlayerSingleCard> m_lstBookCards;

    GameObject[] m_arrBackObjs;
    UIItemManager[] m_arrBackUIs;
    UIItemManager[] m_arrCardUIs;
    int[] m_arrIndexRef;

    protected InfinityScroolView m_scrollView;
    UIGrid m_grid;

    public CardBookUIView()
    {
        UIInstance();
    }

    static CardBookUIView m_instance = null;
    /// <summary>
    /// Created on first access. Its constructor builds the panel and loads the collection list
    /// once.
    /// </summary>
    public static CardBookUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardBookUIView();
            }

            return m_instance;

        }
    }

    /// <summary>
    /// Builds the collection panel. The card list is read from static data only here, so reopening
    /// the screen reuses the same list. Each pooled cell gets a background, a card icon child and a
    /// click handler.
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/CardBookPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["onclick_BackBtn"] = new EventDelegate(OnBackBtn);
        m_lstBookCards = CoreStaticDataManager.instance.GetCardBookCards();
        m_arrIndexRef = new int[MAX_ITEMBAG_ROW_NUM * MAX_ITEMBAG_LINE_NUM];

        m_arrBackObjs = new GameObject[MAX_ITEMBAG_ROW_NUM * MAX_ITEMBAG_LINE_NUM];
        m_arrBackUIs = new UIItemManager[MAX_ITEMBAG_ROW_NUM * MAX_ITEMBAG_LINE_NUM];
        m_arrCardUIs = new UIItemManager[MAX_ITEMBAG_ROW_NUM * MAX_ITEMBAG_LINE_NUM];

        GameObject obj_gridParent = (GameObject)m_uiManager["obj_gridParent"];
        m_grid = obj_gridParent.GetComponent<UIGrid>();

        m_scrollView = obj_gridParent.transform.parent.GetComponent<InfinityScroolView>();

        for (int i = 0; i < MAX_ITEMBAG_ROW_NUM * MAX_ITEMBAG_LINE_NUM; ++i)
        {
            m_arrBackObjs[i] = NGUITools.AddChild(obj_gridParent, Resources.Load<GameObject>("Item/LevelUpItemIcon"));
            m_arrBackUIs[i] = m_arrBackObjs[i].GetComponent<UIItemManager>();


            var cardICon = NGUITools.AddChild(m_arrBackObjs[i], Resources.Load<GameObject>("Other/GameIcon"));

            m_arrCardUIs[i] = cardICon.GetComponent<UIItemManager>();

            int tempI = i;
            // Unlike the bag, the handler reads m_arrIndexRef when the click happens and passes
            // the card index itself, so the lookup follows whatever card the cell shows at that
            // moment.
            m_arrBackObjs[i].GetComponent<UIEventTrigger>().onClick.Add(
                    new EventDelegate(() => { OnItemClick(m_arrIndexRef[tempI]); }));
        }
        m_grid.Reposition();

        m_scrollView.OnCellChange = OnScrollViewChange;
    }

    private void Init()
    {
        // Rounds up to whole rows of MAX_ITEMBAG_LINE_NUM, for example 13 cards give (13 + 5) / 6
        // = 3 rows.
        m_scrollView.Init((int)((m_lstBookCards.Count + MAX_ITEMBAG_LINE_NUM - 1) / MAX_ITEMBAG_LINE_NUM));
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Going back reopens the bag through ShowUp, which runs its Init and reloads and re-sorts the
    /// player's cards.
    /// </summary>
    private void OnBackBtn()
    {
        CardBagUIViewManager.instance.ShowUp();
    }

    /// <summary>
    /// Records which collection entry the pooled cell shows. An entry past the end hides the cell,
    /// and any other entry fills it with the localized card name and the icon.
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrIndexRef[arrIndex] = realIndex;
        if (realIndex >= m_lstBookCards.Count)
        {
            m_arrBackObjs[arrIndex].SetActive(false);
            return;
        }
        else
        {
            m_arrBackObjs[arrIndex].SetActive(true);
            m_arrBackUIs[arrIndex]["label_description"] = Localization.Get(m_lstBookCards[realIndex].m_szCardName);
            m_lstBookCards[realIndex].SetIcon(m_arrCardUIs[arrIndex]);
        }
    }

    private void OnItemClick(int realIndex)
    {
        CardDetailUIViewManager.instance.ShowUp(m_lstBookCards[realIndex], true);
    }


}
