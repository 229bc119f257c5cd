/*
 * Popup where the player types a numeric gift code and sends it for exchange. OnUseCDK rejects
 * input that is not a number in the accepted range with a warning, then registers a one-shot reply
 * handler and sends the code.
 */
using System;
using UnityEngine;

/// <summary>
/// exchange gift by inputting card code
/// </summary>
public class CDKPrizeUIView : PopUpTypeUIViewBase
{
    #region member variable
    /// <summary>
    /// ui item manager
    /// </summary>
    private UIItemManager m_uiManager = null;

    /// <summary>
    /// Together with MIN_CDK_VALUE this admits only 19-digit numbers, from 1000000000000000000 to
    /// 9999999999999999999; both fit in ulong.
    /// </summary>
    private const ulong MAX_CDK_VALUE = 9999999999999999999;

    private const ulong MIN_CDK_VALUE = 1000000000000000000;


    private UIInput m_inputCDK;
    #endregion
    #region object private func
    /// <summary>
    /// create ins
    /// </summary>
    public CDKPrizeUIView()
    {
        UIInstance();
    }
    #endregion
    #region object self statement
    /// <summary>
    /// ins
    /// </summary>
    private static CDKPrizeUIView m_instance = null;
    /// <summary>
    /// ins 
    /// </summary>
    public static CDKPrizeUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CDKPrizeUIView();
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
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"Other/CDKPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_inputCDK = (m_uiManager["obj_CDKInput"] as GameObject).GetComponent<UIInput>();
        m_uiManager["onClick_OkBtn"] = new EventDelegate(OnUseCDK);
        m_uiManager["onClick_BackBtn"] = new EventDelegate(Hide);
    }

    /// <summary>
    /// show panel
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();
        // The input box is cleared each time the popup opens.
        m_inputCDK.value = string.Empty;
    }

    private void OnInitOver(object sender, EventArgs e)
    {
        UIManager.instance.InstanceLoadingPage();
    }
    private void OnUseCDK()
    {
        if (MessageManager.s_instance.m_bWaiting)
            return;
        string text = m_inputCDK.value;

        ulong inputCard;
        // TryParse fails on empty, signed, non-digit or too large text, which gets the same
        // warning as an out-of-range number.
        if (!ulong.TryParse(text, out inputCard))
        {
            WarnManager.instance.ShowUp(Localization.Get("23108"), Localization.Get("btn_ok"), null);
            return;
        }

        if (inputCard > MAX_CDK_VALUE || inputCard < MIN_CDK_VALUE)
        {
            WarnManager.instance.ShowUp(Localization.Get("23108"), Localization.Get("btn_ok"), null);
            return;
        }

        // The handler clears its own registration before calling HTSDK.OnUseGiftCode, so each
        // reply is handled once per request sent.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Armory, ((byte)eArmory_S2CSubType.changeCard))] = (sender, e) =>
            {
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Armory, ((byte)eArmory_S2CSubType.changeCard))] = null;
                HTSDK.instance.OnUseGiftCode(inputCard.ToString());
            };
        OtherManager.inatance.UseCDK(inputCard);
    }
    #endregion

}
