/*
 * Runs the change-nickname popup. The panel is built once in the constructor, with its buttons
 * wired and the diamond cost read from LuaFormulae at that moment. Each ShowUp puts the current
 * nickname into the input as its default text. OnRandom writes a random surname plus given name
 * into the label, and OnChangeName sends the trimmed label text through OtherManager once its
 * checks pass.
 */
using UnityEngine;

public class ChangeNickNameUIManager : PopUpTypeUIViewBase
{
    public UIItemManager m_uiManager;


    public GameObject obj_NickNameInput;

    private UIInput input;

    private ushort needDiamond;

    static System.Action rp;

    private static ChangeNickNameUIManager m_instance = null;
    public static ChangeNickNameUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ChangeNickNameUIManager();
            }
            return m_instance;
        }
    }

    public ChangeNickNameUIManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/ChangeNickNameUIPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["onClick_OkBtn"] = new EventDelegate(OnChangeName);
        m_uiManager["onClick_CancelBtn"] = new EventDelegate(Hide);
        m_uiManager["onClick_Random"] = new EventDelegate(OnRandom);

        // The cost is read only here, so this singleton keeps the value it got at creation.
        needDiamond = LuaFormulae.instance.ChangeNickNameDiamond();
        m_uiManager["label_NeedDiamond"] = needDiamond;
        obj_NickNameInput = (GameObject)m_uiManager["obj_NickNameInput"];
        input = obj_NickNameInput.GetComponent<UIInput>();
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        input.defaultText = CoreDataManager.instance.NickName;
        input.UpdateLabel();
    }

    public void OnRandom()
    {
        int ranNum1 = Random.Range(0, CoreStaticDataManager.instance.m_lstSurname.Length);
        int ranNum2 = Random.Range(0, CoreStaticDataManager.instance.m_lstName.Length);
        string ranName = CoreStaticDataManager.instance.m_lstSurname[ranNum1].surname + CoreStaticDataManager.instance.m_lstName[ranNum2].name;

        // Writes to the label directly, and that label text is what OnChangeName reads.
        input.label.text = ranName;
    }

    public void OnChangeName()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // A name that equals the current nickname after trimming sends nothing.
        if (input.label.text.Trim() == CoreDataManager.instance.NickName)
        {
            return;
        }
        if (CoreDataManager.instance.Diamond < needDiamond)
        {
            // When diamonds run short, a warning is shown whose callback reopens this popup.
            WarnManager.instance.ShowUp(Localization.Get("110008"), Localization.Get("10001"), () =>
            {
                instance.ShowUp();
            });
            return;
        }
        if (OtherManager.inatance.ChangeName(input.label.text.Trim()))
        {
            MyDebugger.Log("Send Change Name");
        }
        else
        {
            MyDebugger.Log("Conn error");
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
    
}
