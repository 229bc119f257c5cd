/*
 * Shows the player's PVE formations as a scrollable row of lines, each with three slots filled
 * from CoreDataManager.PlayerBattleArray. UIInstance builds the lines, head icons and slot click
 * handlers once, and ShowUp and Init refill the slots from the battle array. Centering a line
 * records its index in m_byCurrLineUp, and the clear button uses that index to ask
 * FormationManager to reset the line. The reset response handled in the constructor calls ShowUp
 * again so the view redraws. Tapping a slot opens the card bag for that line and slot, and the
 * back button returns to the screen chosen by m_eLineUpType.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVELineUpUIViewManager : MainTypeUIViewBase
{
    const int MAX_PVE_FORMATION_NUM = 5;//编队页面最大pve数
    const int MAX_SINGLE_FORMATION_POS_NUM = 3;//单个编队最大有效数

    UIItemManager m_uiManager = null;
    InfinityScroolView m_infinityScrollView = null;
    UIGrid m_grid = null;

    //主界面
    public GameObject[] m_arrObjPVELineUps;
    public UIItemManager[] m_arrPVELineUpUIs;
    //头像
    GameObject[,] m_arrObjHeadIcons;
    UIItemManager[,] m_arrHeadIconUIs;
    //编队里主角信息
    GameObject[,] m_arrObjPVEPlayerInfos;
    UIItemManager[,] m_arrPVEPlayerInfoUIs;

    //战斗类型
    LineUpType m_eLineUpType;

    public GameObject m_objClear = null;

    /// <summary>
    /// Index of the centered line. Only LineUpCenter sets it, and AllClearLineUp reads it to choose
    /// which line to reset.
    /// </summary>
    public byte m_byCurrLineUp;
    public PVELineUpUIViewManager()
    {
        UIInstance();

        // When the reset response arrives, ShowUp runs Init again, so the cleared line is redrawn
        // with empty slots.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 5)] = new System.EventHandler(OnResetPlayerPVEBattleArray);


    }
    static PVELineUpUIViewManager m_instance = null;

    public static PVELineUpUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVELineUpUIViewManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        //初始化
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/PVELineUpPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_back"] = new EventDelegate(PVELineUpPageBack);

        GameObject _scrollView = (GameObject)m_uiManager["obj_ScrollView"];
        m_infinityScrollView = _scrollView.GetComponent<InfinityScroolView>();

        m_grid = _scrollView.GetComponentInChildren<UIGrid>();

        // Centering calls LineUpCenter with the centered child, whose name must keep the Line<n>
        // form given in the loop below.
        m_grid.GetComponent<UICenterOnChild>().onCenter = LineUpCenter;



        GameObject _grid = m_grid.gameObject;

        GameObject _objLineUp = Resources.Load<GameObject>("Card/PVELineUpUIManager");


        // These arrays are sized from the battle array's first dimension, but the loop fills
        // MAX_PVE_FORMATION_NUM entries, so that dimension must be at least five.
        m_arrObjPVELineUps = new GameObject[CoreDataManager.instance.PlayerBattleArray.GetLength(0)];
        m_arrPVELineUpUIs = new UIItemManager[CoreDataManager.instance.PlayerBattleArray.GetLength(0)];

        m_arrObjHeadIcons = new GameObject[MAX_PVE_FORMATION_NUM, MAX_SINGLE_FORMATION_POS_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_PVE_FORMATION_NUM, MAX_SINGLE_FORMATION_POS_NUM];

        m_arrObjPVEPlayerInfos = new GameObject[MAX_PVE_FORMATION_NUM, MAX_SINGLE_FORMATION_POS_NUM];
        m_arrPVEPlayerInfoUIs = new UIItemManager[MAX_PVE_FORMATION_NUM, MAX_SINGLE_FORMATION_POS_NUM];

        m_objClear = m_uiManager["obj_Clear"] as GameObject;
        UIEventTrigger _continue = m_objClear.GetComponent<UIEventTrigger>();
        _continue.onClick.Clear();
        _continue.onClick.Add(new EventDelegate(delegate { AllClearLineUp(); }));


        for (int aci = 0; aci < MAX_PVE_FORMATION_NUM; ++aci)
        {
            m_arrObjPVELineUps[aci] = NGUITools.AddChild(_grid, _objLineUp);
            // The name carries the index. LineUpCenter removes "Line" and parses the rest, so
            // Line3 gives 3.
            m_arrObjPVELineUps[aci].name = "Line"+aci;
            m_arrPVELineUpUIs[aci] = m_arrObjPVELineUps[aci].GetComponent<UIItemManager>();


            for (int aciinner = 0; aciinner < MAX_SINGLE_FORMATION_POS_NUM; ++aciinner)
            {
                //PVE主角信息
                GameObject _playerinfoTmp = (GameObject)m_arrPVELineUpUIs[aci]["obj_CardParent" + aciinner];
                m_arrObjPVEPlayerInfos[aci, aciinner] = _playerinfoTmp;
                m_arrPVEPlayerInfoUIs[aci, aciinner] = _playerinfoTmp.GetComponent<UIItemManager>();

                //头像
                GameObject _headTmp = NGUITools.AddChild(_playerinfoTmp, Resources.Load<GameObject>("Other/GameIcon"));
                m_arrObjHeadIcons[aci, aciinner] = _headTmp;
                m_arrHeadIconUIs[aci, aciinner] = _headTmp.GetComponent<UIItemManager>();

                GameObject _pos3 = m_arrPVELineUpUIs[aci]["obj_pos" + aciinner] as GameObject;

                UIEventTrigger _pos3Trigger = _pos3.GetComponent<UIEventTrigger>();

                // A C# for-loop variable is shared by every delegate that captures it, so each
                // handler needs these per-iteration copies or all of them would see the final
                // counter values.
                int _index = aci;

                int _linePos = aciinner;

                if (_pos3Trigger)
                {
                    _pos3Trigger.onClick.Clear();
                    _pos3Trigger.onClick.Add(new EventDelegate(delegate { PVESelectLinePage(_index, _linePos); }));

                }
            }
            // Keeps the sibling order equal to the formation index so the grid lays the lines out
            // in formation order.
            m_arrObjPVELineUps[aci].transform.SetSiblingIndex(aci);
        }
        m_grid.Reposition();
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();

        Init();
    }

    public void ShowUp(LineUpType lineUpType)
    {
        m_eLineUpType = lineUpType;
        ShowUp();
    }

    public void Init()
    {
        //初始化界面
        for (int aci = 0; aci < MAX_PVE_FORMATION_NUM; ++aci)
        {
            PlayerSingleCard _leaderCard = null;
            List<PlayerSingleCard> _subList = new List<PlayerSingleCard>();
            for (int aciinner = 0; aciinner < MAX_SINGLE_FORMATION_POS_NUM; ++aciinner)
            {
                // ushort.MaxValue marks an empty slot, whose head icon and info object are hidden
                // instead of filled.
                if (CoreDataManager.instance.PlayerBattleArray[aci, aciinner] != (ushort.MaxValue))
                {
                    m_arrObjPVEPlayerInfos[aci, aciinner].SetActive(true);
                    PlayerSingleCard _cardTmp1 = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[aci, aciinner]);
                    //设置头像
                    m_arrObjHeadIcons[aci, aciinner].SetActive(true);
                    _cardTmp1.SetIcon(m_arrHeadIconUIs[aci, aciinner]);
                    // Slot 0 holds the leader and slots 1 and 2 go into the sub list; both are
                    // passed to SetLineConten for the line summary.
                    if (aciinner == 0)
                    {
                        _leaderCard = _cardTmp1;
                    }
                    else
                    {
                        _subList.Add(_cardTmp1);
                    }

                    CardItemUIManager.instance.SetPVELineUp(m_arrPVEPlayerInfoUIs[aci, aciinner], _cardTmp1);
                }
                else
                {
                    m_arrObjHeadIcons[aci, aciinner].SetActive(false);
                    m_arrObjPVEPlayerInfos[aci, aciinner].SetActive(false);
                }
            }
            // The summary is set even for an empty line, with a null leader and an empty list.
            UIItemManager _contentHint = ((GameObject)m_arrPVELineUpUIs[aci]["obj_CardContent"]).GetComponent<UIItemManager>();
            CardItemUIManager.instance.SetLineConten(_contentHint, _leaderCard, _subList);
        }

    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// The infinite scroll view calls this when a cell object is reused. It reactivates the cell
    /// and rebinds its three slot triggers to arrIndex, replacing the handlers added in UIInstance.
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrObjPVELineUps[arrIndex].SetActive(true);
        for (int aci = 0; aci < MAX_SINGLE_FORMATION_POS_NUM; ++aci)
        {
            GameObject _pos3 = m_arrPVELineUpUIs[arrIndex]["obj_pos" + aci] as GameObject;

            UIEventTrigger _pos3Trigger = _pos3.GetComponent<UIEventTrigger>();

            if (_pos3Trigger)
            {
                _pos3Trigger.onClick.Clear();

                int _aci = aci;

                _pos3Trigger.onClick.Add(new EventDelegate(delegate { PVESelectLinePage(arrIndex, _aci); }));
            }
        }
    }

    private void PVESelectLinePage(int lineUpIndex, int lineUpPos)
    {
        CardBagUIViewManager.instance.ShowUp(lineUpIndex,lineUpPos);
    }
    /// <summary>
    /// Only the three listed types navigate; any other value leaves the back button with no effect.
    /// </summary>
    private void PVELineUpPageBack()
    {
        switch (m_eLineUpType)
        {
            case LineUpType.LineUpType_Pve:
                CardBagUIViewManager.instance.ShowUp();
                break;
            case LineUpType.LineUpType_Pvp:
                SelectPVPEnemyManager.instance.ShowUp();
                break;
            case LineUpType.LineUpType_Vs:
                PVPBattleVSUIManager.instance.ShowUp();
                break;
        }
    }

    /// <summary>
    /// Sends the reset request only if at least one of the current line's three slots is occupied,
    /// so an already empty line causes no request.
    /// </summary>
    public void AllClearLineUp()
    {
        //检查是否清空了

        bool _isSend = false;
        for (int aci = 0; aci < MAX_SINGLE_FORMATION_POS_NUM; ++aci)
        {
            if (CoreDataManager.instance.PlayerBattleArray[m_byCurrLineUp, aci] != (ushort.MaxValue))
            {
                _isSend = true;
            }
        }
        Debug.LogWarning("isSend    " + _isSend);
        if (_isSend)
        {
            FormationManager.inatance.SendReSetPlayerPVEBattleArray(m_byCurrLineUp);
        }
    }

    private void LineUpCenter(GameObject obj)
    {
        string _num = obj.name.ToString();

        string _changednum = _num.Replace("Line", string.Empty);

        m_byCurrLineUp = byte.Parse(_changednum);

        m_uiManager["localPos_Point"] = new Vector3(-100 + m_byCurrLineUp * 50, 0);

        if (m_byCurrLineUp == 0)
        {
            m_objClear.SetActive(false);
        }
        else
        {
            m_objClear.SetActive(true);
        }
    }

    public void OnResetPlayerPVEBattleArray(object sender, System.EventArgs e)
    {
        ShowUp();
    }
}
