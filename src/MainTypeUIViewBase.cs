/*
 * UIManager keeps one main-type view in m_objMain, and showing a view hides and replaces the
 * previous one.
 */
using UnityEngine;

public abstract class MainTypeUIViewBase : UIViewBase
{

    protected MainTypeUIViewBase()
    {

    }

    public override void ShowUp()
    {
        if (UIManager.instance.m_objMain != null)
        {
            UIManager.instance.m_objMain.Hide();
            UIManager.instance.m_objMain = null;
        }

        UIManager.instance.m_objMain = this;
        this.m_objSelf.SetActive(true);
    }

    public override void Hide()
    {
        this.m_objSelf.SetActive(false);
    }
}
