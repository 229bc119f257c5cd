using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs the new-player tutorial: picks the first flow whose conditions all hold, then plays its
/// steps in order.
/// </summary>
public class GuideManager
{
    /// <summary>
    /// Each condition type maps to a check that takes the table's integer parameter.
    /// </summary>
    private delegate bool CheckFunctionDelegate(int _param);

    public Action m_deleBattleNextMove;

    private Dictionary<GuideFlowCheckType, CheckFunctionDelegate> m_dicCheckFunctions;

    private List<StaticGuideInfo> m_lstNowGuides = new List<StaticGuideInfo>();
    
    public Dictionary<BtnUnlockFunction, Action> m_dicUnlockBtnFunctoins = new Dictionary<BtnUnlockFunction, Action>();
    public bool m_bInGuideMode;

    public GuideManager()
    {
        m_dicCheckFunctions = new Dictionary<GuideFlowCheckType, CheckFunctionDelegate>();
        m_dicCheckFunctions.Add(GuideFlowCheckType.ExpGreater, CheckExpUp);
        m_dicCheckFunctions.Add(GuideFlowCheckType.ExpLess, CheckExpDown);
        m_dicCheckFunctions.Add(GuideFlowCheckType.FormationPosNull, CheckFormation);
        m_dicCheckFunctions.Add(GuideFlowCheckType.CardNum, CheckCardNum);
        m_dicCheckFunctions.Add(GuideFlowCheckType.ALlCardExpEqual, CheckCardExp);
        m_dicCheckFunctions.Add(GuideFlowCheckType.AllCardIntensify, CheckCardIntensify);
        m_dicCheckFunctions.Add(GuideFlowCheckType.GuideInfoState, CheckGuideInfoState);
        m_dicCheckFunctions.Add(GuideFlowCheckType.IsNewPlayer, CheckGuideIsNewPlayer);
        m_dicCheckFunctions.Add(GuideFlowCheckType.BattleSceneID, CheckBattleSceneID);
        m_dicCheckFunctions.Add(GuideFlowCheckType.GameState, CheckGameState);
    }

