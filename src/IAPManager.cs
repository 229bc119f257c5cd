/*
 * Handles iOS in-app purchases. IAPGoodsSetup registers the product ids from PayGoods and loads
 * the store; the init callback sets m_bInitOver, which BuyProduct requires. BuyProduct asks the
 * server for an order serial and starts the store purchase only when that serial arrives. A
 * completed purchase stores the receipt, and verfiyOrder posts it with the serial, offering a
 * retry on network errors. The callbacks are bound once in the constructor, through the lazily
 * created singleton.
 */
using UnityEngine;

public class IAPManager
{
    /// <summary>
    /// Set by the order-serial response before the store purchase starts; verfiyOrder posts it
    /// alongside the receipt.
    /// </summary>
    private string m_szLastOrderSerial = string.Empty;
    private string m_szLastPostString = string.Empty;
    public bool m_bInitOver = false;

    public IAPManager()
    {
        // Subscribed to static events, so every constructed instance receives these callbacks.
        IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
        IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
    }

    private static IAPManager m_instance = null;
    /// <summary>
    /// 获取单例对象
    /// </summary>
    public static IAPManager instance
    {
        get
        {
            if( m_instance == null)
            {
                m_instance = new IAPManager();

            }
            return m_instance;
        }
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    public void IAPGoodsSetup()
    {
        for (int i = 0; i < CoreStaticDataManager.instance.PayGoods.Length; ++i)
        {
            IOSInAppPurchaseManager.Instance.AddProductId(CoreStaticDataManager.instance.PayGoods[i].m_wDiscribe3);
        }
        IOSInAppPurchaseManager.Instance.LoadStore();
    }
    //购买物品的价格, 苹果审核系统会时不时的致使这个东西为空
    public string GetGoodPrice(string id)
    {
        // Returns an empty string when the id is not among the loaded products, including before
        // the store has loaded.
        for (int i = 0; i < IOSInAppPurchaseManager.Instance.Products.Count; i++)
        {
            if (IOSInAppPurchaseManager.Instance.Products[i].id == id)
            {
                return IOSInAppPurchaseManager.Instance.Products[i].localizedPrice;
            }
        }
        return string.Empty;
    }

	void OnStoreKitInitComplete(ISN_Result obj)
	{
        if (obj.IsSucceeded)
        {
            m_bInitOver = true;
        }
        else if(obj.IsFailed)
        {
            m_bInitOver = false;
            WarnManager.instance.ShowUp(obj.Error.Description, Localization.Get("10001"), null);
        }
    }

    void OnTransactionComplete(IOSStoreKitResult obj)
    {
        // Hides the indicator shown when the purchase began, whatever the outcome.
        MessageManager.s_instance.HideFenghuolun();
        if (obj.State == InAppPurchaseState.Purchased)
        {
            //购买成功,向服务端发送结算请求
            m_szLastPostString = obj.Receipt;
            verfiyOrder();
        }
        else
        {
            //购买失败
            WarnManager.instance.ShowUp(obj.Error.Description, Localization.Get("10001"), null);
        }
    }

    private void verfiyOrder()
    {
        MessageManager.s_instance.ShowFenghuolun();
        // The result callback hides the indicator again. On NETWORK_ERROR it offers verfiyOrder as
        // the retry action, which posts the same serial and receipt again.
        WebServiceBehaviour.instance.Post(m_szLastOrderSerial, m_szLastPostString, delegate(PayResultState result)
        {
            MessageManager.s_instance.HideFenghuolun();
            if (result == PayResultState.NETWORK_ERROR)
            {
                //结算超时，需要重新发送请求
                WarnManager.instance.ShowUp(Localization.Get("111102"), Localization.Get("10001"), verfiyOrder);
            }
            else if (result == PayResultState.FAILED)
            {
                WarnManager.instance.ShowUp(Localization.Get("111103"), Localization.Get("10001"), null);
            }
            else if (result == PayResultState.SUCCESS)
            {
                WarnManager.instance.ShowUp(Localization.Get("111104"), Localization.Get("btn_ok"), null);
            }
        });


    }
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="_good">道具</param>
    public void BuyProduct(SingleStoreGood _good)
    {
        // A server request is still pending.
        if (MessageManager.s_instance.m_bWaiting)//延时等待服务器返回的时候
        {
            return;
        }
        if (!IOSInAppPurchaseManager.Instance.IsInAppPurchasesEnabled)
        {
            WarnManager.instance.ShowUp(Localization.Get("111105"), Localization.Get("10001"), null);
            return;
        }
        if (!m_bInitOver)
        {
            WarnManager.instance.ShowUp(Localization.Get("111106"), Localization.Get("10001"), null);
            return;
        }
        // The handler is registered before the request below is sent, so the response cannot
        // arrive before it.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(100, 1)] = (sender, e) =>
        {
            GetOrderSerialResponse res = e as GetOrderSerialResponse;
            m_szLastOrderSerial = res.m_szOrderSerial;
            IOSInAppPurchaseManager.Instance.BuyProduct(_good.m_wDiscribe3);
            MessageManager.s_instance.ShowFenghuolun();
        };

        RechargeManager.inatance.GetOrderSerial(_good.m_wGoodsID);
    }
}
