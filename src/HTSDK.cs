/*
 * Bridges the game to an Android Java SDK object. Public methods forward through private wrappers
 * to calls on that object. SDK results come back through a persistent HTSDKCallBack GameObject,
 * whose delegate fields the constructor points at this class's private handlers. BuyProduct chains
 * a purchase: it registers a socket handler, asks the server for an order serial, and once the
 * reply arrives starts the SDK payment and reports the charge request to analytics.
 */
using UnityEngine;

public class HTSDK
{
    /// <summary>
    /// Stays null until the first read of instance. That read runs the constructor, which creates
    /// the callback object and the Java handle.
    /// </summary>
    private static HTSDK m_instance = null;
    public static HTSDK instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new HTSDK();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Shape of callbacks that carry a '|'-separated payload from the SDK, used for login success
    /// and account change.
    /// </summary>
    public delegate void LoginDelegate(string s);

    public delegate void NormalDelegate();
    /// <summary>
    /// Handle to the Java-side instance that every SDK call in this class goes through. It is set
    /// only in the constructor.
    /// </summary>
    private AndroidJavaObject _sdk;
    public HTSDK()
    {
        GameObject goUniView = new GameObject("HTSDKCallBack");
        // Kept across scene loads, so the wired handlers stay reachable after level changes.
        Object.DontDestroyOnLoad(goUniView);
        HTSDKCallBack sdkcallback = goUniView.AddComponent<HTSDKCallBack>();
        // From here on, each HTSDKCallBack method calls straight into this instance's private
        // handlers. The login-failed and exit-confirm handlers take no data.
        sdkcallback.m_deleOnLoginSuccess = OnLoginSuccess;
        sdkcallback.m_deleOnChangeAccount = OnSDKChangeAccount;
        sdkcallback.m_deleOnGameExitConfirm = OnGameExitConfirm;
        sdkcallback.m_deleOnLoginFailed = OnLoginFailed;

        // AndroidJavaClass reaches the Java runtime, so this construction needs an Android player.
        AndroidJavaClass up = new AndroidJavaClass("com.jaldelio.HTSDK");
        _sdk = up.CallStatic<AndroidJavaObject>("GetInstance");
    }

    private void _SDKInit()
    {
    }

    private void _SDKLogin()
   {
        _sdk.Call("SDKLogin");
    }

    //商品详情
    private void _SDKPay( string orderSerial,
                        float price,
                        string pID,
                        string serverID,
                        string name,
                        string description,
                        string uBalance,
                        string vip,
                        string lv)
    {
        // AndroidJavaObject.Call matches the Java method by argument types, so the order and types
        // here (price as float, the rest strings) must match SDKPay's Java signature.
        _sdk.Call("SDKPay", orderSerial,
                        price,
                        pID,
                        serverID,
                        name,
                        description,
                        uBalance,
                        vip,
                        lv);
    }
    
    private void _SDKChangeAccount()
    {
        _sdk.Call("SDKChangeAccount");
    }

    private void _SDKExitGame()
    {
        _sdk.Call("SDKExitGame");
    }

    private void _OnPlayerEnterGame(string serverID,
                                    string serverName,
                                    string rID,
                                    string rName,
                                    string lv,
                                    string isNew)
    {
        // lv and isNew go across as strings, not numbers or booleans, so the Java parameters must
        // be six strings in this order.
        _sdk.Call("OnPlayerEnterGame", serverID,
                                    serverName,
                                    rID,
                                    rName,
                                    lv,
                                    isNew);

    }

    private void _OnLvChange(int lv)
    {
        // Unlike OnPlayerEnterGame, the level goes as an int here.
        _sdk.Call("OnLvChange",lv);
    }

    private void _OnUseGiftCode(string code)
    {
        _sdk.Call("OnUseGiftCode",code);
    }

    private void _OnRoleNameChanged(string name)
    {
        _sdk.Call("OnRoleNameChanged", name);
    }

