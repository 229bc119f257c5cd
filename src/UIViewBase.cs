/*
 * Abstract view base: subclasses create m_objSelf, set m_bHasInstance in UIInstance, and define
 * ShowUp and Hide.
 */
using UnityEngine;

public abstract class UIViewBase
{

    protected bool m_bHasInstance = false;

    protected GameObject m_objSelf;

    protected UIViewBase()
    {

    }

    protected virtual void UIInstance()
    {
        this.m_bHasInstance = true;
    }

    public virtual void DeleteUIInstance()
    {
        this.m_bHasInstance = false;
    }

    public abstract void ShowUp();
    public abstract void Hide();
}
