/*
 * Lists the recipes that turn one source item into other items, one row per recipe, and sends a
 * composite request when a row's button is pressed. UIInstance builds the panel and a fixed pool
 * of five rows, each with a left and right icon, and registers the server reply handler.
 * ShowUp(uint) stores the source code and Init then reads the recipe table to fill rows, enable
 * buttons and resize the background. Each server reply runs Init again, so counts and button
 * states follow the bag contents.
 */
using System;
using UnityEngine;
/// <summary>
/// bing fu make ui
/// </summary>
public class BingFuMakeUIView : PopUpTypeUIViewBase
{
    #region member variable
    /// <summary>
    /// max children num
    /// </summary>
    private const int MAX_CHILDREN_NUM = 5;
    /// <summary>
    /// ui item manager
    /// </summary>
    private UIItemManager m_uiManager = null;

    /// <summary>
    /// One row object per slot, created once in UIInstance and then shown or hidden by Init; index
    /// i here, in m_arrChildrenUIs, in m_arrIconUIs and in m_arrTargetCodes always refers to the
    /// same row.
    /// </summary>
    private GameObject[] m_arrChildrenObjs;
    private UIItemManager[] m_arrChildrenUIs;
    /// <summary>
    /// Icon managers per row: column 0 holds the source item on the left, column 1 the target item
    /// on the right.
    /// </summary>
    private UIItemManager[,] m_arrIconUIs;
    private UIGrid m_grid;
    private UI2DSprite m_spriteBG;
    #endregion
    #region object data
    /// <summary>
    /// Item code whose recipes are listed; Init, GetItemNum lookups and CheckNeedNum all read it.
    /// </summary>
    private uint m_dwSourceCode;
    /// <summary>
    /// Target item code per row, written by Init and read by OnMackBtn for the row whose button was
    /// pressed.
    /// </summary>
    private uint[] m_arrTargetCodes;
    #endregion
    #region object private func
    /// <summary>
    /// create ins
    /// </summary>
    public BingFuMakeUIView()
    {
        UIInstance();
    }
    #endregion
    #region object self statement
    /// <summary>
    /// ins
    /// </summary>
    private static BingFuMakeUIView m_instance = null;
    /// <summary>
    /// ins 
    /// </summary>
    public static BingFuMakeUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BingFuMakeUIView();
            }
            return m_instance;
        }
    }
    #endregion
    #region object func
    /// <summary>
    /// instance ui
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"Item/BingFuMakePanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        GameObject _grid = m_uiManager["obj_Grid"] as GameObject;
        m_grid = _grid.GetComponent<UIGrid>();
        m_spriteBG = (m_uiManager["obj_bgPic"] as GameObject).GetComponent<UI2DSprite>();
        //instance children
        m_arrChildrenObjs = new GameObject[MAX_CHILDREN_NUM];
        m_arrChildrenUIs = new UIItemManager[MAX_CHILDREN_NUM];
        m_arrIconUIs = new UIItemManager[MAX_CHILDREN_NUM, 2];
        m_arrTargetCodes = new uint[MAX_CHILDREN_NUM];
        for (int i = 0; i < MAX_CHILDREN_NUM; i++)
        {
            m_arrChildrenObjs[i] = NGUITools.AddChild(_grid, Resources.Load<GameObject>(@"Item/SingleBingFuMake"));
            m_arrChildrenUIs[i] = m_arrChildrenObjs[i].GetComponent<UIItemManager>();
            // Sibling order follows the pool index, so the grid lays the rows out in the same
            // order as the arrays.
            m_arrChildrenObjs[i].transform.SetSiblingIndex(i);
            
            GameObject _iconLeft = NGUITools.AddChild(m_arrChildrenUIs[i]["obj_parentLeft"] as GameObject, Resources.Load<GameObject>(@"Other/GameIcon"));
            m_arrIconUIs[i, 0] = _iconLeft.GetComponent<UIItemManager>();
            GameObject _iconRight = NGUITools.AddChild(m_arrChildrenUIs[i]["obj_parentRight"] as GameObject, Resources.Load<GameObject>(@"Other/GameIcon"));
            m_arrIconUIs[i, 1] = _iconRight.GetComponent<UIItemManager>();
            // A fresh copy per iteration is captured so each button passes its own row; capturing
            // i would give every lambda the loop variable's final value.
            int _index = i;
            m_arrChildrenUIs[i]["onclick_OkBtn"] = new EventDelegate(() => OnMackBtn(_index));
        }
        m_grid.Reposition();
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(Hide);

        //message handle
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Card, (byte)eCard_S2CSubType.ArmssymbolComposite)] = OnBingFuMakeCallBack;
    }
    /// <summary>
    /// cb
    /// </summary>
    private void OnBingFuMakeCallBack(object sender, EventArgs e)
    {
        // Rebuilds the rows after the server answers a composite request.
        Init();
    }
    /// <summary>
    /// show panel
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    /// <summary>
    /// show up
    /// </summary>
    public void ShowUp(uint _code)
    {
        // The code must be stored before ShowUp, since ShowUp runs Init, which reads it.
        m_dwSourceCode = _code;
        ShowUp();
    }
    /// <summary>
    /// hide panel
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        // Closing this popup brings the item bag view back.
        ItemBagUIViewManager.instance.ShowUp();
    }
    /// <summary>
    /// btn on click
    /// </summary>
    /// <param name="index"></param>
    private void OnMackBtn(int index)
    {
        // Presses are ignored while an earlier request still awaits its reply.
        if (MessageManager.s_instance.m_bWaiting)
            return;
        CardManager.inatance.ArmssymbolComposite(m_arrTargetCodes[index]);
    }
    /// <summary>
    /// init
    /// </summary>
    private void Init()
    {
        StaticNeedMaterials[] arrNeeds = CoreStaticDataManager.instance.GetNeedMaterialsForSymbol(m_dwSourceCode);
        // The background grows 190 per row beyond the first; with 3 recipes it is 560 + 2 × 190 =
        // 940.
        m_spriteBG.height = 560 + (arrNeeds.Length - 1) * 190;
        for (int i = 0; i < arrNeeds.Length; i++)
        {
            //init data
            m_arrChildrenObjs[i].SetActive(true);
            // m_arg1 of a recipe entry is taken as the target code and m_arg3 as how many of the
            // source item it needs.
            m_arrTargetCodes[i] = (uint)arrNeeds[i].m_arg1;
            ushort _needNum = (ushort)arrNeeds[i].m_arg3;
            //init source ui
            PlayerSingleItem _itemSource = new PlayerSingleItem(m_dwSourceCode, _needNum);
            _itemSource.SetIcon(m_arrIconUIs[i, 0]);
            //init target ui
            PlayerSingleItem _itemTarget = new PlayerSingleItem(m_arrTargetCodes[i], 1);
            _itemTarget.SetIcon(m_arrIconUIs[i, 1]);
            // The button is green and enabled only when the bag holds at least the needed count of
            // the source item.
            if (CheckNeedNum(_needNum))
            {
                m_arrChildrenUIs[i]["enable_Btn"] = true;
                m_arrChildrenUIs[i]["sprite_BtnPic"] = "btn_most_green";
                m_arrChildrenUIs[i]["label_BtnText"] = Localization.Get("14109");
            }
            else
            {
                m_arrChildrenUIs[i]["enable_Btn"] = false;
                m_arrChildrenUIs[i]["sprite_BtnPic"] = "btn_most_grey";
                m_arrChildrenUIs[i]["label_BtnText"] = Localization.Get("113102");
            }
            //set label
            m_arrChildrenUIs[i]["label_leftName"] = string.Format("{0}({1}/{2})", Localization.Get(_itemSource.m_itemName), _needNum, GetItemNum(m_dwSourceCode));
            // Both labels read as "name(needed/held)"; the target side always needs 1.
            m_arrChildrenUIs[i]["label_rightName"] = string.Format("{0}(1/{1})", Localization.Get(_itemTarget.m_itemName), GetItemNum(m_arrTargetCodes[i]));
        }
        // Slots past the recipe count are hidden.
        for (int i = arrNeeds.Length; i < MAX_CHILDREN_NUM; i++)
        {
            m_arrChildrenObjs[i].SetActive(false);
        }
        // The grid moves up 95 per extra row, half of the background's 190 growth; 3 rows put it
        // at 30 + 2 × 95 = 220.
        m_grid.transform.localPosition = new Vector3(0, 30 + (arrNeeds.Length - 1) * 95);
    }

    /// <summary>
    /// Returns the wDura field of the first bag entry whose code matches, or 0 when no entry
    /// matches.
    /// </summary>
    private ushort GetItemNum(uint code)
    {
        for (int i = 0; i < CoreDataManager.instance.ItemBag.Count; i++)
        {
            if (CoreDataManager.instance.ItemBag[i].m_Stream.ItemPart.dwCode == code)
            {
                return CoreDataManager.instance.ItemBag[i].m_Stream.ItemPart.wDura;
            }
        }
        return 0;
    }

    private bool CheckNeedNum(ushort needNum)
    {
        return GetItemNum(m_dwSourceCode) >= needNum;
    }
    #endregion
}