    private static GuideManager m_instance = null;
    public static GuideManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuideManager();
            }
            return m_instance;
        }
    }

    private bool CheckExpUp(int _param)
    {
        // The cast to uint makes a negative parameter compare as a very large value.
        return (uint)CoreDataManager.instance.Exp >= _param;
    }

    private bool CheckExpDown(int _param)
    {
        return (uint)CoreDataManager.instance.Exp <= _param;
    }

    private bool CheckFormation(int _param)
    {
        // 65535 marks an empty slot in the first formation row.
        return CoreDataManager.instance.PlayerBattleArray[0, _param] == 65535;
    }

    private bool CheckCardNum(int _param)
    {
        return CoreDataManager.instance.m_cardBag.Count == _param;
    }

    /// <summary>
    /// An empty card bag passes; only a card with a different exp fails.
    /// </summary>
    private bool CheckCardExp(int _param)
    {
        for (int i = 0; i < CoreDataManager.instance.m_cardBag.Count; i++)
        {
            if (CoreDataManager.instance.m_cardBag[i].m_Stream.OptionPart.m_dwCardExp != _param)
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckCardIntensify(int _param)
    {
        for (int i = 0; i < CoreDataManager.instance.m_cardBag.Count; i++)
        {
            if (CoreDataManager.instance.m_cardBag[i].m_Stream.OptionPart.m_byIntensify != _param)
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckGuideInfoState(int _param)
    {
        // Bit _param of NoviceStep is set once that stage is done; the check passes while the bit
        // is clear.
        return (CoreDataManager.instance.NoviceStep & (1 << (_param))) == 0;
    }

    private bool CheckGuideIsNewPlayer(int _param)
    {
        return CoreDataManager.instance.m_bIsNewPlayer == true;
    }

    private bool CheckBattleSceneID(int _param)
    {
        return GameManagerBase.s_instance.BattleSceneID == (ushort)_param;
    }

    private bool CheckGameState(int _param)
    {
        return (int)UIManager.instance.m_eUIState == _param;
    }

    private byte CheckGuide()
    {
        List<byte> keys = CoreStaticDataManager.instance.GetFlowIDs();
        for (int i = 0; i < keys.Count; i++)
        {
            if (CheckSingleFlow(keys[i]))
            {
                return keys[i];
            }
        }
        // 255 means no flow matched, so no flow ID may be 255.
        return 255;
    }

    private bool CheckSingleFlow(byte id)
    {
        List<StaticFlowInfo> lstInfos = CoreStaticDataManager.instance.GetGuideFlowConditionsByID(id);
        for (int i = 0; i < lstInfos.Count; i++)
        {
            // An unknown condition type throws here; every type in the table must be registered in
            // the constructor.
            if (!m_dicCheckFunctions[lstInfos[i].m_eFlowType].Invoke(lstInfos[i].m_iParam))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starting a flow replaces any remaining queued steps and runs the first one at once.
    /// </summary>
    public bool CheckGuideStart()
    {
        byte id = CheckGuide();
        if (id != 255)
        {
            m_bInGuideMode = true;
            m_lstNowGuides = CoreStaticDataManager.instance.GetGuideInfoByFlowID(id);
            GuideNextMove();
            return true;
        }
        return false;
    }

    public void CheckGuideEnd()
    {
        if (m_lstNowGuides.Count == 0)
        {
            m_bInGuideMode = false;
        }
    }
    
    /// <summary>
    /// Each step is dequeued before it runs, so a step that starts a new flow or calls this again
    /// does not repeat itself.
    /// </summary>
    public void GuideNextMove()
    {
        if (m_lstNowGuides.Count == 0)
        {
            m_bInGuideMode = false;
            return;
        }
        StaticGuideInfo info = m_lstNowGuides[0];
        m_lstNowGuides.RemoveAt(0);
        switch (info.m_eGuideType)
        {
            case SingleGuideType.Click:
                DoClickGuide(info);
                break;
            case SingleGuideType.Talk:
                DoTalkGuide(info);
                break;
            case SingleGuideType.Mark:
                DoMarkGuide(info);
                break;
            case SingleGuideType.Other:
                DoOtherGuide(info);
                break;
        }
    }
    

    private void DoTalkGuide(StaticGuideInfo info)
    {
        GuideTalkUIView.instance.ShowUp(Convert.ToUInt32(info.m_szParam1), info.m_szParam2, Convert.ToBoolean(info.m_szParam3));
    }

    private void DoClickGuide(StaticGuideInfo info)
    {
        // The target comes from its name in the table; if it is not active in the scene, Find
        // returns null and the tag set throws.
        GameObject target = GameObject.Find(info.m_szParam1);
        target.tag = TagManager.GUIDE_CLICK;
        GuideClickUIView.instance.ShowUp(target);
        // The next step runs only after the tagged object is clicked.
        NGUIEventManager.instance.m_onGuideCallBack = GuideNextMove;
    }

    private void DoMarkGuide(StaticGuideInfo info)
    {
        // Both parameters are "x,y" pairs; the first is the line position and the second the
        // picture position.
        string[] linePos = info.m_szParam1.Split(',');
        Vector2 screenPos = new Vector2(Convert.ToSingle(linePos[0]), Convert.ToSingle(linePos[1]));
        string[] picPos = info.m_szParam2.Split(',');
        Vector2 guidePos = new Vector2(Convert.ToSingle(picPos[0]), Convert.ToSingle(picPos[1]));
        GuideShowUIView.instance.ShowUp(guidePos, screenPos);
    }

    private void DoOtherGuide(StaticGuideInfo info)
    {
        int iCase = Convert.ToInt32(info.m_szParam1);
        GuideOtherType guideOtherType = (GuideOtherType)iCase;
        switch (guideOtherType)
        {
            case GuideOtherType.WaitForServer:
                bool isNewFlow = Convert.ToBoolean(info.m_szParam2);
                ushort msgID = Convert.ToUInt16(info.m_szParam3);
                // Waits for the given server message; the handler removes itself first, then opens
                // a new flow or moves on. Adding the same msgID while a wait is pending throws.
                MessageManager.s_instance.m_onGuideMessage.Add(msgID, () =>
                {
                    MessageManager.s_instance.m_onGuideMessage.Remove(msgID);
                    if (isNewFlow)
                    {
                        CheckGuideStart();
                    }
                    else
                    {
                        GuideNextMove();
                    }
                });
                break;
            case GuideOtherType.WaitForClient:
                // Nothing advances here; other code must call GuideNextMove.
                break;
            case GuideOtherType.BattleStep:
                if (m_deleBattleNextMove != null)
                {
                    m_deleBattleNextMove.Invoke();
                }
                break;
            case GuideOtherType.ShowFirstInfo:
                GuideFirstShow.instance.ShowUp(info.m_szParam2);
                break;
            case GuideOtherType.EnterGuideBattle:
                if (info.m_szParam2 == "0")
                {
                    ShowBattle.StartGame();
                }
                else if (info.m_szParam2 == "1")
                {
                    // Reply 83/21 starts the scripted battle; the handler clears itself so later
                    // battles do not start it.
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 21)] = (object sender, EventArgs e) =>
                    {
                        GuideBattle_1.StartGame();
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 21)] = null;
                    };
                    BattleManager.inatance.EnterBattle(0, 0, 402, 0);
                }
                else if (info.m_szParam2 == "2")
                {
                    SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 21)] = (object sender, EventArgs e) =>
                    {
                        GuideBattle_2.StartGame();
                        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 21)] = null;
                    };
                    BattleManager.inatance.EnterBattle(0, 0, 403, 0);
                }
                break;
            case GuideOtherType.ShowNickName:
                CreateNickNameViewManager.instance.ShowUp();
                GuideNextMove();
                break;
            case GuideOtherType.Unlockbtn:
                // Parse throws for a name not in the enum, and the indexer throws if no unlock
                // action is registered.
                BtnUnlockFunction btnFunc = (BtnUnlockFunction)Enum.Parse(typeof(BtnUnlockFunction), info.m_szParam2);
                m_dicUnlockBtnFunctoins[btnFunc].Invoke();
                break;
            case GuideOtherType.MoveObject:
                // Pages are cleared and the main page shown so Find can reach the object being
                // moved.
                UIManager.instance.ClearPages();
                MainPageUIViewManager.instance.ShowUp();
                GameObject obj = GameObject.Find(info.m_szParam2);
                string[] picPos = info.m_szParam3.Split(',');
                Vector3 pos = new Vector3(Convert.ToSingle(picPos[0]), Convert.ToSingle(picPos[1]));
                obj.transform.localPosition = pos;
                GuideNextMove();
                break;
        }
    }

    
    public bool CheckButtonState(GuideInfo btn)
    {
        // True only if every bit of btn is set in NoviceStep.
        return (CoreDataManager.instance.NoviceStep & (long)btn) == (long)btn;
    }

}
