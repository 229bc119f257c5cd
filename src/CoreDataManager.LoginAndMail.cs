/*
 * Handles server replies and pushes for inventory counts, gate redirection, heartbeat, global
 * errors, login, reconnection and mail. Each handler parses `_msg.msgBuffer` into a typed message
 * and usually reads a result code. It then shows a localized warning, or raises a
 * `SocketMessageEvent` under a key built by `SocketMessageConverter.MakeWord(group, index)`,
 * passing `this` and an optional callback payload to whoever listens. Most reply handlers also
 * call `MessageManager.s_instance.DisposeTimer`, though some codes and some handlers skip it. The
 * handlers share state with the rest of the class: `m_itemBag`, `m_lstMails`, `m_bIsNewPlayer` and
 * the global `MessageManager.s_dwMsgSerial`.
 */
using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using UnityDebug = UnityEngine.Debug;

public partial class CoreDataManager
{

    /// <summary>
    /// 道具数量发生改变消息
    /// </summary>
    void On_MSG_CG_ITEM_INDEX_CHANGE_CMD(CacheMessage _msg)
    {
        // The message is parsed from the raw buffer and passed straight to `ItemNumChange`;
        // nothing else is done here.
        MSG_CG_ITEM_INDEX_CHANGE_CMD msg = new MSG_CG_ITEM_INDEX_CHANGE_CMD(_msg.msgBuffer);
        ItemNumChange(msg);
    }

    /// <summary>
    /// Handles a server notice that a bag item is gone, by parsing the buffer and passing it to
    /// `ItemLost`.
    /// </summary>
    void On_MSG_CG_ITEM_ITEMLOSE_CMD(CacheMessage _msg)
    {
        MSG_CG_ITEM_ITEMLOSE_CMD msg = new MSG_CG_ITEM_ITEMLOSE_CMD(_msg.msgBuffer);

        ItemLost(msg);
    }

    /// <summary>
    /// Scans `m_itemBag` in order for the first entry whose `m_ItemPos` equals `m_wPos` and writes
    /// the new count into that entry's `wDura`. Example: bag positions [3, 5] and a message with
    /// pos 5 and num 7 set the second entry's `wDura` to 7. If no entry has that position, the bag
    /// is left unchanged and nothing is logged.
    /// </summary>
    private void ItemNumChange(MSG_CG_ITEM_INDEX_CHANGE_CMD item)
    {
        for (int i = 0; i < m_itemBag.Count; i++)
        {
            if (m_itemBag[i].m_ItemPos == item.m_wPos)
            {
                // Compares the serial stored in this slot with the serial the server sent for the
                // same position.
                UnityAssert.Assert(m_itemBag[i].m_Stream.ItemPart.ui64Serial == item.m_i64Serial, string.Format("Local data may some some error, armssymbolInventory at client with pos {0} has diffient serial '{1}' with server '{2}'", item.m_wPos, m_itemBag[i].m_Stream.ItemPart.ui64Serial, item.m_i64Serial));
                MyDebugger.Log(string.Format("Get message from server to remove armssymbolInventory at '{0}' with serial '{1}' to {2}", item.m_wPos, item.m_i64Serial, item.m_wNum));
                m_itemBag[i].m_Stream.ItemPart.wDura = item.m_wNum;
                // Returning after the first match means only one entry is updated, even if two
                // entries share a position.
                return;
            }
        }
    }

