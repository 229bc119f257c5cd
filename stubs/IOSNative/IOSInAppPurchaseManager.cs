// Stand-in for the iOS Native store plugin (IOSInAppPurchaseManager): there is no App Store here, so
// purchases are reported disabled, loading the store fails, no products load, and every purchase
// completes unpaid (State Failed).
using System;
using System.Collections.Generic;

public class IOSInAppPurchaseManager
{
    public static event Action<ISN_Result> OnStoreKitInitComplete;
    public static event Action<IOSStoreKitResult> OnTransactionComplete;

    private static IOSInAppPurchaseManager m_instance = null;
    public static IOSInAppPurchaseManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new IOSInAppPurchaseManager();
            }
            return m_instance;
        }
    }

    private List<string> m_lstProductIds = new List<string>();
    public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

    public bool IsInAppPurchasesEnabled
    {
        get { return false; }
    }

    public void AddProductId(string productId)
    {
        m_lstProductIds.Add(productId);
    }

    public void LoadStore()
    {
        if (OnStoreKitInitComplete != null)
        {
            OnStoreKitInitComplete(new ISN_Result("The App Store is not available."));
        }
    }

    public void BuyProduct(string productId)
    {
        if (OnTransactionComplete != null)
        {
            OnTransactionComplete(new IOSStoreKitResult(InAppPurchaseState.Failed, "Payment for " + productId + " was not made."));
        }
    }
}