    public void SDKInit()
    {
        _SDKInit();
    }
    
    public void SDKLogin()
    {
        _SDKLogin();
    }
    /// <summary>
    /// BuyProduct calls this with an empty pID and with player values already converted to strings.
    /// </summary>
    public void SDKPay(string orderSerial,
                        float price,
                        string pID,
                        string serverID,
                        string name,
                        string description,
                        string uBalance,
                        string vip,
                        string lv)
    {
        _SDKPay(orderSerial,
                         price,
                         pID,
                         serverID,
                         name,
                         description,
                         uBalance,
                         vip,
                         lv);
    }

    public void SDKChangeAccount()
    {
        _SDKChangeAccount();
    }
    public void SDKExitGame()
    {
        _SDKExitGame();
    }
    public void OnPlayerEnterGame(string serverID,
                                    string serverName,
                                    string rID,
                                    string rName,
                                    string lv,
                                    string isNew)
    {
        _OnPlayerEnterGame(serverID,
                                    serverName,
                                    rID,
                                    rName,
                                    lv,
                                    isNew);
    }

    public void OnLvChange(int lv)
    {
        _OnLvChange(lv);
    }

    public void OnUseGiftCode(string code)
    {
        _OnUseGiftCode(code);
    }

    public void OnRoleNameChanged(string name)
    {
        _OnRoleNameChanged(name);
    }

    private void OnLoginSuccess(string inComeString)
    {
        // The SDK sends two fields joined by '|', and they reach OnSDKLogin in that order: "a|b"
        // gives OnSDKLogin("a", "b"). A payload without '|' leaves one element, so datas[1] throws
        // IndexOutOfRangeException.
        string[] datas = inComeString.Split('|');
        MySDKManager.instance.OnSDKLogin(datas[0], datas[1]);
        FirstUIViewManager.instance.m_bCanStart = false;
    }

    private void OnSDKChangeAccount(string inComeString)
    {
        string[] datas = inComeString.Split('|');
    }

    private void OnLoginFailed()
    {

    }

    private void OnGameExitConfirm()
    {
        // Runs when the SDK confirms an exit that SDKExitGame requested, for example after the
        // Android back key is handled in HTSDKCallBack.
        Application.Quit();
    }

    public void BuyProduct(SingleStoreGood _good)
    {
        // While MessageManager reports it is waiting, the purchase is dropped, so a repeated tap
        // during a pending request does nothing.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // The handler is registered before the order request goes out, so the reply under the key
        // built from 100 and 1 is caught. It captures _good, so the payment describes the good
        // being bought.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(100, 1)] = delegate (object sender, System.EventArgs e)
        {
            GetOrderSerialResponse message = e as GetOrderSerialResponse;
            // Price is the good's RMB cost cast to float. The order serial from the server ties
            // this payment to the order.
            SDKPay(message.m_szOrderSerial, (float)_good.m_cost.m_dwRMB, string.Empty,
            CoreDataManager.instance.ServerID.ToString(),
            Localization.Get(_good.m_wGoodsName),
            Localization.Get(_good.m_wDiscribe),
            CoreDataManager.instance.Diamond.ToString(),
            CoreDataManager.instance.VIP.ToString(),
            CoreDataManager.instance.Level.ToString());
            // The currency code follows the UI language: "zh" reports CNY, and every other
            // language reports TWD. The good's diamond reward is reported as the virtual currency
            // amount.
            TDGAVirtualCurrency.OnChargeRequest(message.m_szOrderSerial, Localization.Get(_good.m_wGoodsName), _good.m_cost.m_dwRMB, Localization.language == "zh" ? "CNY" : "TWD", _good.m_reward.m_dwDiamond, string.Empty);
        };
        // Sends the request whose reply triggers the handler above. Nothing is paid until that
        // reply arrives.
        RechargeManager.inatance.GetOrderSerial(_good.m_wGoodsID);
        
    }
}