    /// <summary>
    /// Uses the same first-match search by position as `ItemNumChange`, but removes the entry
    /// instead of updating it. If no entry has the position, nothing happens.
    /// </summary>
    private void ItemLost(MSG_CG_ITEM_ITEMLOSE_CMD item)
    {
        for (int i = 0; i < m_itemBag.Count; i++)
        {
            if (m_itemBag[i].m_ItemPos == item.m_wPos)
            {
                UnityAssert.Assert(m_itemBag[i].m_Stream.ItemPart.ui64Serial == item.m_i64Serial, string.Format("Local data may some some error, armssymbolInventory at client with pos {0} has diffient serial '{1}' with server '{2}'", item.m_wPos, m_itemBag[i].m_Stream.ItemPart.ui64Serial, item.m_i64Serial));
                MyDebugger.Log(string.Format("Get message from server to delete armssymbolInventory at '{0}' with serial '{1}'", item.m_wPos, item.m_i64Serial));
                // `RemoveAt` shifts later entries down by one. The immediate return below keeps
                // that shift from disturbing the loop index.
                m_itemBag.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Moves the client to another gate. The current message manager is disposed, and a socket is
    /// opened to the IP and port carried in the message. On success the listener keyed (30, 0) is
    /// raised with null args; on failure warning "23103" is shown and no event fires.
    /// </summary>
    void On_MSG_CB_GATE_MINLOAD_CMD(CacheMessage _msg)
    {
        // The key is built before parsing. It is only used if the new connection succeeds.
        ushort _usWord = SocketMessageConverter.MakeWord(30, 0);
        MSG_CB_GATE_MINLOAD_CMD msg = new MSG_CB_GATE_MINLOAD_CMD(_msg.msgBuffer);
        // The old message manager is disposed before connecting, so the new socket is not opened
        // alongside it.
        MessageManager.s_instance.DisposeSelf();
        bool bConnected = SocketTookKit.s_instance.SocketConnect(msg.m_szIP, msg.m_szProt);
        if (bConnected)
        {
            if (SocketMessageEvent.instance[_usWord] != null)
                SocketMessageEvent.instance[_usWord].Invoke(this, null);
        }
        else
        {
            WarnManager.instance.ShowUp(Localization.Get("23103"), Localization.Get("btn_ok"), null);
        }
    }

    #region 心跳相关
    /// <summary>
    /// A gate ping reply is only forwarded to `OtherManager.inatance.GatePing`; the message body is
    /// not parsed.
    /// </summary>
    void On_MSG_CA_LOGIN_GATEPING_ACK(CacheMessage _msg)
    {
        OtherManager.inatance.GatePing();
    }
    #endregion

    #region 全局错误相关

    /// <summary>
    /// Only the result code is read from the buffer. Only `RC_LOGIN_FIND_REPETITIONLOGIN` triggers
    /// any action; every other code is ignored silently.
    /// </summary>
    void On_MSG_CA_GATE_LOGONOTHERWISE_CMD(CacheMessage _msg)
    {
        MSG_CA_VERSION_VERIFY_ACK msg = new MSG_CA_VERSION_VERIFY_ACK(_msg.msgBuffer);
        eLOGIN_RESULTCODE eCode = (eLOGIN_RESULTCODE)msg.m_iResultCode;

        switch (eCode)
        {
            case eLOGIN_RESULTCODE.RC_LOGIN_FIND_REPETITIONLOGIN:
                {
                    // The disposal and the return to the login scene run inside the dialog
                    // callback, so they happen only when the player confirms the warning.
                    WarnManager.instance.ShowUp(Localization.Get("110107"), Localization.Get("btn_ok"), delegate ()
                    {
                        MessageManager.s_instance.DisposeSelf();
                        UIManager.instance.InstanceLoginScene();
                    });
                }
                break;
        }
    }

    /// <summary>
    /// 网络包错误，使用服务器返回的ID作为消息序号
    /// </summary>
    void On_MSG_CA_GATE_PACKETID_ERROR_CMD(CacheMessage _msg)
    {
        MSG_CA_GATE_PACKETID_ERROR_CMD msg = new MSG_CA_GATE_PACKETID_ERROR_CMD(_msg.msgBuffer);
        // Overwrites the global outgoing message serial with the packet ID the server supplied, so
        // later packets are numbered from that value.
        MessageManager.s_dwMsgSerial = msg.m_dwNewPacketID;
    }
    #endregion

    #region 登录相关
    /// <summary>
    /// `DisposeTimer` runs for every result code before the switch. Success raises the listener
    /// keyed (LEIJICHONGZHI, 1) with no payload. Failure shows "tips_versionerror" with an empty
    /// callback, so dismissing it does nothing further. Any other code is ignored.
    /// </summary>
    void On_MSG_CA_VERSION_VERIFY_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 1);
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_VERSION_VERIFY_ACK msg = new MSG_CA_VERSION_VERIFY_ACK(_msg.msgBuffer);
        EVERSION_RESULTCODE eCode = (EVERSION_RESULTCODE)msg.m_iResultCode;

        switch (eCode)
        {
            case EVERSION_RESULTCODE.RC_GATE_SERVERCLIENT_VERSION_SUCCESS:
                {
                    if (SocketMessageEvent.instance[_usWord] != null)
                        SocketMessageEvent.instance[_usWord].Invoke(this, null);
                }
                break;

            case EVERSION_RESULTCODE.RC_GATE_SERVERCLIENT_VERSION_FAILED:
                {
                    WarnManager.instance.ShowUp(Localization.Get("tips_versionerror"), Localization.Get("btn_ok"), delegate ()
                    {

                    });
                }
                break;
        }
    }

    /// <summary>
    /// On success the listener keyed (LEIJICHONGZHI, 16) gets `this` as sender. The listed failure
    /// codes go to `UnknowError` with the code's name. Repeated-login and wait-clean raise the same
    /// key but with a null sender, so a listener can tell those two cases from success only by
    /// checking the sender. Unlisted codes do nothing beyond `DisposeTimer`.
    /// </summary>
    void On_MSG_CA_LOGIN_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 16);
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_LOGIN_ACK msg = new MSG_CA_LOGIN_ACK(_msg.msgBuffer);
        eLOGIN_RESULTCODE eCode = (eLOGIN_RESULTCODE)msg.m_iResultCode;

