/*
 * Shows one mail's title and text and, while its prize is unclaimed, its rewards, then drives the
 * claim sequence. MailUIManager opens it with ShowUp(info), and Init fills the panel from the
 * stored info. OK sends MailGivePrize. The prize response shows the rewards and asks for the mail
 * to be deleted, and the delete response closes this popup and reopens the mail list. Both
 * response handlers are registered in the constructor, so they exist from the first use of the
 * singleton.
 */
using System;
using UnityEngine;

public class MailDetailUIManager : PopUpTypeUIViewBase
{
    UIItemManager m_uiManager;
    MailDetalCallBack mailDetailInfo;
    RewardTypeUI m_cReward;
    GameObject m_objTable;
    UIGrid m_gridBtn;

    public MailDetailUIManager()
    {
        UIInstance();
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(ePackType.PACK_MAIL, (byte)eMailSTC.eMailSTC_GetMailPriceRes)] = OnGetMailPrice;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(ePackType.PACK_MAIL, (byte)eMailSTC.eMailSTC_DeleteOneMailRes)] = OnDeleteOneMail;
    }
    private static MailDetailUIManager m_instance = null;
    public static MailDetailUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MailDetailUIManager();
            }
            return m_instance;
        }
    }
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Task/MailDetailPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_objTable = m_uiManager["obj_table"] as GameObject;
        m_cReward = new RewardTypeUI(m_objTable);

        m_gridBtn = (m_uiManager["obj_btnGrid"] as GameObject).GetComponent<UIGrid>();

        m_uiManager["btn_Ok"] = new EventDelegate(OnOk);
        m_uiManager["btn_Cancel"] = new EventDelegate(OnCancel);
    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    /// <summary>
    /// Stores the mail first, because the parameterless ShowUp calls Init, which reads
    /// mailDetailInfo.
    /// </summary>
    public void ShowUp(MailDetalCallBack info)
    {
        mailDetailInfo = info;
        ShowUp();
    }
    public void Init()
    {
        m_uiManager["label_MailTitle"] = mailDetailInfo.m_sMailInfo.m_szTitle;
        m_uiManager["label_MailConten"] = mailDetailInfo.m_sMailInfo.m_szContent;

        // An unclaimed prize shows the reward table and OK button; a claimed one hides both.
        if (!mailDetailInfo.m_sMailInfo.m_bGetPrize)
        {
            m_objTable.SetActive(true);
            // Clears earlier values because the same RewardTypeUI is reused for every mail;
            // InitPostion runs only after all values are set.
            m_cReward.ResetValueType();
            m_cReward.SetDiamond(mailDetailInfo.m_dwDiamond);
            m_cReward.SetMoney(mailDetailInfo.m_dwMoney);
            m_cReward.SetFriendPoint(mailDetailInfo.m_dwFriendPoint);
            m_cReward.SetPvpPoint(mailDetailInfo.m_dwPVPPoint);
            m_cReward.SetSoulPoint(mailDetailInfo.m_dwSoulPoint);
            m_cReward.SetIcons(mailDetailInfo.m_arrCards, mailDetailInfo.m_arrItems);
            m_cReward.InitPostion();
            (m_uiManager["obj_okBtn"] as GameObject).SetActive(true);
        }
        else
        {
            m_objTable.SetActive(false);
            (m_uiManager["obj_okBtn"] as GameObject).SetActive(false);
        }
        // Re-lays out the button grid after the OK button's visibility has changed.
        m_gridBtn.Reposition();

        Bounds _bounds = NGUIMath.CalculateRelativeWidgetBounds((m_uiManager["obj_conten"] as GameObject).transform);
        // Background height is the content bounds' height truncated to int plus 440, e.g. content
        // 312.6 units tall gives 752.
        m_uiManager["height_BG"] = (int)(_bounds.max.y - _bounds.min.y) + 440;
    }
    public override void Hide()
    {
        base.Hide();
    }

    public void OnCancel()
    {
        Hide();
        MailUIManager.instance.ShowUp();
    }

    public void OnOk()
    {
        MailManager.instance.MailGivePrize(mailDetailInfo.m_sMailInfo.m_dwMailID);
    }

    void OnGetMailPrice(object sender, EventArgs e)
    {
        RewardUIViewManager.instance.ShowUp(e as MailPriceResponse);
        // Deletion is requested only after the prize response arrives, and its own response then
        // closes this popup.
        MailManager.instance.MailDeleteOneMail(mailDetailInfo.m_sMailInfo.m_dwMailID);
    }
    void OnDeleteOneMail(object sender, EventArgs e)
    {
        Hide();
        MailUIManager.instance.ShowUp();
    }
}
