/*
 * Full-screen reveal of one recruited card: its picture, its localized name and a row of gold and
 * empty stars. ShowUp(card, onOver) stores the card and a callback. Init fills the view, plays the
 * animation and starts a 3.5-second timer. When the timer fires, Hide deactivates the panel and
 * then calls onOver, which lets RecruitResultUIViewManager chain one reveal after another.
 */
using System;
using UnityEngine;


public class RecruitResultCardUIView : UIViewBase
{
    private const int MAX_STAR_NUM = 6; //最大星星数

    UIItemManager m_uiManager = null;

    System.Action m_onOver;

	PlayerSingleCard m_pCard;

    UISprite[] m_arrStarSprites;

    public RecruitResultCardUIView()
    {
        UIInstance();
    }

    static RecruitResultCardUIView m_instance = null;

    public static RecruitResultCardUIView instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = new RecruitResultCardUIView();
            }

            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        base.UIInstance();

        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Effect/UI/WuJiang"));
        NGUITools.AdjustDepth(m_objSelf, 350);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_arrStarSprites = new UISprite[MAX_STAR_NUM];
        GameObject _objStarParent = (GameObject)m_uiManager["obj_starParent"];
        // Takes one sprite per child of the star parent, so that parent must have no more than
        // MAX_STAR_NUM children.
        for (int i = 0; i < _objStarParent.transform.childCount; i++)
        {
            m_arrStarSprites[i] = _objStarParent.transform.GetChild(i).GetComponent<UISprite>();
        }
    }

    void Init()
    {
        Sprite _picSprite = CoreStaticDataManager.instance.GetResourceTextureById(m_pCard.m_mainTexture);
        m_uiManager["sprite2d_Pic_1"] = _picSprite;
        m_uiManager["sprite2d_Pic_2"] = _picSprite;
        m_uiManager["label_CardName"] = Localization.Get( m_pCard.m_szCardName);

        // The star type is used as a count: a value of 4 makes stars 0 to 3 gold and stars 4 and 5
        // empty.
        for (int aci = 0; aci < (int)m_pCard.m_eStarType; ++aci)
        {
            m_arrStarSprites[aci].spriteName = "img_star_l_gold";
        }
        for (int aci = (int)m_pCard.m_eStarType; aci < m_arrStarSprites.Length; ++aci)
        {
            m_arrStarSprites[aci].spriteName = "img_star_l_empty";
        }

        MyOneShotTimer _timer = new MyOneShotTimer(3.5f, Hide);
        m_objSelf.animation.Play();
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
        SoundManager.instance.PlaySound(100034);
        Init();
    }

    public void ShowUp(PlayerSingleCard card, System.Action onOver)
    {
        m_onOver = onOver;
        m_pCard = card;
        ShowUp();
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
        m_objSelf.animation.Stop();
        if (null != m_onOver)
        {
            m_onOver();
        }
    }
}