        switch (eCode)
        {
            case eLOGIN_RESULTCODE.RC_LOGIN_SUCC:
                {
                    if (SocketMessageEvent.instance[_usWord] != null)
                        SocketMessageEvent.instance[_usWord].Invoke(this, null);
                }
                break;
            case eLOGIN_RESULTCODE.RC_LOGIN_ADDACCOUNT_FAILED:
            case eLOGIN_RESULTCODE.RC_LOGIN_UPDATEACCOUNTTIME_FAILED:
            case eLOGIN_RESULTCODE.RC_LOGIN_DB_RETVALUE_ERROR:
            case eLOGIN_RESULTCODE.RC_LOGIN_USERNAME_LENGTH_ERROR:
            case eLOGIN_RESULTCODE.RC_LOGIN_ACCOUNTNAME_CHECK_FAILED:
            case eLOGIN_RESULTCODE.RC_LOGIN_UNKOWN_FAILED:
                // The enum is appended with no separator. For example, `RC_LOGIN_UNKOWN_FAILED`
                // produces the text "eLOGIN_RESULTCODERC_LOGIN_UNKOWN_FAILED".
                UnknowError("eLOGIN_RESULTCODE" + (eLOGIN_RESULTCODE)msg.m_iResultCode);
                break;
            case eLOGIN_RESULTCODE.RC_LOGIN_FIND_REPETITIONLOGIN:
            case eLOGIN_RESULTCODE.RC_LOGIN_WAITCLEAN:
                if (SocketMessageEvent.instance[_usWord] != null)
                    SocketMessageEvent.instance[_usWord].Invoke(null, null);
                break;
        }
    }

    /// <summary>
    /// Each listed case calls `DisposeTimer` itself. For any code not listed here, neither
    /// `DisposeTimer`, a dialog nor an event runs.
    /// </summary>
    void On_MSG_CA_ROLE_CREATE_ACK(CacheMessage _msg)
    {

        MSG_CA_ROLE_CREATE_ACK msg = new MSG_CA_ROLE_CREATE_ACK(_msg.msgBuffer);

        eCREATEROLE_RESULTCODE EReason = (eCREATEROLE_RESULTCODE)msg.m_iResultCode;

        switch (EReason)
        {
            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_NICKNAME_EXIST:
                MessageManager.s_instance.DisposeTimer();
                // The method group `CreateNickNameViewManager.instance.ShowUp` is bound when the
                // dialog is created. `instance` is therefore read now, not when the button is
                // pressed, and confirming reopens the nickname view.
                WarnManager.instance.ShowUp(Localization.Get("tips_nameused"), Localization.Get("btn_ok"), CreateNickNameViewManager.instance.ShowUp);
                break;

            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_NICKNAME_LENGTH_ERROR:
                MessageManager.s_instance.DisposeTimer();
                WarnManager.instance.ShowUp(Localization.Get("tips_username_standard"), Localization.Get("btn_ok"), CreateNickNameViewManager.instance.ShowUp);
                break;

            case eCREATEROLE_RESULTCODE.RC_ROLE_FILTERWORD_ERROR:
                MessageManager.s_instance.DisposeTimer();
                WarnManager.instance.ShowUp(Localization.Get("tips_username_illegal"), Localization.Get("btn_ok"), CreateNickNameViewManager.instance.ShowUp);
                break;

            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_USER_NOEXIST:
            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_CHAR_EXIST:
            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_DB_ERROR:
            case eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_DB_RETVALUE_ERROR:
                MessageManager.s_instance.DisposeTimer();
                UnknowError("eCREATEROLE_RESULTCODE" + (eCREATEROLE_RESULTCODE)msg.m_iResultCode);
                break;
        }
    }

    /// <summary>
    /// A zero `m_wServerCount` shows warning "110012" and raises no event. Otherwise the server
    /// array is wrapped in `ServersListCallBack` and sent to the listener keyed (LEIJICHONGZHI,
    /// 18).
    /// </summary>
    void On_MSG_CA_GAMESERVERLIST_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 18);
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_GAMESERVERLIST_ACK msg = new MSG_CA_GAMESERVERLIST_ACK(_msg.msgBuffer);
        if (msg.m_wServerCount == 0)
        {
            WarnManager.instance.ShowUp(Localization.Get("110012"), Localization.Get("btn_ok"), null);
        }
        else if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, new ServersListCallBack(msg.m_arrServers));
    }

    /// <summary>
    /// `DisposeTimer` is called only in the DB-error and new-player cases. New player sets
    /// `m_bIsNewPlayer` and raises the listener keyed (LEIJICHONGZHI, 22).
    /// `RC_ROLE_QUERY_FIND_SUCC` only clears the flag: it raises no event and does not call
    /// `DisposeTimer`.
    /// </summary>
    void On_MSG_CA_GAMESERVER_SELECTED_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 22);

        MSG_CA_GAMESERVER_SELECTED_ACK msg = new MSG_CA_GAMESERVER_SELECTED_ACK(_msg.msgBuffer);
        eQUERYROLE_RESULTCODE eCode = (eQUERYROLE_RESULTCODE)msg.m_iResultCode;

        switch (eCode)
        {
            case eQUERYROLE_RESULTCODE.RC_ROLE_QUERY_DB_RETVALUE_ERROR:
                MessageManager.s_instance.DisposeTimer();
                UnknowError("eQUERYROLE_RESULTCODE" + (eQUERYROLE_RESULTCODE)msg.m_iResultCode);
                break;

            case eQUERYROLE_RESULTCODE.RC_ROLE_QUERY_NEWPLAYER:
                MessageManager.s_instance.DisposeTimer();
                m_bIsNewPlayer = true;
                if (SocketMessageEvent.instance[_usWord] != null)
                    SocketMessageEvent.instance[_usWord].Invoke(this, null);
                break;

            case eQUERYROLE_RESULTCODE.RC_ROLE_QUERY_FIND_SUCC:
                m_bIsNewPlayer = false;
                break;
        }
    }

    /// <summary>
    /// The whole parsed message is wrapped in `SRP_LOGIN_ACK_CallBack` and passed to the listener
    /// keyed (LEIJICHONGZHI, 6). The result is not checked here.
    /// </summary>
    void On_MSG_CA_SRP_LOGIN_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 6);
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_SRP_LOGIN_ACK msg = new MSG_CA_SRP_LOGIN_ACK(_msg.msgBuffer);

        SRP_LOGIN_ACK_CallBack callBack = new SRP_LOGIN_ACK_CallBack(msg);
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
    }

    /// <summary>
    /// `DisposeTimer` runs for every code. The success code is a no-op. The failure code disposes
    /// the message manager before showing warning "111103", and raises no event.
    /// </summary>
    void On_MSG_CA_SRP_LOGIN_NAK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_SRP_LOGIN_NAK msg = new MSG_CA_SRP_LOGIN_NAK(_msg.msgBuffer);

        eSRP6_RESULTCODE eReason = (eSRP6_RESULTCODE)msg.m_iResultCode;

        switch (eReason)
        {
            case eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_SUCCESS:
                break;

            case eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_FAILED:
                MessageManager.s_instance.DisposeSelf(); 
                WarnManager.instance.ShowUp(Localization.Get("111103"), Localization.Get("btn_ok"), null);

                break;
        }
    }

    /// <summary>
    /// Success hands only `m_sSessionKeyNumber` to the listener keyed (LEIJICHONGZHI, 9), wrapped
    /// in `LOGIN_PROOF_CallBack`. Failure disposes the message manager and shows "111103". Other
    /// codes only reach `DisposeTimer`.
    /// </summary>
    void On_MSG_CA_LOGIN_PROOF_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 9);
        MessageManager.s_instance.DisposeTimer();

        MSG_CA_LOGIN_PROOF_ACK msg = new MSG_CA_LOGIN_PROOF_ACK(_msg.msgBuffer);
        eSRP6_RESULTCODE eReason = (eSRP6_RESULTCODE)msg.m_iResultCode;
        switch (eReason)
        {
            case eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_SUCCESS:
                LOGIN_PROOF_CallBack callBack = new LOGIN_PROOF_CallBack(msg.m_sSessionKeyNumber);
                if (SocketMessageEvent.instance[_usWord] != null)
                    SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
                break;

            case eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_FAILED:
                MessageManager.s_instance.DisposeSelf();
                WarnManager.instance.ShowUp(Localization.Get("111103"), Localization.Get("btn_ok"), null);
                break;
        }
    }

    /// <summary>
    /// The session key from the reply is wrapped in `VerifySDKTokenCallBack` for the listener keyed
    /// (LEIJICHONGZHI, 3). There is no result-code check here; failures arrive through
    /// `On_MSG_CA_VERIFY_SDK_TOKEN_NAK`.
    /// </summary>
    void On_MSG_CA_VERIFY_SDK_TOKEN_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 3);
        MessageManager.s_instance.DisposeTimer();
        MSG_CA_VERIFY_SDK_TOKEN_ACK msg = new MSG_CA_VERIFY_SDK_TOKEN_ACK(_msg.msgBuffer);
        VerifySDKTokenCallBack callBack = new VerifySDKTokenCallBack(msg.m_szSessionKey);
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
    }
    #endregion
    #region 重连相关
    /// <summary>
    /// The reconnection reply reuses `SRP_LOGIN_ACK_CallBack`, constructed from this message type,
    /// and raises the listener keyed (LEIJICHONGZHI, XINFULIANDENG).
    /// </summary>
    void On_MSG_CA_LOGIN_RECONNECTION_ACK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, XINFULIANDENG);

        MSG_CA_LOGIN_RECONNECTION_ACK msg = new MSG_CA_LOGIN_RECONNECTION_ACK(_msg.msgBuffer);
        SRP_LOGIN_ACK_CallBack callBack = new SRP_LOGIN_ACK_CallBack(msg);
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
    }

    /// <summary>
    /// The success code is a no-op. On failure the player sees warning "111102" and is sent to the
    /// login scene only after confirming it.
    /// </summary>
    void On_MSG_CA_LOGIN_RECONNECTION_NAK(CacheMessage _msg)
    {
        MSG_CA_LOGIN_RECONNECTION_NAK msg = new MSG_CA_LOGIN_RECONNECTION_NAK(_msg.msgBuffer);
        MessageManager.s_instance.DisposeTimer();

        eSRP6_RESULTCODE eReason = (eSRP6_RESULTCODE)msg.m_iResultCode;
        switch (eReason)
        {
            case eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_SUCCESS:
                break;
            case eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_FAILED:
                WarnManager.instance.ShowUp(Localization.Get("111102"), Localization.Get("btn_ok"), delegate ()
                {
                    UIManager.instance.InstanceLoginScene();
                });
                break;
        }
    }

    /// <summary>
    /// On proof success the listener keyed (LEIJICHONGZHI, 14) is raised with no payload. Proof
    /// failure shows "111102" and returns to the login scene on confirm.
    /// </summary>
    void On_MSG_CA_LOGIN_RECONNECTION2_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(LEIJICHONGZHI, 14);
        MSG_CA_LOGIN_RECONNECTION2_ACK msg = new MSG_CA_LOGIN_RECONNECTION2_ACK(_msg.msgBuffer);

        // The session key is stored before the result code is examined, so `AutoReConnect`
        // receives it even when the proof failed.
        AutoReConnect.instance.m_sSessionKeyNumber = msg.m_sSessionKeyNumber; //记录下sessionkey

        MessageManager.s_instance.DisposeTimer();
        eSRP6_RESULTCODE eReason = (eSRP6_RESULTCODE)msg.m_iResultCode;
        switch (eReason)
        {

            case eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_SUCCESS:
                if (SocketMessageEvent.instance[_usWord] != null)
                    SocketMessageEvent.instance[_usWord].Invoke(this, null);
                break;

            case eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_FAILED:
                WarnManager.instance.ShowUp(Localization.Get("111102"), Localization.Get("btn_ok"), delegate ()
                {
                    UIManager.instance.InstanceLoginScene();
                });
                break;

        }
    }
    #endregion

    #region 邮件相关
    /// <summary>
    /// Returns the live list, not a copy. The setter replaces the reference that `InitMailList`,
    /// `AddMail` and `DeleteOneMail` work on.
    /// </summary>
    public List<MailTitle> Mails
    {
        get
        {
            return m_lstMails;
        }
        set
        {
            m_lstMails = value;
        }
    }

    /// <summary>
    /// 处理邮件列表
    /// </summary>
    /// <param name="m_arrMail"></param>
    public void InitMailList(MailTitle[] m_arrMail)
    {
        // `Clear` empties the old list object first, so a caller still holding it from `Mails`
        // sees it empty. The new list built from the array is a separate object that such a caller
        // never sees.
        m_lstMails.Clear();
        // `List<T>` throws `ArgumentNullException` if `m_arrMail` is null.
        m_lstMails = new List<MailTitle>(m_arrMail);
        // The main page mail marker is switched on every time the list is loaded.
        MainPageUIViewManager.instance.SetMailPoint(true);
    }

    /// <summary>
    /// 添加已收邮件到邮件列表
    /// </summary>
    /// <param name="m_mail"></param>
    public void AddMail(MailTitle m_mail)
    {
        // No duplicate check: the same mail ID added twice gives two entries, and `DeleteOneMail`
        // later removes only the first of them.
        m_lstMails.Add(m_mail);
        MainPageUIViewManager.instance.SetMailPoint(true);
    }

    /// <summary>
    /// 删除一封邮件
    /// </summary>
    /// <param name="m_dwMailID"></param>
    public void DeleteOneMail(uint m_dwMailID)
    {
        // Removes the first mail whose ID matches, then stops. An ID not in the list leaves it
        // unchanged.
        for (int i = 0; i < m_lstMails.Count; i++)
        {
            if (m_lstMails[i].m_dwMailID == m_dwMailID)
            {
                m_lstMails.RemoveAt(i);
                break;
            }
        }
    }
    #endregion

    #region 操作结果回应

    /// <summary>
    /// Only `RC_GATE_LOGIN_GAMESERVER_SELECTED_ERROR` reaches `UnknowError`. `DisposeTimer` runs
    /// after the switch for every code, and no event is raised.
    /// </summary>
    void On_MSG_CA_GAMESERVER_SELECTED_NAK(CacheMessage _msg)
    {
        MSG_CA_GAMESERVER_SELECTED_NAK msg = new MSG_CA_GAMESERVER_SELECTED_NAK(_msg.msgBuffer);
        eCLIENT_RESULTCODE eCode = (eCLIENT_RESULTCODE)msg.m_iResultCode;

        switch (eCode)
        {
            case eCLIENT_RESULTCODE.RC_GATE_LOGIN_GAMESERVER_SELECTED_ERROR:
                UnknowError("eCLIENT_RESULTCODE" + (eCLIENT_RESULTCODE)msg.m_iResultCode);
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Every listed token-check code shows the same warning, "111103", and sets
    /// `FirstUIViewManager.instance.m_bCanStart` so the start flow can be tried again. Unlisted
    /// codes do neither. `DisposeTimer` runs for all codes.
    /// </summary>
    void On_MSG_CA_VERIFY_SDK_TOKEN_NAK(CacheMessage _msg)
    {
        MSG_CA_VERIFY_SDK_TOKEN_NAK msg = new MSG_CA_VERIFY_SDK_TOKEN_NAK(_msg.msgBuffer);
        eVERIFYSDKTOEKN_RESULTCODE eReason = (eVERIFYSDKTOEKN_RESULTCODE)msg.m_iResultCode;

        switch (eReason)
        {
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_SDK_TOKEN_CHCEK_RESULT_TOKEN_UNKNOW_ERROR:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_PARAM_ERROR:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_TOKEN_INVALID:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SERVER_BUSY:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_APP_INVALID:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SIGN_INVALID:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_ACCOUNT_UNEXIST:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_UNKNOW_ERROR:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_AppId_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_Act_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_Param_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_Sign_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_91_SessionId_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_XY_Uid_NotNull:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_XY_Less_Appid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_XY_Token_TimeOut:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_XY_Check_Faild:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_I4_Token_Invalid:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_I4_User_NotExist:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_I4_Session_Timeout:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_PP_Param_Error:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_PP_User_NotLogin:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_PP_Net_Busy:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_HaiMa_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_KuaiFa_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_TB_Timeout:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_TB_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_ITOOLS_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_HT_Failed:
            case eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_PJ_Failed:
                WarnManager.instance.ShowUp(Localization.Get("111103"), Localization.Get("btn_ok"), null);
                FirstUIViewManager.instance.m_bCanStart = true;
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// The mail handlers raise listeners in group 86, with index 1 for the title list, 3 for open,
    /// 4 for new mail, 7 for prizes, 9 for delete-one and 12 for delete-all.
    /// </summary>
    void On_MSG_CG_MAIL_TITLELIST_QUERY_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 1);
        MSG_CG_MAIL_TITLELIST_QUERY_ACK msg = new MSG_CG_MAIL_TITLELIST_QUERY_ACK(_msg.msgBuffer);
        // A zero count clears the previous list without turning on the mail marker. The event is
        // still raised in both cases.
        if (msg.m_byCount != 0)
        {
            InitMailList(msg.m_arrMailTitles);
        }
        else
        {
            m_lstMails.Clear();
        }
        // `DisposeTimer` comes after the list update, so it runs whether or not the count was
        // zero.
        MessageManager.s_instance.DisposeTimer();
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, null);
    }

    void On_MSG_CG_MAIL_OPENONEMAIL_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 3);
        MSG_CG_MAIL_OPENONEMAIL_ACK msg = new MSG_CG_MAIL_OPENONEMAIL_ACK(_msg.msgBuffer);

        // `ChangeMailReadState` is called with the opened mail's ID before the detail callback is
        // built and the listener keyed (86, 3) is raised.
        ChangeMailReadState(msg.m_sMailDetailInfo.m_dwMailID);
        MailDetalCallBack callBack = new MailDetalCallBack(msg);
        MessageManager.s_instance.DisposeTimer();
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
    }

    /// <summary>
    /// Appends the pushed mail and switches on the mail marker through `AddMail`, then raises the
    /// listener keyed (86, 4). This handler makes no `DisposeTimer` call.
    /// </summary>
    void On_MSG_CG_MAIL_NEWONEMAIL_CMD(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 4);
        MSG_CG_MAIL_NEWONEMAIL_CMD msg = new MSG_CG_MAIL_NEWONEMAIL_CMD(_msg.msgBuffer);

        AddMail(msg.m_sMailInfo);

        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, null);
    }

    /// <summary>
    /// "Mail full" shows warning "122104". The three listed server-side errors go to `UnknowError`.
    /// Any other code is only logged. No timer call or event happens here.
    /// </summary>
    void On_MSG_CG_MAIL_NEWONEMAIL_NAK(CacheMessage _msg)
    {
        MSG_CG_MAIL_NEWONEMAIL_NAK msg = new MSG_CG_MAIL_NEWONEMAIL_NAK(_msg.msgBuffer);
        switch ((eMAIL_RESULTCDOE)msg.m_iResultCode)
        {
            case eMAIL_RESULTCDOE.RC_CREATE_PLAYERMAIL_MAIL_FULL:
                WarnManager.instance.ShowUp(Localization.Get("122104"), Localization.Get("btn_ok"), null);
                break;
            case eMAIL_RESULTCDOE.RC_CREATE_PLAYERMAIL_CHAR_NOEXIST:
            case eMAIL_RESULTCDOE.RC_CREATE_PLAYERMAIL_DB_ERROR:
            case eMAIL_RESULTCDOE.RC_CREATE_PLAYERMAIL_IDENTITY_NULL:
                UnknowError("eMAIL_RESULTCDOE" + (eMAIL_RESULTCDOE)msg.m_iResultCode);
                break;
            default:
                MyDebugger.Log("推送新邮件的返回码不在范围");
                break;
        }
    }

    /// <summary>
    /// Each reward amount passes through its matching `PlayerGet*` call, and the returned values,
    /// not the raw message fields, go into the callback. Cards are applied only when
    /// `m_byCardCount` is above zero. The raw card and item arrays are still passed to the callback
    /// as they arrived.
    /// </summary>
    void On_MSG_CG_MAIL_GIVEPRIZE_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 7);
        MSG_CG_MAIL_GIVEPRIZE_ACK msg = new MSG_CG_MAIL_GIVEPRIZE_ACK(_msg.msgBuffer);

        uint dwMoney = PlayerGetMoney(msg.m_sGiveMailForPacket.m_dwMoney);
        uint dwDiamond = PlayerGetDiamond(msg.m_sGiveMailForPacket.m_dwDiamond);
        uint dwFriendPoint = PlayerGetFriendPoint(msg.m_sGiveMailForPacket.m_dwFriendPoint);
        uint m_dwPVPPoint = PlayerGetPVPPoint(msg.m_sGiveMailForPacket.m_dwPVPPoint);
        uint m_dwSoulPoint = PlayerGetSoulPoint(msg.m_sGiveMailForPacket.m_dwSoulPoint);

        if (msg.m_sGiveMailForPacket.m_byCardCount > 0)
        {
            PlayerGetCards(msg.m_sGiveMailForPacket.m_arrCards);
        }

        int[] arrItems;
        if (msg.m_sGiveMailForPacket.m_byItemCount > 0)
        {
            arrItems = PlayerGetItem(msg.m_sGiveMailForPacket.m_arrItems);
        }
        else
        {
            // An empty array instead of null gives the callback a usable item result even when no
            // items were granted.
            arrItems = new int[0];
        }

        // Only a positive diamond gain is reported through `TDGAVirtualCurrency.OnReward`, with
        // the source label "Mail".
        if (dwDiamond > 0) TDGAVirtualCurrency.OnReward(dwDiamond, "Mail");

        // The constructor takes soul points before PVP points, the reverse of the order the locals
        // were computed in. Keep this order if the argument list changes.
        MailPriceResponse callBack = new MailPriceResponse(
            dwMoney,
            dwDiamond,
            dwFriendPoint,
            m_dwSoulPoint,
            m_dwPVPPoint,
            msg.m_sGiveMailForPacket.m_arrCards,
            msg.m_sGiveMailForPacket.m_arrItems,
            arrItems);

        MessageManager.s_instance.DisposeTimer();
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, callBack);
    }

    /// <summary>
    /// The success code is a no-op. "Char not exist" shows "122105", and the failed and DB-error
    /// codes share "122106". `DisposeTimer` runs for every code, and no event is raised.
    /// </summary>
    void On_MSG_CG_MAIL_DELETEONEMAIL_NAK(CacheMessage _msg)
    {
        MSG_CG_MAIL_DELETEONEMAIL_NAK msg = new MSG_CG_MAIL_DELETEONEMAIL_NAK(_msg.msgBuffer);
        switch ((eMAIL_RESULTCDOE)msg.m_iResultCode)
        {
            case eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_SUCCESS:
                break;
            case eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_CHAR_NOEXIST:
                WarnManager.instance.ShowUp(Localization.Get("122105"), Localization.Get("btn_ok"), null);
                break;
            case eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_CHAR_FAILED:
            case eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_DB_ERROR:
                WarnManager.instance.ShowUp(Localization.Get("122106"), Localization.Get("btn_ok"), null);
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// The local copy is removed before the listener keyed (86, 9) is raised, so the listener
    /// already sees the shorter list.
    /// </summary>
    void On_MSG_CG_MAIL_DELETEONEMAIL_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 9);
        MSG_CG_MAIL_DELETEONEMAIL_ACK msg = new MSG_CG_MAIL_DELETEONEMAIL_ACK(_msg.msgBuffer);
        DeleteOneMail(msg.m_dwMailID);
        MessageManager.s_instance.DisposeTimer();
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, null);
    }

    /// <summary>
    /// The local mail list is not touched here, and there is no `DisposeTimer` call. The listener
    /// keyed (86, 12) is raised after the switch for every result code, including the failure codes
    /// that also show a warning.
    /// </summary>
    void On_MSG_CG_MAIL_DELETEALLMAIL_ACK(CacheMessage _msg)
    {
        ushort _usWord = SocketMessageConverter.MakeWord(86, 12);
        MSG_CG_MAIL_DELETEALLMAIL_ACK msg = new MSG_CG_MAIL_DELETEALLMAIL_ACK(_msg.msgBuffer);
        switch ((eMAIL_RESULTCDOE)msg.m_iResultCode)
        {
            case eMAIL_RESULTCDOE.RC_DELETE_ALL_MAIL_SUCCESS:
                break;
            case eMAIL_RESULTCDOE.RC_DELETE_ALL_MAIL_CHAR_NOEXIST:
                WarnManager.instance.ShowUp(Localization.Get("122105"), Localization.Get("btn_ok"), null);
                break;
            case eMAIL_RESULTCDOE.RC_DELETE_ALL_MAIL_CHAR_FAILED:
            case eMAIL_RESULTCDOE.RC_DELETE_ALL_MAIL_DB_ERROR:
                WarnManager.instance.ShowUp(Localization.Get("122106"), Localization.Get("btn_ok"), null);
                break;
            default:
                MyDebugger.Log("删除邮件的返回码不在范围");
                break;
        }
        if (SocketMessageEvent.instance[_usWord] != null)
            SocketMessageEvent.instance[_usWord].Invoke(this, null);
    }

    #endregion

}
