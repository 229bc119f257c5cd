/*
 * Holds three lazily created singleton guide panels, each built once from a prefab at depth 300
 * and shown or hidden by toggling its root object. GuideShowUIView darkens the screen with a
 * low-resolution mask texture that leaves a clear rectangle around a target area. It lets a click
 * advance the guide after half a second. GuideClickUIView moves a pointer over a given button.
 * GuideTalkUIView types out a localized line beside a left or right portrait, keeping NGUI color
 * tags balanced while it types. It advances the guide on a click once the line is complete.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 显示区域引导的界面
/// </summary>
public class GuideShowUIView : UIViewBase
{
    UIItemManager m_uiManager;

    bool m_bCanClose = false;

    MyOneShotTimer m_timer;

    UISprite m_spriteMark;

    /// <summary>
    /// Mask of 108 by 162 cells, each covering 10 by 10 units of a 1080 by 1620 area centered on
    /// the origin.
    /// </summary>
    Texture2D m_maskPic;

    Vector2 m_v2Size = Vector2.zero;
    Vector3 m_v3Pos = Vector3.zero;
    #region 构造

    public GuideShowUIView()
    {
        UIInstance();
    }
    #endregion
    #region 单例

    static GuideShowUIView m_instance = null;
    public static GuideShowUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuideShowUIView();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/GuideMarkPanel"));
        NGUITools.AdjustDepth(m_objSelf, 300);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        GameObject tMark = (GameObject)m_uiManager["obj_mark"];
        m_spriteMark = tMark.GetComponent<UISprite>();
        //注册事件
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnClick);
        // Created once here; Init rewrites its pixels on every show, and the sprite built from it
        // keeps using the same texture.
        m_maskPic = new Texture2D(108, 162, TextureFormat.RGBA32, false);
        m_uiManager["sprite2d_maskPic"] = Sprite.Create(m_maskPic, new Rect(0, 0, 108, 162), new Vector2(.5f, .5f));
    }

    void Init()
    {
        m_bCanClose = false;
        m_spriteMark.cachedTransform.localPosition = m_v3Pos;
        m_spriteMark.height = (int)m_v2Size.y;
        m_spriteMark.width = (int)m_v2Size.x;
        // Converts the centered rectangle to cell indices: shift by half the area (540, 810),
        // subtract half the size, and divide by 10. For pos (0, 0) and size (200, 100), x runs
        // from 44 to 64 and y from 76 to 86.
        int xstart = ((int)m_v3Pos.x + 540 -(int)m_v2Size.x/2) / 10;
        int xend = xstart + (int)m_v2Size.x / 10;
        int ystart = ((int)m_v3Pos.y + 810 - (int)m_v2Size.y / 2) / 10;
        int yend = ystart + (int)m_v2Size.y / 10;
        Color[] tColor = new Color[108 * 162];
        for (int i = 0; i < 162; i++)
        {
            for (int j = 0; j < 108; j++)
            {
                // Both bounds are inclusive, so the clear area is one cell wider and taller than
                // size / 10; every other cell gets alpha 0.7.
                if (i >=ystart && i<=yend && j>= xstart && j <= xend)
                {
                    // The index i * 108 + j lays cells out row by row, the order in which
                    // SetPixels reads the array.
                    tColor[i*108+j] = new Color(0, 0, 0, 0);
                }
                else
                {
                    tColor[i * 108 + j] = new Color(0, 0, 0, 0.7f);
                }
            }
        }
        m_maskPic.SetPixels(tColor);
        // Apply uploads the changed pixels; without it the mask would keep showing its previous
        // image.
        m_maskPic.Apply();

        if (m_timer == null)
        {
            // Clicks are ignored for the first 0.5 seconds of each show; the timer is created once
            // and restarted on later shows.
            m_timer = new MyOneShotTimer(0.5f, () =>
                {
                    m_bCanClose = true;
                });
        }
        else
        {
            m_timer.ReStartTimer();
        }
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        Init();
    }

    /// <summary>
    /// Size and position use the same units as the mark sprite's local position and must be stored
    /// before Init reads them.
    /// </summary>
    public void ShowUp(Vector2 _size,Vector3 _pos)
    {
        m_v2Size = _size;
        m_v3Pos = _pos;
        ShowUp();
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }

    void OnClick()
    {
        // A click before the delay ends does nothing.
        if (m_bCanClose)
        {
            Hide();
            GuideManager.instance.GuideNextMove();
        }
    }
}

/// <summary>
/// 显示点击按钮的界面
/// </summary>
public class GuideClickUIView : UIViewBase
{
    UIItemManager m_uiManager;
    GameObject m_objParent;
    GameObject m_objBtn;

    #region 构造

    public GuideClickUIView()
    {
        UIInstance();
    }
    #endregion
    #region 单例

    static GuideClickUIView m_instance = null;
    public static GuideClickUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuideClickUIView();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/GuideClickPanel"));
        NGUITools.AdjustDepth(m_objSelf, 300);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_objParent = (GameObject)m_uiManager["obj_parent"];
    }

    void Init()
    {
        // Places the pointer at the button's world position, so m_objBtn must first be set through
        // ShowUp(GameObject). No click handler is registered, so hiding this panel is left to the
        // caller.
        m_objParent.transform.position = m_objBtn.transform.position;
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        Init();
    }

    public void ShowUp(GameObject _obj)
    {
        m_objBtn = _obj;
        ShowUp();
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }
}

/// <summary>
/// 引导对话
/// </summary>
public class GuideTalkUIView : UIViewBase
{
    UIItemManager m_uiManager;

    bool m_isOver = false;

    Sprite m_headPic;

    string m_szTalk;

    int m_index = 0;

    bool m_bIsLeft;

    MyMultiTimeTimer m_timer;

    GameObject m_objLeft;
    GameObject m_objRight;

    UI2DSprite m_2dLeft;
    UI2DSprite m_2dRight;

    StringBuilder sBuilder;
    /// <summary>
    /// Holds the opening color tag currently in effect; it is empty while the typed text is outside
    /// a colored span.
    /// </summary>
    string cachedColorString = string.Empty;

    #region 构造

    public GuideTalkUIView()
    {
        UIInstance();
    }
    #endregion
    #region 单例

    static GuideTalkUIView m_instance = null;
    public static GuideTalkUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuideTalkUIView();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/GuideTalkPanel"));
        NGUITools.AdjustDepth(m_objSelf, 300);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_objLeft = (GameObject)m_uiManager["obj_leftPic"];
        m_objRight = (GameObject)m_uiManager["obj_rightPic"];
        m_2dLeft = m_objLeft.GetComponent<UI2DSprite>();
        m_2dRight = m_objRight.GetComponent<UI2DSprite>();
        //注册事件
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnClick);
    }

    void Init()
    {
        // A fresh builder for each line, so no text from the previous line carries over.
        this.sBuilder = new StringBuilder();
        m_index = 0;
        m_isOver = false;
        cachedColorString = string.Empty;
        m_uiManager["label_talk"] = string.Empty;
        if (m_timer == null)
        {
            m_timer = new MyMultiTimeTimer(0.1f, -1, true, SetTalk);
        }
        else
        {
            m_timer.ReStartTimer();
        }

        // Only the portrait on the chosen side is shown, and it receives the head picture.
        if (m_bIsLeft)
        {
            m_objLeft.SetActive(true);
            m_objRight.SetActive(false);
            m_2dLeft.sprite2D = m_headPic;
        }
        else
        {
            m_objLeft.SetActive(false);
            m_objRight.SetActive(true);
            m_2dRight.sprite2D = m_headPic;
        }

    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        Init();
    }

    public void ShowUp(uint _code,string _talk,bool isLeft)
    {
        // _code selects the portrait texture and _talk is a localization key.
        m_headPic = CoreStaticDataManager.instance.GetResourceTextureById(_code);
        m_szTalk = Localization.Get(_talk);
        m_bIsLeft = isLeft;
        ShowUp();
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }

    void OnClick()
    {
        // The first click while typing stops the timer and shows the whole line; the next click
        // hides the panel and advances the guide.
        if (m_isOver)
        {
            Hide();
           GuideManager.instance.GuideNextMove();
        }
        else
        {
            m_timer.StopTimer();
            m_uiManager["label_talk"] = m_szTalk;
            m_isOver = true;
        }
    }


    void SetTalk()
    {
        if (m_index >= m_szTalk.Length)
        {
            m_isOver = true;
            m_timer.StopTimer();
            return;
        }
        char _szTalk = m_szTalk[m_index];
        // A '[' outside a span opens one: its 8 characters, such as [ff0000], are copied together
        // with a closing [-], so the partial text stays balanced. A '[' inside a span is taken as
        // the 3-character closing tag and skipped.
        if(_szTalk=='[')
        {
            if (string.IsNullOrEmpty(cachedColorString))
            {
                cachedColorString = m_szTalk.Substring(m_index, 8);
                sBuilder.Append(cachedColorString);
                sBuilder.Append("[-]");
                m_index += 8;
            }
            else
            {
                cachedColorString = string.Empty;
                m_index += 3;
            }
        }
        else
        {
            if (string.IsNullOrEmpty(cachedColorString))
            {
                this.sBuilder.Append(m_szTalk[m_index]);
            }
            else
            {
                // Inside a span, each character goes before the trailing [-]: after [ff0000] comes
                // 'a' and then 'b', the text reads [ff0000]ab[-].
                this.sBuilder.Remove(this.sBuilder.Length - 3, 3);
                this.sBuilder.Append(m_szTalk[m_index]);
                this.sBuilder.Append("[-]");
            }
            // Only plain characters update the label; a tick that lands on a tag moves the index
            // without any visible change.
            m_uiManager["label_talk"] = this.sBuilder.ToString();
            m_index++;
        }
    }
}
