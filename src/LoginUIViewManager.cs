/*
 * A login popup with an account input field. ShowUp clears the input. OnLogin ignores taps while a
 * request is waiting and rejects accounts that are empty or contain anything besides ASCII letters
 * and digits. A rejected account shows a warning that is given ShowUp as its callback. A valid
 * account is passed to MySDKManager.OnSDKLogin as both of its arguments.
 */
using UnityEngine;

public class LoginUIViewManager : PopUpTypeUIViewBase
{
    UIItemManager m_uiManager;
    UIInput m_inputAccount;

    public LoginUIViewManager() { this.UIInstance(); }

    static LoginUIViewManager m_instance = null;
    public static LoginUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoginUIViewManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("StartPage/LoginPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        this.m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_inputAccount = ((GameObject)m_uiManager["obj_AccountInput"]).GetComponent<UIInput>();
        m_uiManager["onclick_LoginBtn"] = new EventDelegate(OnLogin);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        m_inputAccount.value = string.Empty;
    }

    void OnLogin()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        if (string.IsNullOrEmpty(m_inputAccount.value) || CheckStringChineseAndSymbol(m_inputAccount.value))
        {
            // ShowUp is handed to the warning as its callback, and ShowUp clears the input field.
            WarnManager.instance.ShowUp(Localization.Get("110106"), Localization.Get("btn_ok"), ShowUp);
            return;
        }

        MySDKManager.instance.OnSDKLogin(m_inputAccount.value, m_inputAccount.value);
    }

    /// <summary>
    /// Returns true if any character is non-ASCII or is not a letter or digit. For example, "abc1"
    /// gives false, while "abc_1" gives true because of the underscore. An empty string gives
    /// false, so the caller checks for empty separately.
    /// </summary>
    private bool CheckStringChineseAndSymbol(string text)
    {
        char[] charArr = text.ToCharArray();
        for (int i = 0; i < charArr.Length; i++)
        {
            // Values above 127 are rejected first, because char.IsLetter alone would accept
            // non-ASCII letters such as Chinese characters.
            if (charArr[i] > 127)
            {
                return true;
            }
            if (!char.IsLetter(charArr[i]) && !char.IsNumber(charArr[i]))
            {
                return true;
            }

        }
        return false;
    }
}
