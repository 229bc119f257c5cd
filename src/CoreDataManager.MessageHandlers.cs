/*
 * Registers the client's handlers for incoming server messages and does no decoding or handling
 * itself. InitMsgReceiveFuncs makes a key for each message by passing a group number and a code
 * number to SocketMessageConverter.MakeWord. It adds that key with one On_MSG_ method of this
 * class to m_onMessageReceived on the MessageManager.s_instance singleton. The key is the only
 * link set here between a message number and its method. MessageManager.s_instance must already
 * exist when this method runs, because the first statement dereferences it and a null instance
 * would throw before anything is registered.
 */
using ICSharpCode.SharpZipLib.Zip;
using ProtoBuf;
using UnityEngine;

// Data Manager which obtains all the data on the client side

public partial class CoreDataManager
{
    #region network message initialization

    // Initialize network message receive handler
    private void InitMsgReceiveFuncs()
    {
        // Group 10 holds account and gateway traffic: version check, SDK token, SRP login and its
        // proof, reconnection, server list and selection, role creation, gate ping and two gate
        // commands. The group and code passed to MakeWord must match the numbers the incoming
        // message carries, or its method is never reached through this table.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 1), On_MSG_CA_VERSION_VERIFY_ACK);
        // Nothing here checks whether a key is already present. Calling the method a second time
        // repeats every Add on the same table, and the result depends on how that table treats a
        // repeated key. Within this method no group and code pair appears twice, so keep each new
        // pair distinct.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 20), On_MSG_CA_ROLE_CREATE_ACK);
        // Codes inside a group are listed out of numeric order. Before choosing a code for a new
        // entry, scan the whole group rather than only the neighbouring lines.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 18), On_MSG_CA_GAMESERVERLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 22), On_MSG_CA_GAMESERVER_SELECTED_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 16), On_MSG_CA_LOGIN_ACK);
        // Wherever this table registers a NAK beside the ACK of the same name, the NAK code is
        // exactly one above the ACK. Here SRP login uses 6 and 7. Reconnection uses 11 and 12,
        // server selection 22 and 23, and SDK token 3 and 4.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 6), On_MSG_CA_SRP_LOGIN_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 7), On_MSG_CA_SRP_LOGIN_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 9), On_MSG_CA_LOGIN_PROOF_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 11), On_MSG_CA_LOGIN_RECONNECTION_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 12), On_MSG_CA_LOGIN_RECONNECTION_NAK);
        // Code 14 is the second reconnection acknowledgement. Code 13 is not registered, so a
        // message numbered MakeWord(10, 13) gets no entry from this method.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 14), On_MSG_CA_LOGIN_RECONNECTION2_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 3), On_MSG_CA_VERIFY_SDK_TOKEN_ACK);
        // Codes 26 and 28 are gate commands with no ACK or NAK partner, and code 27 between them
        // is left unregistered.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 26), On_MSG_CA_GATE_LOGONOTHERWISE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 28), On_MSG_CA_GATE_PACKETID_ERROR_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 25), On_MSG_CA_LOGIN_GATEPING_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 23), On_MSG_CA_GAMESERVER_SELECTED_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(10, 4), On_MSG_CA_VERIFY_SDK_TOKEN_NAK);
        // Group 30 has exactly one entry in this method, code 0.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(30, 0), On_MSG_CB_GATE_MINLOAD_CMD);
        // Group 80 is character info. Codes 8 to 14 and 17 each report one changed value of the
        // role, such as energy, diamonds or money. Codes 15 and 16 carry the PvE battle array and
        // battle state. Codes 0 to 4 deliver base info, prize packet, cards, items and the battle
        // scene state query.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 8), On_MSG_CG_CHARINFO_CHANGEENERGY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 9), On_MSG_CG_CHARINFO_CHANGEDIAMOND_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 10), On_MSG_CG_CHARINFO_CHANGEWEIMING_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 11), On_MSG_CG_CHARINFO_CHANGEMONEY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 12), On_MSG_CG_CHARINFO_CHANGESOULPOINT_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 13), On_MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 14), On_MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD);
        // Code 17 appears before 15 and 16 in the list. Only the numbers passed to MakeWord decide
        // which message reaches which method; the list position does not.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 17), On_MSG_CG_CHARINFO_CHANGERMB_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 15), On_MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 16), On_MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD);
        // Code 0 of group 80, the role base info, is added after its siblings. That position does
        // not change the key it is stored under.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 0), On_MSG_CG_CHARINFO_ROLEBASEINFO_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 2), On_MSG_CG_CHARINFO_CARDINFO_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 3), On_MSG_CG_CHARINFO_ITEMINFO_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 4), On_MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(80, 1), On_MSG_CG_CHARINFO_PRIZE_PACKET_CMD);
        // Group 89 collects the remaining messages: ranking list, system notify, new day update,
        // recharge, CD key use with its pair at 16 and 17, player init over and novice step.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 6), On_MSG_CG_OTHER_RANKINGLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 7), On_MSG_CG_OTHER_SSYSNOTIFY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 8), On_MSG_CG_OTHER_NEWDAYUPDATE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 1), On_MSG_CG_OTHER_RECHARGE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 16), On_MSG_CG_OTHER_USECDKEY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 17), On_MSG_CG_OTHER_USECDKEY_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 14), On_MSG_CG_OTHER_PLAYERINITOVER_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(89, 10), On_MSG_CG_OTHER_NOVICESTEP_ACK);
        // Group 81 is items and cards, and it has the most ACK/NAK pairs in the table. Recruit
        // uses 1 and 2, devour 4 and 5, intensify 7 and 8, and rank up 10 and 11. Sell uses 13 and
        // 14, baptize 16 and 17, composite 21 and 22, and use 24 and 25. That makes eight pairs,
        // plus evolve at 18 and 19.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 1), On_MSG_CG_ITEM_CARDRECRUIT_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 2), On_MSG_CG_ITEM_CARDRECRUIT_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 13), On_MSG_CG_ITEM_CARDSELL_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 14), On_MSG_CG_ITEM_CARDSELL_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 4), On_MSG_CG_ITEM_CARDDEVOUR_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 5), On_MSG_CG_ITEM_CARDDEVOUR_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 7), On_MSG_CG_ITEM_CARDINTENSIFY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 8), On_MSG_CG_ITEM_CARDINTENSIFY_NAK);
        // Codes 29, 30 and 31 are item commands with no NAK: index change, item lose and card
        // lose. They are registered in the order 29, 31, 30.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 29), On_MSG_CG_ITEM_INDEX_CHANGE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 31), On_MSG_CG_ITEM_ITEMLOSE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 30), On_MSG_CG_ITEM_CARDLOSE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 24), On_MSG_CG_ITEM_USE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 25), On_MSG_CG_ITEM_USE_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 10), On_MSG_CG_ITEM_CARDRANKUP_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 11), On_MSG_CG_ITEM_CARDRANKUP_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 16), On_MSG_CG_ITEM_EQUIPBAPTIZE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 17), On_MSG_CG_ITEM_EQUIPBAPTIZE_NAK);
        // Evolve's first entry at code 18 goes to a handler named CARDEVOLVE_CMD, not an ACK, and
        // its NAK sits at 19. Code 20 has no entry here.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 18), On_MSG_CG_ITEM_CARDEVOLVE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 19), On_MSG_CG_ITEM_CARDEVOLVE_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 21), On_MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(81, 22), On_MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK);
        // Group 87 is activities and is the largest group, with 27 entries. Codes 36 and 37 are
        // the give-prize pair.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 36), On_MSG_CG_ACTIVITY_GIVEPRIZE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 37), On_MSG_CG_ACTIVITY_GIVEPRIZE_NAK);
        // Codes 15 to 33 are all odd and each is a single ACK for one named activity, with no NAK
        // of its own. Sign-in at 17 is grouped with them. The names are kept as they stand.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 17), On_MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 15), On_MSG_CG_ACTIVITY_LINQUTILI_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 19), On_MSG_CG_ACTIVITY_ZHAOCAIJINGBAO_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 21), On_MSG_CG_ACTIVITY_QIFUJIANGHUN_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 23), On_MSG_CG_ACTIVITY_JITIANFANLI_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 27), On_MSG_CG_ACTIVITY_CHONGJIYOULI_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 25), On_MSG_CG_ACTIVITY_LIANDENGSONGLI_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 31), On_MSG_CG_ACTIVITY_QITIANDENGLU_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 33), On_MSG_CG_ACTIVITY_LEIJICHONGZHI_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 29), On_MSG_CG_ACTIVITY_XIANSHIWUPING_ACK);
        // Code 34 is the only activity NAK apart from 37, registered once for the whole group
        // rather than beside any one of the odd-coded ACKs above.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 34), On_MSG_CG_ACTIVITY_PRIZE_ERROR_NAK);
        // Codes 3 to 13 maintain the activity list: init, insert, delete, condition updates and
        // condition resets. Most are split into a battle and a no-battle variant.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 3), On_MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 4), On_MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 5), On_MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 9), On_MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 11), On_MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 10), On_MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD);
        // These two are the only _BRD handlers in the table, both in group 87, at codes 0 and 1
        // for start and close.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 0), On_MSG_CG_ACTIVITY_START_ACTIVITY_BRD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 1), On_MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 6), On_MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 7), On_MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 8), On_MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 12), On_MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD);
        // Code 40 is registered between 12 and 13. Codes 38 and 39 have no entries in this method.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 40), On_MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(87, 13), On_MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD);
        // Group 83 is battle. It covers PvE battle array save and reset, the reinforcement list
        // and the WEIWANG reinforcement variant, and entering and ending a battle. It also covers
        // the GUOGUANZHANJIANG battle with its enter, step, over and drop messages, plus revive,
        // kit use and sweep.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 3), On_MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 5), On_MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK);
        // The reinforcement list pair uses 8 and 9, and the WEIWANG reinforcement pair below uses
        // 11 and 12. Both keep the NAK one above its ACK.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 8), On_MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 9), On_MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 21), On_MSG_CG_BATTLE_ENTERBATTLE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 27), On_MSG_CG_BATTLE_OVERBATTLE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 31), On_MSG_CG_BATTLE_BATTLESCENEDROP_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 11), On_MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 12), On_MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 14), On_MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 16), On_MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 18), On_MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK);
        // The GUOGUANZHANJIANG messages use codes 14, 16, 18 and 19. Codes 13, 15 and 17 have no
        // entries here.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 19), On_MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 23), On_MSG_CG_BATTLE_GAMEREVIVE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 25), On_MSG_CG_BATTLE_GAMEUSEKITS_ACK);
        // The sweep NAK at 30 is added before the ACK at 29. Swapping these two lines would not
        // change either key.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 30), On_MSG_CG_BATTLE_BATTLESWEEP_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(83, 29), On_MSG_CG_BATTLE_BATTLESWEEP_ACK);
        // Group 82 is friends: adding and confirming a friend, friend info, and the apply list and
        // incoming applies. It also covers deletion from either side, sharing one NAK at 9, the
        // friend list itself, and refusing one or all applies at 15 and 17.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 1), On_MSG_CG_FRIEND_FRIENDADD_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 3), On_MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 4), On_MSG_CG_FRIEND_FRIENDINFOADD_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 13), On_MSG_CG_FRIEND_APPLYFRIENDLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 5), On_MSG_CG_FRIEND_APPLYFRIEND_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 7), On_MSG_CG_FRIEND_FRIENDDELME_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 8), On_MSG_CG_FRIEND_FRIENDDELOTHER_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 9), On_MSG_CG_FRIEND_FRIENDDEL_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 11), On_MSG_CG_FRIEND_FRIENDLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 15), On_MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(82, 17), On_MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK);
        // Group 85 is the store. Buy, black market refresh and black market buy each register an
        // ACK/NAK pair, with the NAK listed first. GUOGUANZHANJIANG buy registers only its NAK at
        // 11, and code 10 has no entry from this method.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 2), On_MSG_CG_STORE_BUYSTORE_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 1), On_MSG_CG_STORE_BUYSTORE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 5), On_MSG_CG_STORE_REFRESHBLACKMARKET_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 4), On_MSG_CG_STORE_REFRESHBLACKMARKET_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 8), On_MSG_CG_STORE_BUYBLACKMARKET_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 7), On_MSG_CG_STORE_BUYBLACKMARKET_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(85, 11), On_MSG_CG_STORE_BUYGUOGUANZHANJIANG_NAK);
        // Group 86 is mail: title list, opening one mail, a new mail command at 4 with a NAK at 5,
        // and prize collection at 7. It also covers deleting one mail with ACK 9 and NAK 10, and
        // deleting all mail at 12.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 1), On_MSG_CG_MAIL_TITLELIST_QUERY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 3), On_MSG_CG_MAIL_OPENONEMAIL_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 4), On_MSG_CG_MAIL_NEWONEMAIL_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 5), On_MSG_CG_MAIL_NEWONEMAIL_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 7), On_MSG_CG_MAIL_GIVEPRIZE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 10), On_MSG_CG_MAIL_DELETEONEMAIL_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 9), On_MSG_CG_MAIL_DELETEONEMAIL_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(86, 12), On_MSG_CG_MAIL_DELETEALLMAIL_ACK);
        // Group 84 is tasks. Codes 1, 2, 4 and 5 are registered, and code 3 is not.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(84, 2), On_MSG_CG_TASK_UPDATETASK_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(84, 5), On_MSG_CG_TASK_GIVETASKPRIZE_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(84, 4), On_MSG_CG_TASK_GIVETASKPRIZE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(84, 1), On_MSG_CG_TASK_INITTASKINFO_ACK);
        // Group 88 is PvP, with five ACK/NAK pairs at 1 and 2, 4 and 5, 9 and 10, 12 and 13, and
        // 15 and 16. The battle-over ACK at 7 has no NAK here. Most ACKs are listed before their
        // NAKs, so the two lines of a pair are usually not adjacent.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 9), On_MSG_CG_PVP_BUYCOUNT_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 12), On_MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 4), On_MSG_CG_PVP_CHOOSEENEMY_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 7), On_MSG_CG_PVP_OVERBATTLE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 1), On_MSG_CG_PVP_QUERYLIST_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 10), On_MSG_CG_PVP_BUYCOUNT_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 13), On_MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 5), On_MSG_CG_PVP_CHOOSEENEMY_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 2), On_MSG_CG_PVP_QUERYLIST_NAK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 15), On_MSG_CG_PVP_PVP_RANKING_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(88, 16), On_MSG_CG_PVP_PVP_RANKING_NAK);
        // Group 91 is achievements: init, status update, insert, delete, and the give-prize pair
        // at 6 and 7. Code 5 has no entry.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 1), On_MSG_CG_ACHIEVEMENT_INIT_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 2), On_MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 3), On_MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 4), On_MSG_CG_ACHIEVEMENT_DELETEACHEVEMENT_CMD);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 6), On_MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(91, 7), On_MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK);
        // Group 100 uses handlers prefixed CW rather than CG. It holds an order serial ACK at 1,
        // and a nickname change ACK at 3 with a command at 4.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(100, 1), On_MSG_CW_CONNECTION_GETORDERSERIAL_ACK);
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(100, 3), On_MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK);
        // This is the last group 100 entry. After it the method adds a single pay command in group
        // 90, code 0, which is the only entry in that group.
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(100, 4), On_MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD);

        ////PAY
        MessageManager.s_instance.m_onMessageReceived.Add(SocketMessageConverter.MakeWord(90, 0), On_MSG_CG_PAY_PAYDELIVERGOODS_CMD);
    }
    #endregion
}
