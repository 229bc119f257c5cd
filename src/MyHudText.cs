/*
 * Holds one HUD entry's transform, flags, sprite, label and value.
 */
using UnityEngine;

public class MyHudText
{
    public Transform m_objSelf;
    public bool m_bActive;
    public bool m_bCrit;
    public UISprite m_uiSprite;
    public UILabel m_uiLabel;
    public uint m_dwFinalValue;
}
