/*
 * Runs the pop-up that turns music and sound on or off, using two sliders backed by flags in
 * LocalSaveManager. Each ShowUp reloads the sliders from the saved flags, and each slider change
 * writes its flag back. The sliders therefore act as on/off switches, not volume levels.
 */
using UnityEngine;

public class OptionMusicUIManager : PopUpTypeUIViewBase
{
    public UIItemManager m_uiManager;

    private static OptionMusicUIManager m_instance = null;
    public static OptionMusicUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OptionMusicUIManager();
            }
            return m_instance;
        }
    }

    public OptionMusicUIManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Option/OptionMusicUIPanel"));
        // Depth 250 places this pop-up above the panels in these files that use depth 100.
        NGUITools.AdjustDepth(this.m_objSelf, 250);

        this.m_uiManager = this.m_objSelf.GetComponent<UIItemManager>();


        this.m_uiManager["onClick_OkBtn"] = new EventDelegate(Back);

        this.m_uiManager["MusicSliderOnChange"] = new EventDelegate(SetMusic);
        this.m_uiManager["SoundSilderOnChange"] = new EventDelegate(SetSound);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {

        // Saved flags map to the slider ends: 1 for on, 0 for off.
        this.m_uiManager["MusicSliderValue"] = LocalSaveManager.instance.MusicPlay ? 1f : 0f;
        this.m_uiManager["SoundSilderValue"] = LocalSaveManager.instance.SoundPlay ? 1f : 0f;
    }

    public void SetMusic()
    {
        float value = (float)this.m_uiManager["MusicSliderValue"];

        // Values above 0.5 mean on, so 0.6 stores true, while exactly 0.5 stores false.
        LocalSaveManager.instance.MusicPlay = value > 0.5f ? true : false;
    }

    public void SetSound()
    {
        float value = (float)this.m_uiManager["SoundSilderValue"];

        // Same 0.5 threshold as SetMusic, applied to the sound flag.
        LocalSaveManager.instance.SoundPlay = value > 0.5f ? true : false;
    }


    public void Back()
    {
        // The button sound plays before the pop-up hides.
        SoundManager.instance.NormalBtnSound();
        Hide();
    }
}
