/*
 * Singleton with no state that checks whether the player holds enough of a currency, or enough
 * energy, before spending it. Each method compares the matching CoreDataManager balance with cost.
 * If the balance is lower, it shows a localized warning with an OK button and returns false;
 * otherwise it returns true and shows nothing. No method changes a balance, so callers still
 * deduct the amount themselves.
 */
using UnityEngine;

public class PlayerReSourceCheck
{
    public PlayerReSourceCheck()
    {

    }

    static PlayerReSourceCheck m_instance = null;

    public static PlayerReSourceCheck instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PlayerReSourceCheck();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// A balance equal to cost passes, since only a strictly smaller balance fails.
    /// </summary>
    public bool CheckDiamond(uint cost)
    {
        if (CoreDataManager.instance.Diamond < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("118102"), Localization.Get("btn_ok"), null);    
            return false;
        }
        return true;
    }

    public bool CheckMoney(uint cost)
    {
        if (CoreDataManager.instance.Money < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("113103"), Localization.Get("btn_ok"), null);        
            return false;
        }
        return true;
    }

    public bool CheckSoulPoint(uint cost)
    {
        if (CoreDataManager.instance.SoulPoint < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);
            return false;
        }
        return true;
    }

    public bool CheckFriendPoint(uint cost)
    {
        if (CoreDataManager.instance.FriendPoint < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("113111"), Localization.Get("btn_ok"), null);
            return false;
        }
        return true;
    }

    public bool CheckPVPPoint(uint cost)
    {
        if (CoreDataManager.instance.PVPPoint < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("113112"), Localization.Get("btn_ok"), null);
            return false;
        }
        return true;
    }
    

    public bool CheckEnergy(uint cost)
    {
        if (CoreDataManager.instance.CurrEnergy < cost)
        {
            WarnManager.instance.ShowUp(Localization.Get("112101"), Localization.Get("btn_ok"), null);
            return false;
        }
        return true;
    }
}
