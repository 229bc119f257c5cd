/*
 * Runs the nickname creation popup on the start page. ShowUp clears the input, and OnRandom fills
 * it with a random surname plus given name. OnCreateNickName checks the name's display width and
 * then asks LoginManager to create the character on the current server_ID.
 */
using System;
using System.Text;
using UnityEngine;

public class CreateNickNameViewManager : PopUpTypeUIViewBase
{
    private UIItemManager m_uiManager;
    private UIInput m_inputNickName;

    private static CreateNickNameViewManager m_instance = null;
    public static CreateNickNameViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CreateNickNameViewManager();
            }
            return m_instance;
        }
    }

    public CreateNickNameViewManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("StartPage/CreateNickNamePanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_inputNickName = ((GameObject)m_uiManager["obj_NickNameInput"]).GetComponent<UIInput>();
        m_uiManager["onClick_OkBtn"] = new EventDelegate(OnCreateNickName);
        m_uiManager["onClick_randomBtn"] = new EventDelegate(OnRandom);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        m_inputNickName.value = string.Empty;
    }

    private void OnCreateNickName()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        string nickName = m_inputNickName.value;
        // Empty input, or input equal to the localized placeholder text, counts as no name and
        // does nothing.
        if (!string.IsNullOrEmpty(nickName) && nickName != string.Concat(new object[] { Localization.Get("ui_login_name_inputfield") }))
        {
            // Width counts one for each character whose UTF-8 encoding is a single byte and two
            // otherwise. For example, "Ab" counts 2 and two CJK characters count 4.
            int length = 0;
            for (int i = 0; i < nickName.Length; i++)
            {
                if (Encoding.UTF8.GetByteCount(nickName.Substring(i, 1)) == 1)
                {
                    length++;
                }
                else
                {
                    length += 2;
                }
            }
            // Names wider than 12 are rejected.
            if (length > 12)
            {
                // The warning's callback is ShowUp, which also clears the input.
                WarnManager.instance.ShowUp(string.Concat(new object[] { Localization.Get("tips_username_standard") }), string.Concat(new object[] { Localization.Get("btn_ok") }), ShowUp);
                return;
            }
            if (length == 0)
            {
                WarnManager.instance.ShowUp(string.Concat(new object[] { Localization.Get("tips_username_standard") }), string.Concat(new object[] { Localization.Get("btn_ok") }), ShowUp);
                return;
            }
            LoginManager.inatance.CreateCharacter(LoginManager.inatance.server_ID, nickName);
        }
    }

    public void OnRandom()
    {
        int ranNum1 = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_lstSurname.Length);
        int ranNum2 = UnityEngine.Random.Range(0, CoreStaticDataManager.instance.m_lstName.Length);
        string ranName = CoreStaticDataManager.instance.m_lstSurname[ranNum1].surname + CoreStaticDataManager.instance.m_lstName[ranNum2].name;

        m_inputNickName.value = ranName;
    }
}
