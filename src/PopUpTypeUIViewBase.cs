using UnityEngine;

public abstract class PopUpTypeUIViewBase : UIViewBase
{

    protected PopUpTypeUIViewBase()
    {

    }

    /// <summary>
    /// Only one popup is tracked at a time; the previous popup is hidden before this one becomes
    /// current.
    /// </summary>
    public override void ShowUp()
    {
        if (UIManager.instance.m_objPopUp != null)
        {
            UIManager.instance.m_objPopUp.Hide();
            UIManager.instance.m_objPopUp = null;
        }

        UIManager.instance.m_objPopUp = this;

        // Throws if the subclass has not yet created m_objSelf.
        this.m_objSelf.SetActive(true);
    }

    public override void Hide()
    {
        this.m_objSelf.SetActive(false);
        // A popup closed by its own button is no longer the tracked one.
        if (UIManager.instance.m_objPopUp == this)
        {
            UIManager.instance.m_objPopUp = null;
        }
    }
}
