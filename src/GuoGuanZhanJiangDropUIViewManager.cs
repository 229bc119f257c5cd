/*
 * Shows a drop popup with only money and experience labels. ShowUp(drop, onClose) stores the drop
 * and the callback. The parameterless ShowUp calls the base show and fills the labels from m_drop,
 * so it relies on the overload having set m_drop first. The close button hides the panel and then
 * runs the callback if one was given.
 */
using System;
using UnityEngine;

public class GuoGuanZhanJiangDropUIViewManager : PopUpTypeUIViewBase
{
    private UIItemManager m_uiManager;

    private GuoGuanZhanJiangDrop m_drop;

    private System.Action m_onClose;

    private static GuoGuanZhanJiangDropUIViewManager m_instance = null;
    public static GuoGuanZhanJiangDropUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangDropUIViewManager();
            }
            return m_instance;
        }
    }

    public GuoGuanZhanJiangDropUIViewManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangDropPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// 弹出过关战将战斗掉落面板
    /// </summary>
    /// <param name="_drop">掉落数据协议</param>
    public void ShowUp(GuoGuanZhanJiangDrop _drop, System.Action _onclose = null)
    {
        this.m_drop = _drop;
        this.m_onClose = _onclose;

        ShowUp();
    }

    private void Init()
    {
        m_uiManager["label_Money"] = m_drop.m_dwMoney.ToString();

        // Experience is written as the bare number, with no plus sign.
        m_uiManager["label_Exp"] = m_drop.m_dwExp.ToString();
    }
    
    private void OnCloseBtn()
    {
        // Hides before the callback, so anything the callback opens appears after this panel is
        // gone.
        Hide();

        if (m_onClose != null)
        {
            m_onClose();
        }
    }
}
