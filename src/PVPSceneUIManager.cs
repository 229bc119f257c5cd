/*
 * Plays back a PVP battle as an NGUI scene. ShowUp builds attack-order icons and unit balls from
 * the player and enemy lists held by RecordPVPManager, runs a bouncing entrance and a countdown,
 * then clears the pause flag. Each turn arrives through MoveATPlayer, which fills that side's
 * power gauge, may consume a timed item, and starts either one paired attack or, once the gauge
 * reaches 100, an all-unit attack. Attacks combine crit, arm-type counter, item buff and block
 * into damage, then update HP bars and floating damage labels; when no paired fight remains, dead
 * units are removed from every parallel list and survivors slide up into their slots. All
 * coroutines run on the ui component, so ui.StopAllCoroutines ends the battle at once; the result
 * panel follows the win flag given to ShowUp, and its close button destroys the view and clears
 * the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds all view state for one PVP playback; the icon, ball and manager lists here are
/// index-aligned with RecordPVPManager's player and enemy lists, so slot i in each refers to the
/// same unit.
/// </summary>
public class PVPSceneUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// Item manager on the instantiated PVPUIManager prefab; every coroutine in this class is
    /// started on it, which is why ui.StopAllCoroutines halts the whole battle.
    /// </summary>
    public UIItemManager ui; 
    GameObject m_objSpeedBtn;             //加速按钮
    GameObject m_objSkipBtn;              //跳过按钮
    UILabel m_labSpeed;

    /// <summary>
    /// Side power gauges kept in 0..100 by Mathf.Clamp in MoveATPlayer; the UI bar receives the
    /// value divided by 100.
    /// </summary>
    int m_dwPlayerPower;
    int m_dwEnemyPower;

    /// <summary>
    /// Current playback speed; OnSpeedEvent cycles it together with Time.timeScale, and Init resets
    /// it to X1.
    /// </summary>
    PVPSpeed m_PVPSpeed = PVPSpeed.Speed_X1;

    /// <summary>
    /// Outcome passed to ShowUp; it alone picks the victory or defeat panel at the end, regardless
    /// of which side runs out of units during playback.
    /// </summary>
    bool m_bIsWin;
    /// <summary>
    /// Shown as "+N" on the result panel.
    /// </summary>
    uint m_dwPvpPoint = 0;

    public GameObject m_objDamageUI;
    public GameObject m_objCamera;
    public GameObject m_objPVPCountdownObj;
    public UIItemManager itemsManager;
    public PVPTimeCtrl pvpTimeCtrl;

    /// <summary>
    /// Battle clock read by GetPvpItemType and ShowItem; the item at itemsIndex k becomes due once
    /// this exceeds k × 14.
    /// </summary>
    public float runTime = 0;

    /// <summary>
    /// Singleton slot; the result panel's close handler sets it back to null so the next access to
    /// instance builds a fresh view.
    /// </summary>
    private static PVPSceneUIManager m_instance = null;
    public static PVPSceneUIManager instance
    {
        get
        {
            // Lazy creation goes through the constructor, which stores itself here and
            // instantiates the UI prefab.
            if (m_instance == null)
            {
                m_instance = new PVPSceneUIManager();
            }
            return m_instance;
        }
    }
    public PVPSceneUIManager()
    {
        m_instance = this;
        // Runs on every construction, including the one inside instance, so creating the object
        // immediately loads and instantiates the PVPUIManager prefab.
        UIInstance();
    }

    /// <summary>
    /// Pause flag: set by ShowUp, MoveATPlayer, OverBattle and OnSkipEvent; cleared by PVPCountdown
    /// and by the attack coroutines after their 1 s tail.
    /// </summary>
    private bool isPuse = false;
    public bool IsPause
    {
        get { return isPuse; }
        set { isPuse = value; }
    }

    public Camera camera;

    /// <summary>
    /// Attack-order icons, one per unit in RecordPVPManager order; MoveATPlayer shifts them and
    /// ChangePos destroys and removes the entries of dead units.
    /// </summary>
    public List<Transform> m_lstPVPATIconPlayerTrs = new List<Transform>();
    public List<Transform> m_lstPVPATIconEnemyTrs = new List<Transform>();

    /// <summary>
    /// Ball transforms and their item managers; ChangePos prunes all four lists at the same index
    /// as the record lists, and attacks look balls up by that index, so the lists must stay
    /// aligned.
    /// </summary>
    List<Transform> m_lstPVPBallPlayerTrs = new List<Transform>();
    List<Transform> m_lstPVPBallEnemyTrs = new List<Transform>();
    List<UIItemManager> m_lstPVPBallPlayerManager = new List<UIItemManager>();
    List<UIItemManager> m_lstPVPBallEnemyManager = new List<UIItemManager>();

    /// <summary>
    /// Pool of floating damage labels; an entry is reused once its animation sets m_bActive back to
    /// false.
    /// </summary>
    protected List<MyHudText> m_lstHudtexts = new List<MyHudText>();

    /// <summary>
    /// Seven per-battle item flags reset by ShowUp; the same count of seven bounds the item loops
    /// further down.
    /// </summary>
    public bool[] isUsedItem = new bool[7];

    #region 界面操作

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("PVP/PVPUIManager"));
        // Raises the depth of every widget in the instantiated view by 100 so it draws above UI
        // already under the root.
        NGUITools.AdjustDepth(m_objSelf, 100);
        ui = m_objSelf.GetComponent<UIItemManager>();
    }

    public override void ShowUp()
    {
        // Hides the menu's upper and lower bars before showing the battle view.
        MenuSceneUpperUIViewManager.instance.Hide();
        MenuSceneButtomUIViewManager.instance.Hide();
        base.ShowUp();
    }

    public void ShowUp(byte lineUp, List<PVPScenePlayer> pvpPlayer, bool isWin, uint pPoint, string name)
    {
        // Sets up a battle in a fixed order: base show, result data, scene references, record
        // restart, icon and ball creation (which starts the entrance chain), UI reset, pause on.
        ShowUp();

        m_bIsWin = isWin;

        m_dwPvpPoint = pPoint;

        pvpTimeCtrl = (ui["obj_PVPUIManager"] as GameObject).GetComponent<PVPTimeCtrl>();

        ui["PlayerName"] = CoreDataManager.instance.NickName;
        ui["EnemyName"] = name;

        itemsManager = ui["ItemsManager"] as UIItemManager;

        m_objDamageUI = (GameObject)ui["DamageUIParent"];
        // Looked up by scene object name; EntrancePlayer reads its Camera component to zoom during
        // the entrance.
        m_objCamera = GameObject.Find("Camera");
        m_objPVPCountdownObj = (GameObject)ui["PVPCountdownObj"];

        // Runs before InitATPlayer and InitBallPlayer because both create one object per entry of
        // RecordPVPManager's player and enemy lists.
        RecordPVPManager.instance.ReStart();
        InitATPlayer();
        // InitBallPlayer ends by starting EntrancePlayer, which in turn starts PVPCountdown; that
        // chain is what clears the pause flag set below.
        InitBallPlayer();

        // Gauge bars start empty and the clock shows 99.
        ui["PlayerPower"] = 0.0f;
        ui["EnemyPower"] = 0.0f;
        ui["GameTime"] = 99;

        for (int i = 0; i < 7; i++)
        {
            isUsedItem[i] = false;
        }
        // Keeps the battle paused until PVPCountdown finishes.
        isPuse = true;

        SoundManager.instance.PlayBGMusic(200004);
    }

    public override void Hide()
    {
        // Restores normal time, since the speed button may have left Time.timeScale at 2 or 3.
        Time.timeScale = 1f;
        base.Hide();
    }

    /// <summary>
    /// Binds the speed and skip buttons after the countdown; clearing onClick first keeps repeated
    /// calls from stacking handlers.
    /// </summary>
    void Init()
    {
        m_objSpeedBtn = (GameObject)ui["SpeedObj"];
        m_objSkipBtn = (GameObject)ui["SkipObj"];
        m_labSpeed = m_objSpeedBtn.GetComponentInChildren<UILabel>();

        m_objSpeedBtn.GetComponent<UIEventTrigger>().onClick.Clear();
        m_objSpeedBtn.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate ()
        {
            OnSpeedEvent();
        }));
        // Caption is the localized text with the multiplier on a second line.
        m_labSpeed.text = Localization.Get("btn_pvpspeed") + "\nX1";

        m_objSkipBtn.GetComponent<UIEventTrigger>().onClick.Clear();
        m_objSkipBtn.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate ()
        {
            OnSkipEvent();
        }));

        m_PVPSpeed = PVPSpeed.Speed_X1;
    }

    /// <summary>
    /// Creates one attack-order icon per unit, red arrows for the player side and blue for the
    /// enemy side, all starting at x = -340 under their side's container.
    /// </summary>
    void InitATPlayer()
    {
        m_lstPVPATIconPlayerTrs.Clear();
        m_lstPVPATIconEnemyTrs.Clear();

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
        {
            GameObject go = NGUITools.AddChild((GameObject)ui["PVPATPlayerObjs"], Resources.Load<GameObject>("PVP/PlayerATIcon"));
            UIItemManager itemMg = go.GetComponent<UIItemManager>();
            itemMg["Arrow"] = "img_pk_point_red";
            itemMg["CardIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(RecordPVPManager.instance.m_lstPVPPlayers[i].m_PvpPlayer.m_battleTexture);
            go.transform.localPosition = new Vector3(-340, 0f);
            m_lstPVPATIconPlayerTrs.Add(go.transform);
        }

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
        {
            GameObject go = NGUITools.AddChild((GameObject)ui["PVPATEnemyObjs"], Resources.Load<GameObject>("PVP/PlayerATIcon"));
            UIItemManager itemMg = go.GetComponent<UIItemManager>();
            itemMg["Arrow"] = "img_pk_point_blue";
            itemMg["CardIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(RecordPVPManager.instance.m_lstPVPEnemys[i].m_PvpPlayer.m_battleTexture);
            go.transform.localPosition = new Vector3(-340, 0f);
            m_lstPVPATIconEnemyTrs.Add(go.transform);
        }
    }

    /// <summary>
    /// Creates the unit balls above the screen: slot i starts at y = 1920 - i × 300 (1920, 1620,
    /// 1320 …), at x = -300 for players and 300 for enemies, each showing its card texture, arm
    /// type and glow.
    /// </summary>
    void InitBallPlayer()
    {
        m_lstPVPBallPlayerTrs.Clear();
        m_lstPVPBallEnemyTrs.Clear();

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
        {
            GameObject go = NGUITools.AddChild((GameObject)ui["PVPBallsPlayerObjs"], Resources.Load<GameObject>("PVP/PVPBallPlayer"));
            UIItemManager itemMg = go.GetComponent<UIItemManager>();
            go.transform.localPosition = new Vector3(-300, 1920 - i * 300);
            m_lstPVPBallPlayerTrs.Add(go.transform);
            m_lstPVPBallPlayerManager.Add(itemMg);

            itemMg["CardIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(RecordPVPManager.instance.m_lstPVPPlayers[i].m_PvpPlayer.m_battleTexture);
            // Called only for its side effect here: it sets the ball's counter marker against the
            // enemy in the same slot.
            CheckPlayerArm(i);

            itemMg["CardType"] = CardItemUIManager.instance.GetArmType(RecordPVPManager.instance.m_lstPVPPlayers[i].m_PvpPlayer.m_eArmType);
            itemMg["sprite_light"] = CardItemUIManager.instance.GetArmTypeByLight(RecordPVPManager.instance.m_lstPVPPlayers[i].m_PvpPlayer.m_eArmType);
        }

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
        {
            GameObject go = NGUITools.AddChild((GameObject)ui["PVPBallsEnemyObjs"], Resources.Load<GameObject>("PVP/PVPBallPlayer"));
            UIItemManager itemMg = go.GetComponent<UIItemManager>();
            go.transform.localPosition = new Vector3(300, 1920 - i * 300);
            m_lstPVPBallEnemyTrs.Add(go.transform);
            m_lstPVPBallEnemyManager.Add(itemMg);

            itemMg["CardIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(RecordPVPManager.instance.m_lstPVPEnemys[i].m_PvpPlayer.m_battleTexture);
            // Every player ball exists by now, so the enemy's marker reflects the final pairing.
            CheckEnemyArm(i);

            itemMg["CardType"] = CardItemUIManager.instance.GetArmType(RecordPVPManager.instance.m_lstPVPEnemys[i].m_PvpPlayer.m_eArmType);
            itemMg["sprite_light"] = CardItemUIManager.instance.GetArmTypeByLight(RecordPVPManager.instance.m_lstPVPEnemys[i].m_PvpPlayer.m_eArmType);
        }

        ui.StartCoroutine(EntrancePlayer());
    }

    /// <summary>
    /// Drops the balls into place with a damped bounce: each of eight stages moves every ball
    /// toward posY[n] - i × 300 at speed[n] units per frame while easing the camera size toward
    /// size[n] by 0.1 per frame.
    /// </summary>
    IEnumerator EntrancePlayer()
    {
        Camera camera = m_objCamera.GetComponent<Camera>();

        // Targets alternate below and above 300 with shrinking amplitude (200, 370, 240 … 300),
        // and the last stage settles slot i at y = 300 - i × 300, the rest position ChangePos and
        // MoveUpPlayer also use.
        int[] posY = { 200, 370, 240, 330, 280, 305, 290, 300 };
        int[] speed = { 120, 50, 40, 35, 30, 20, 10, 5 };
        float[] size = { 1f, 1.03f, 0.97f, 1.02f, 0.98f, 1.03f, 0.97f, 1f };
        for (int n = 0; n < posY.Length; ++n)
        {
            bool isMoveDown = true;
            while (isMoveDown)
            {
                for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
                {
                    m_lstPVPBallPlayerTrs[i].localPosition = Vector3.MoveTowards(m_lstPVPBallPlayerTrs[i].localPosition, new Vector3(-300, posY[n] - i * 300), speed[n]);
                    // Targets at or above 300 are approached from below, so arrival means y ≥
                    // target; lower targets are approached from above, so arrival means y ≤
                    // target.
                    if (posY[n] >= 300)
                    {
                        if (m_lstPVPBallPlayerTrs[i].localPosition.y >= posY[n] - i * 300)
                        {
                            // The first ball found at or past its target ends the stage for every
                            // ball.
                            isMoveDown = false;
                        }
                    }
                    else
                    {
                        if (m_lstPVPBallPlayerTrs[i].localPosition.y <= posY[n] - i * 300)
                        {
                            isMoveDown = false;
                        }
                    }
                }
                for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
                {
                    m_lstPVPBallEnemyTrs[i].localPosition = Vector3.MoveTowards(m_lstPVPBallEnemyTrs[i].localPosition, new Vector3(300, posY[n] - i * 300), speed[n]);
                    if (posY[n] >= 300)
                    {
                        if (m_lstPVPBallEnemyTrs[i].localPosition.y >= posY[n] - i * 300)
                        {
                            isMoveDown = false;
                        }
                    }
                    else
                    {
                        if (m_lstPVPBallEnemyTrs[i].localPosition.y <= posY[n] - i * 300)
                        {
                            isMoveDown = false;
                        }
                    }
                }
                camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, size[n], 0.1f);
                yield return new WaitForEndOfFrame();
            }

            // After the first drop lands, an impact effect plays at each slot's rest position,
            // parented to the UI root rather than the ball.
            if (n == 0)
            {
                for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
                {
                    GameObject obj = (GameObject)NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("Effect/pvp_Effect/" + "eff_PVP_058"));
                    obj.transform.localPosition = new Vector3(-300, 300 - i * 300);
                    obj.GetComponent<ParticleSystem>().Play();
                }
                for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
                {
                    GameObject obj = (GameObject)NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("Effect/pvp_Effect/" + "eff_PVP_058"));
                    obj.transform.localPosition = new Vector3(300, 300 - i * 300);
                    obj.GetComponent<ParticleSystem>().Play();
                }
            }
        }

        // Chains into the countdown only after all eight stages finish.
        ui.StartCoroutine(PVPCountdown());
    }

    /// <summary>
    /// Shows the countdown object for its animation clip's length plus a 0.2 s lead-in, then binds
    /// the buttons and lifts the pause set in ShowUp.
    /// </summary>
    IEnumerator PVPCountdown()
    {
        yield return new WaitForSeconds(0.2f);

        m_objPVPCountdownObj.SetActive(true);

        Animation animation = m_objPVPCountdownObj.GetComponent<Animation>();
        yield return new WaitForSeconds(animation.clip.length);

        m_objPVPCountdownObj.SetActive(false);

        Init();

        isPuse = false;
    }

    /// <summary>
    /// Handles one unit's turn: camp 1 is the player side, camp 2 the enemy side, and index is the
    /// unit's slot. The turn's item is resolved first so its effect applies to this unit.
    /// </summary>
    public void MoveATPlayer(int camp, int index)
    {
        isPuse = true;

        // May consume several due items at once; only the type of the last one consumed is
        // returned and applied.
        PVPItemType isBuff = GetPvpItemType();
        if (camp == 1)
        {
            RecordPVPManager.instance.m_lstPVPPlayers[index].attackIndex++;
            
            // Gain is the unit's power, doubled by a power item, clamped to 0..100. Example: gauge
            // 80 and power 15 with the item gives 80 + 30 = 110, clamped to 100, which triggers
            // the all-unit attack.
            m_dwPlayerPower = Mathf.Clamp(m_dwPlayerPower + RecordPVPManager.instance.m_lstPVPPlayers[index].GetPower() * (isBuff == PVPItemType.power ? 2 : 1), 0, 100);
            
            if (isBuff == PVPItemType.hp)
            {
                // An hp item heals this unit and refreshes its bar right away.
                RecordPVPManager.instance.m_lstPVPPlayers[index].AddHp();
                m_lstPVPBallPlayerManager[index]["HP"] = RecordPVPManager.instance.m_lstPVPPlayers[index].HPPercent;
            }
            // The bar takes a 0..1 fraction, so 80 becomes 0.8.
            ui["PlayerPower"] = m_dwPlayerPower / 100f;
            if (m_dwPlayerPower >= 100)
            {
                SoundManager.instance.PlaySound(100082);
                // The all-unit attack starts before the gauge resets; the attack-item buff goes
                // only to the unit at index.
                ui.StartCoroutine(PlayerAllAttack(index, isBuff == PVPItemType.attack ? true : false));
                m_dwPlayerPower = 0;
                ui["PlayerPower"] = 0.0f;
            }
            else
            {
                ui.StartCoroutine(PlayerOneAttack(index, isBuff == PVPItemType.attack ? true : false));
            }
            // Places the icon 680 units left of its current x; from the initial -340 it lands at
            // -1020.
            m_lstPVPATIconPlayerTrs[index].localPosition = new Vector3(-340 + m_lstPVPATIconPlayerTrs[index].localPosition.x - 340, 0);
        }

        // Same steps as camp 1, using the enemy lists and the enemy gauge.
        if (camp == 2)
        {
            RecordPVPManager.instance.m_lstPVPEnemys[index].attackIndex++;

            m_dwEnemyPower = Mathf.Clamp(m_dwEnemyPower + RecordPVPManager.instance.m_lstPVPEnemys[index].GetPower() * (isBuff == PVPItemType.power ? 2 : 1), 0, 100);
            
            if (isBuff == PVPItemType.hp)
            {
                RecordPVPManager.instance.m_lstPVPEnemys[index].AddHp();
                m_lstPVPBallEnemyManager[index]["HP"] = RecordPVPManager.instance.m_lstPVPEnemys[index].HPPercent;
            }
            ui["EnemyPower"] = m_dwEnemyPower / 100f;
            if (m_dwEnemyPower >= 100)
            {
                SoundManager.instance.PlaySound(100082);
                ui.StartCoroutine(EnemyAllAttack(index, isBuff == PVPItemType.attack ? true : false));
                m_dwEnemyPower = 0;
                ui["EnemyPower"] = 0.0f;
            }
            else
            {
                ui.StartCoroutine(EnemyOneAttack(index, isBuff == PVPItemType.attack ? true : false));
            }
            m_lstPVPATIconEnemyTrs[index].localPosition = new Vector3(-340 + m_lstPVPATIconEnemyTrs[index].localPosition.x - 340, 0);
        }
    }

    /// <summary>
    /// Attacks only when the attacker is alive and an opposing unit in the same slot exists and is
    /// alive; otherwise it completes at once with no effect.
    /// </summary>
    IEnumerator PlayerAttack(int index, bool isBuff)
    {
        if (RecordPVPManager.instance.m_lstPVPPlayers[index].IsLive && index < RecordPVPManager.instance.m_lstPVPEnemys.Count && RecordPVPManager.instance.m_lstPVPEnemys[index].IsLive)
        {
            yield return ui.StartCoroutine(PlayerAttackAnimation(index, isBuff));
        }
    }
     
    /// <summary>
    /// Resolves one paired attack, compacts the lines if every paired slot now holds a dead unit,
    /// then, if still paused, waits 1 s and unpauses for the next turn.
    /// </summary>
    IEnumerator PlayerOneAttack(int index, bool isBuff)
    {
        yield return ui.StartCoroutine(PlayerAttack(index, isBuff));

        if (CheckChangePos())
        {
            yield return ui.StartCoroutine(ChangePos());
        }

        // WaitForSeconds uses scaled time, so at X3 speed this second passes in about a third of a
        // real second.
        if (isPuse)
        {
            yield return new WaitForSeconds(1f);
            IsPause = false;
        }
    }

    /// <summary>
    /// Launches every unit's attack at the same time and waits at least 0.5 s and until every
    /// attack has finished. Only the unit whose turn fired the gauge gets the attack item buff.
    /// </summary>
    IEnumerator PlayerAllAttack(int index, bool isBuff)
    {
        List<Coroutine> attacks = new List<Coroutine>();
        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
        {
            attacks.Add(ui.StartCoroutine(PlayerAttack(i, index == i ? isBuff : false)));
        }

        yield return new WaitForSeconds(0.5f);
        foreach (Coroutine c in attacks)
        {
            yield return c;
        }

        if (CheckChangePos())
        {
            yield return ui.StartCoroutine(ChangePos());
        }

        if (isPuse)
        {
            yield return new WaitForSeconds(1f);
            IsPause = false;
        }
    }

    /// <summary>
    /// Mirror of PlayerAttack with attacker and target sides swapped.
    /// </summary>
    IEnumerator EnemyAttack(int index, bool isBuff)
    {
        if (RecordPVPManager.instance.m_lstPVPEnemys[index].IsLive && index < RecordPVPManager.instance.m_lstPVPPlayers.Count && RecordPVPManager.instance.m_lstPVPPlayers[index].IsLive)
        {
            yield return ui.StartCoroutine(EnemyAttackAnimation(index, isBuff));
        }
    }

    IEnumerator EnemyOneAttack(int index, bool isBuff)
    {
        yield return ui.StartCoroutine(EnemyAttack(index, isBuff));

        if (CheckChangePos())
        {
            yield return ui.StartCoroutine(ChangePos());
        }

        if (isPuse)
        {
            yield return new WaitForSeconds(1f);
            IsPause = false;
        }
    }

    /// <summary>
    /// Mirror of PlayerAllAttack for the enemy side.
    /// </summary>
    IEnumerator EnemyAllAttack(int index, bool isBuff)
    {
        List<Coroutine> attacks = new List<Coroutine>();
        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
        {
            attacks.Add(ui.StartCoroutine(EnemyAttack(i, index == i ? isBuff : false)));
        }

        yield return new WaitForSeconds(0.5f);
        foreach (Coroutine c in attacks)
        {
            yield return c;
        }

        if (CheckChangePos())
        {
            yield return ui.StartCoroutine(ChangePos());
        }

        if (isPuse)
        {
            yield return new WaitForSeconds(1f);
            IsPause = false;
        }
    }

    /// <summary>
    /// Lunges the enemy ball from x = 300 to x = -260 at 80 units per frame (560 units, 7 frames),
    /// applies damage to the player in the same slot, shows its feedback, then returns to x = 300.
    /// </summary>
    IEnumerator EnemyAttackAnimation(int index, bool isBuff)
    {
        bool attackTo = true;
        bool attackBack = true;
        while (attackTo)
        {
            m_lstPVPBallEnemyTrs[index].localPosition = Vector3.MoveTowards(m_lstPVPBallEnemyTrs[index].localPosition, new Vector3(-260, m_lstPVPBallEnemyTrs[index].localPosition.y), 80);
            if (m_lstPVPBallEnemyTrs[index].localPosition.x <= -260)
            {
                attackTo = false;
            }
            yield return new WaitForEndOfFrame();
        }

        // Damage is floored to an int after each step: base attack, × crit multiplier if IsCrit, ×
        // 1.3 on arm advantage, × 1.5 with the attack item, × (1 - block value) if the target
        // blocks. Example: 1000, crit 1.5 → 1500, advantage → 1950, item → 2925, block 0.2 → 2340.
        int attack = (int)RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_AllAttack;

        bool isCritical = false;
        if (RecordPVPManager.instance.m_lstPVPEnemys[index].IsCrit)
        {
            float criticalValue = RecordPVPManager.instance.CriticalValue(RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_AllCriticalValue);
            attack = (int)(Mathf.FloorToInt(attack * criticalValue));
            isCritical = true;
        }

        // CheckEnemyArm also refreshes this ball's counter marker as a side effect.
        if (CheckEnemyArm(index))
        {
            attack = (int)(Mathf.FloorToInt(attack * 1.3f));
        }

        if (isBuff)
        {
            attack = (int)(Mathf.FloorToInt(attack * 1.5f));
        }

        bool isBlock = false;
        if (RecordPVPManager.instance.m_lstPVPPlayers[index].IsBlock)
        {
            float blackValue = RecordPVPManager.instance.BlockValue(RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_AllBlockValue);
            attack = (int)(Mathf.FloorToInt(attack * (1f - blackValue)));
            isBlock = true;
        }

        // IsLive is read right after SubHp to choose death or hit feedback.
        RecordPVPManager.instance.m_lstPVPPlayers[index].SubHp((uint)attack);

        UIItemManager itemManager = m_lstPVPBallPlayerTrs[index].GetComponent<UIItemManager>();
        if (!RecordPVPManager.instance.m_lstPVPPlayers[index].IsLive)
        {
            // A dead unit's bar is forced to 0 instead of reading HPPercent.
            itemManager["HP"] = 0f;
            ui.StartCoroutine(PlayerShowHit(index, true));
        }
        else
        {
            itemManager["HP"] = RecordPVPManager.instance.m_lstPVPPlayers[index].HPPercent;
            ui.StartCoroutine(PlayerShowHit(index, false));
        }

        // Crit hits use the crit label pool; all other hits get a white normal label.
        if (isCritical)
        {
            SoundManager.instance.PlaySound(100067);
            SetCritHudLabel(m_lstPVPBallPlayerTrs[index], (uint)attack);
        }
        else
        {
            SoundManager.instance.PlaySound(100044);
            SetNormalHudLabel(m_lstPVPBallPlayerTrs[index], (uint)attack, HudTextColor.White);
        }

        // Block feedback plays on the target's BlockObj in addition to the damage label.
        if (isBlock)
        {
            SoundManager.instance.PlaySound(100066);
            (itemManager["BlockObj"] as GameObject).SetActive(true);
            (itemManager["BlockObj"] as GameObject).GetComponent<ParticleSystem>().Play();
        }

        // The return leg starts only after damage and feedback are applied, so the hit lands at
        // the end of the lunge.
        while (attackBack)
        {
            m_lstPVPBallEnemyTrs[index].localPosition = Vector3.MoveTowards(m_lstPVPBallEnemyTrs[index].localPosition, new Vector3(300, m_lstPVPBallEnemyTrs[index].localPosition.y), 80);
            if (m_lstPVPBallEnemyTrs[index].localPosition.x >= 300)
            {
                attackBack = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same sequence as EnemyAttackAnimation, mirrored: lunge from x = -300 to 260, damage to the
    /// enemy in the same slot, return to -300.
    /// </summary>
    IEnumerator PlayerAttackAnimation(int index, bool isBuff)
    {
        bool attackTo = true;
        bool attackBack = true;

        while (attackTo)
        {
            m_lstPVPBallPlayerTrs[index].localPosition = Vector3.MoveTowards(m_lstPVPBallPlayerTrs[index].localPosition, new Vector3(260, m_lstPVPBallPlayerTrs[index].localPosition.y), 80);
            if (m_lstPVPBallPlayerTrs[index].localPosition.x >= 260)
            {
                attackTo = false;
            }
            yield return new WaitForEndOfFrame();
        }

        int attack = (int)RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_AllAttack;

        bool isCritical = false;
        if (RecordPVPManager.instance.m_lstPVPPlayers[index].IsCrit)
        {
            float criticalValue = RecordPVPManager.instance.CriticalValue(RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_AllCriticalValue);
            attack = (int)(Mathf.FloorToInt(attack * criticalValue));
            isCritical = true;
        }

        if (CheckPlayerArm(index))
        {
            attack = (int)(Mathf.FloorToInt(attack * 1.3f));
        }

        if (isBuff)
        {
            attack = (int)(Mathf.FloorToInt(attack * 1.5f));
        }

        bool isBlock = false;
        if (RecordPVPManager.instance.m_lstPVPEnemys[index].IsBlock)
        {
            float blackValue = RecordPVPManager.instance.BlockValue(RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_AllBlockValue);
            attack = (int)(Mathf.FloorToInt(attack * (1f - blackValue)));
            isBlock = true;
        }

        RecordPVPManager.instance.m_lstPVPEnemys[index].SubHp((uint)attack);

        UIItemManager itemManager = m_lstPVPBallEnemyTrs[index].GetComponent<UIItemManager>();
        if (!RecordPVPManager.instance.m_lstPVPEnemys[index].IsLive)
        {
            ui.StartCoroutine(EnemyShowHit(index, true));
            itemManager["HP"] = 0f;
        }
        else
        {
            ui.StartCoroutine(EnemyShowHit(index, false));
            itemManager["HP"] = RecordPVPManager.instance.m_lstPVPEnemys[index].HPPercent;
        }

        if (isCritical)
        {
            SoundManager.instance.PlaySound(100067);
            SetCritHudLabel(m_lstPVPBallEnemyTrs[index], (uint)attack);
        }
        else
        {
            SoundManager.instance.PlaySound(100044);
            SetNormalHudLabel(m_lstPVPBallEnemyTrs[index], (uint)attack, HudTextColor.White);
        }


        if (isBlock)
        {
            SoundManager.instance.PlaySound(100066);
            (itemManager["BlockObj"] as GameObject).SetActive(true);
            (itemManager["BlockObj"] as GameObject).GetComponent<ParticleSystem>().Play();
        }

        while (attackBack)
        {
            m_lstPVPBallPlayerTrs[index].localPosition = Vector3.MoveTowards(m_lstPVPBallPlayerTrs[index].localPosition, new Vector3(-300, m_lstPVPBallPlayerTrs[index].localPosition.y), 80);
            if (m_lstPVPBallPlayerTrs[index].localPosition.x <= -300)
            {
                attackBack = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Returns true when every slot holding both a player and an enemy has at least one dead unit,
    /// so no paired fight remains. Example: 3 players and 2 enemies check slots 0 and 1 only; if
    /// slot 0's enemy and slot 1's player are dead, it returns true. With either side empty, both
    /// counts are 0 and it returns true.
    /// </summary>
    bool CheckChangePos()
    {
        int index = Mathf.Min(RecordPVPManager.instance.m_lstPVPEnemys.Count, RecordPVPManager.instance.m_lstPVPPlayers.Count);

        int index1 = 0;
        for (int i = 0; i < index; ++i)
        {
            if (!RecordPVPManager.instance.m_lstPVPEnemys[i].IsLive || !RecordPVPManager.instance.m_lstPVPPlayers[i].IsLive)
            {
                index1++;
            }
        }
        if (index == index1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Removes every dead unit from both record lists and from the icon, ball and manager lists at
    /// the same index, slides survivors up to their new slots, then checks whether a side is empty.
    /// </summary>
    IEnumerator ChangePos()
    {
        // The index advances only when nothing is removed, because RemoveAt shifts the next unit
        // into slot i.
        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; )
        {
            if (!RecordPVPManager.instance.m_lstPVPPlayers[i].IsLive)
            {
                RecordPVPManager.instance.m_lstPVPPlayers.RemoveAt(i);

                Object.Destroy(m_lstPVPATIconPlayerTrs[i].gameObject);
                m_lstPVPATIconPlayerTrs.RemoveAt(i);

                Object.Destroy(m_lstPVPBallPlayerTrs[i].gameObject);
                m_lstPVPBallPlayerTrs.RemoveAt(i);

                m_lstPVPBallPlayerManager.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; )
        {
            if (!RecordPVPManager.instance.m_lstPVPEnemys[i].IsLive)
            {
                RecordPVPManager.instance.m_lstPVPEnemys.RemoveAt(i);

                Object.Destroy(m_lstPVPATIconEnemyTrs[i].gameObject);
                m_lstPVPATIconEnemyTrs.RemoveAt(i);

                Object.Destroy(m_lstPVPBallEnemyTrs[i].gameObject);
                m_lstPVPBallEnemyTrs.RemoveAt(i);

                m_lstPVPBallEnemyManager.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }


        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; ++i)
        {
            // Distance up to the rest y of 300 - i × 300; it is zero for a unit whose slot did not
            // change and positive for one that removals shifted to a lower index.
            float posy = 300 - i * 300 - m_lstPVPBallPlayerTrs[i].localPosition.y;
            if (posy != 0)
            {
                // The pairing changed, so the counter marker is recomputed against the new
                // opponent.
                CheckPlayerArm(i);
                // Moves run in parallel and are not awaited; only one frame passes before the end
                // check below.
                ui.StartCoroutine(MoveUpPlayer(m_lstPVPBallPlayerTrs[i], i, posy));
            }
        }

        for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; ++i)
        {
            float posy = 300 - i * 300 - m_lstPVPBallEnemyTrs[i].localPosition.y;
            if (posy != 0)
            {
                CheckEnemyArm(i);
                ui.StartCoroutine(MoveUpPlayer(m_lstPVPBallEnemyTrs[i], i, posy));
            }
        }

        yield return new WaitForEndOfFrame();

        // A side with no units left ends the battle: after 0.11 s every coroutine on ui is stopped
        // and the result sequence starts; the panel shown depends on m_bIsWin, not on which side
        // emptied.
        if (RecordPVPManager.instance.m_lstPVPPlayers.Count == 0)
        {
            yield return new WaitForSeconds(0.11f);
            Debug.LogWarning("挑战失败！");
            ui.StopAllCoroutines();
            ui.StartCoroutine(PvpOverBattleEffect());
        }
        if (RecordPVPManager.instance.m_lstPVPEnemys.Count == 0)
        {
            yield return new WaitForSeconds(0.11f);
            Debug.LogWarning("挑战成功！");
            ui.StopAllCoroutines();
            ui.StartCoroutine(PvpOverBattleEffect());
        }
    }

    /// <summary>
    /// On death, hides the unit's attack icon through its panel alpha and plays XuanYun; otherwise
    /// plays ShouJi for its full length, then DaiJi.
    /// </summary>
    public IEnumerator PlayerShowHit(int index, bool isDie)
    {
        Animation anim = (m_lstPVPBallPlayerTrs[index].GetComponent<UIItemManager>()["AnimObj"] as GameObject).GetComponent<Animation>();
        if (isDie)
        {
            m_lstPVPATIconPlayerTrs[index].GetComponent<UIPanel>().alpha = 0f;
            anim.Play("XuanYun");
        }
        else
        {
            float time = anim.GetClip("ShouJi").length;

            anim.Play("ShouJi");
            yield return new WaitForSeconds(time);

            anim.Play("DaiJi");
        }
    }

    public IEnumerator EnemyShowHit(int index, bool isDie)
    {
        Animation anim = (m_lstPVPBallEnemyTrs[index].GetComponent<UIItemManager>()["AnimObj"] as GameObject).GetComponent<Animation>();
        if (isDie)
        {
            m_lstPVPATIconEnemyTrs[index].GetComponent<UIPanel>().alpha = 0f;
            anim.Play("XuanYun");
        }
        else
        {
            float time = anim.GetClip("ShouJi").length;

            anim.Play("ShouJi");
            yield return new WaitForSeconds(time);

            anim.Play("DaiJi");
        }
    }


    /// <summary>
    /// Moves trs up to y = 300 - i × 300 at posY / 300 × 20 units per frame, so a move takes about
    /// 15 frames: one slot (300 units) at 20 per frame, two slots (600) at 40.
    /// </summary>
    public IEnumerator MoveUpPlayer(Transform trs, int i, float posY)
    {
        bool isUp = true;
        while (isUp)
        {
            trs.localPosition = Vector3.MoveTowards(trs.localPosition, new Vector3(trs.localPosition.x, 300 - i * 300), posY / 300f * 20);
            // Arrival is tested with ≥, treating the move as upward.
            if (trs.localPosition.y >= 300 - i * 300)
            {
                isUp = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Ends playback immediately: stops all battle coroutines, pauses, and starts the result
    /// sequence.
    /// </summary>
    public void OverBattle()
    {
        ui.StopAllCoroutines();
        isPuse = true;
        ui.StartCoroutine(PvpOverBattleEffect());
    }


    /// <summary>
    /// Cycles X1 → X2 → X3 → X1 and sets Time.timeScale to match; WaitForSeconds waits and
    /// Time.time-based label animations speed up, while the per-frame MoveTowards steps keep their
    /// per-frame pace.
    /// </summary>
    public void OnSpeedEvent()
    {
        switch (m_PVPSpeed)
        {
            case PVPSpeed.Speed_X1:
                {
                    m_PVPSpeed = PVPSpeed.Speed_X2;
                    Time.timeScale = 2;
                    m_labSpeed.text = Localization.Get("btn_pvpspeed") + "\nX2";
                }
                break;
            case PVPSpeed.Speed_X2:
                {
                    m_PVPSpeed = PVPSpeed.Speed_X3;
                    Time.timeScale = 3;
                    m_labSpeed.text = Localization.Get("btn_pvpspeed") + "\nX3";
                }
                break;
            case PVPSpeed.Speed_X3:
                {
                    m_PVPSpeed = PVPSpeed.Speed_X1;
                    m_labSpeed.text = Localization.Get("btn_pvpspeed") + "\nX1";
                    Time.timeScale = 1;
                }
                break;
        }
    }

    /// <summary>
    /// Does the same as OverBattle.
    /// </summary>
    public void OnSkipEvent()
    {
        ui.StopAllCoroutines();
        isPuse = true;
        ui.StartCoroutine(PvpOverBattleEffect());
    }

    /// <summary>
    /// Decides whether the player unit in slot index counters the enemy in the same slot, and sets
    /// its marker: Cavalry beats Infantry, Infantry beats Arrow, Arrow beats Cavalry, and Plan and
    /// Schemer each beat the other. Returns true only for an advantage; a disadvantage shows the
    /// down marker, and a neutral pairing or a missing opponent hides the marker.
    /// </summary>
    public bool CheckPlayerArm(int index)
    {
        if (index < RecordPVPManager.instance.m_lstPVPEnemys.Count)
        {
            if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], true, false);
                return true;
            }

            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                // From here on the enemy holds the advantage, so the player's marker points down
                // and no bonus applies.
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, false);
                return false;
            }
            else
            {
                // Same or unrelated arm types: the marker is hidden.
                SetUpAndDown(m_lstPVPBallPlayerManager[index], false, true);
                return false;
            }
        }
        else
        {
            // isHide takes precedence over isUp in SetUpAndDown, so a unit with no opponent shows
            // no marker.
            SetUpAndDown(m_lstPVPBallPlayerManager[index], true, true);
            return false;
        }
    }

    /// <summary>
    /// Mirror of CheckPlayerArm from the enemy's side. Because Plan and Schemer each counter the
    /// other, such a pair gives both sides the 1.3 bonus.
    /// </summary>
    public bool CheckEnemyArm(int index)
    {
        if (index < RecordPVPManager.instance.m_lstPVPPlayers.Count)
        {
            if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], true, false);
                return true;
            }
            else if (RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], true, false);
                return true;
            }

            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, false);
                return false;
            }
            else if (RecordPVPManager.instance.m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && RecordPVPManager.instance.m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, false);
                return false;
            }
            else
            {
                SetUpAndDown(m_lstPVPBallEnemyManager[index], false, true);
                return false;
            }
        }
        else
        {
            SetUpAndDown(m_lstPVPBallEnemyManager[index], false, true);
            return false;
        }
    }

    /// <summary>
    /// Shows or hides a ball's SuppressObj: up uses img_levelup placed at (-75, -23), down uses
    /// img_leveldown at (75, -23), and isHide skips both.
    /// </summary>
    public void SetUpAndDown(UIItemManager itemManager, bool isUp, bool isHide)
    {
        GameObject go = (itemManager["SuppressObj"] as GameObject);
        UISprite sprite = go.GetComponent<UISprite>();
        if (isHide)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
            if (isUp)
            {
                go.transform.localPosition = new Vector3(-75, -23);
                sprite.spriteName = "img_levelup";
            }
            else
            {
                go.transform.localPosition = new Vector3(75, -23);
                sprite.spriteName = "img_leveldown";
            }
        }
    }

    /// <summary>
    /// Resets the time scale, spawns the victory or defeat panel under the UI root according to
    /// m_bIsWin, shows the points, plays the result animation, and only after it finishes wires the
    /// Close button.
    /// </summary>
    IEnumerator PvpOverBattleEffect()
    {
        Time.timeScale = 1f;
        GameObject info = null;
        if (m_bIsWin)
        {
            SoundManager.instance.PlaySound(100093);
            info = (GameObject)NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/PVP/PVP_Shengli"));
        }
        else
        {
            SoundManager.instance.PlaySound(100079);
            info = (GameObject)NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/PVP/PVP_shibai"));
        }

        UIItemManager itemManager = info.GetComponent<UIItemManager>();

        itemManager["PVPPoint"] = "+" + m_dwPvpPoint;

        Animation anim = (itemManager["PVPResultObj"] as GameObject).GetComponent<Animation>();

        anim.Play();

        yield return new WaitForSeconds(anim.clip.length);

        // Closing destroys the panel and the battle view, clears the singleton so instance builds
        // anew next time, and returns to the menu scene.
        itemManager["Close"] = new EventDelegate(delegate
        {
			Object.Destroy(info);
			Object.Destroy(m_objSelf);
            PVPSceneUIManager.m_instance = null;
            UIManager.instance.InstanceMenuScene();
        });
    }

    /// <summary>
    /// Consumes every due item and returns the type of the last one consumed: 1 attack, 2 power, 3
    /// hp, anything else none. HideItem raises itemsIndex before its first yield, so each pass
    /// tests the next threshold. Example: itemsIndex 0 and runTime 30 take items 0, 1 and 2 (30
    /// &gt; 0, 14, 28), fail at 42 for the remaining passes, and return the type of items[2].
    /// </summary>
    public PVPItemType GetPvpItemType()
    {
        byte itemIndex = 0;
        for (int i = RecordPVPManager.instance.itemsIndex; i < 7; ++i)
        {
            if (runTime > RecordPVPManager.instance.itemsIndex * 14)
            {
                itemIndex = RecordPVPManager.instance.items[RecordPVPManager.instance.itemsIndex];
                ui.StartCoroutine(HideItem(itemIndex));
                SoundManager.instance.PlaySound(100056);
            }
        }

        switch (itemIndex)
        {
            case 1:
                return PVPItemType.attack;
            case 2:
                return PVPItemType.power;
            case 3:
                return PVPItemType.hp;
            default:
                return PVPItemType.none;
        }
    }

    /// <summary>
    /// Reveals the icon of the item at itemsIndex once runTime passes itemsIndex × 14; it reads
    /// without consuming, so repeated calls show the same item until GetPvpItemType takes it.
    /// </summary>
    public void ShowItem()
    {
        byte itemIndex = 0;
        for (int i = RecordPVPManager.instance.itemsIndex; i < 7; ++i)
        {
            if (runTime > RecordPVPManager.instance.itemsIndex * 14)
            {
                itemIndex = RecordPVPManager.instance.items[RecordPVPManager.instance.itemsIndex];
            }
        }

        switch (itemIndex)
        {
            case 1:
                (itemsManager["itemAttackObj"] as GameObject).SetActive(true);
                break;
            case 2:
                (itemsManager["itemPowerObj"] as GameObject).SetActive(true);
                break;
            case 3:
                (itemsManager["itemHPObj"] as GameObject).SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Advances itemsIndex before its first yield, which GetPvpItemType relies on, then plays
    /// game_DaoJu_Chi on the item's icon and hides the icon when the clip ends.
    /// </summary>
    public IEnumerator HideItem(byte currItem)
    {
        RecordPVPManager.instance.itemsIndex++;
        GameObject obj = null;
        switch (currItem)
        {
            case 1:
                obj = (itemsManager["itemAttackObj"] as GameObject);
                break;
            case 2:
                obj = (itemsManager["itemPowerObj"] as GameObject);
                break;
            case 3:
                obj = (itemsManager["itemHPObj"] as GameObject);
                break;
        }

        Animation anim = obj.GetComponent<Animation>();
        anim.Play("game_DaoJu_Chi");
        yield return new WaitForSeconds(anim.GetClip("game_DaoJu_Chi").length);

        obj.SetActive(false);
    }

    #endregion


    #region Damage labels
    /// <summary>
    /// Reuses the first inactive crit label, or creates one and adds it to the pool, then positions
    /// and animates it.
    /// </summary>
    public void SetCritHudLabel(Transform ball, uint text)
    {
        int hudTextIndex = -1;
        for (int i = 0; i < m_lstHudtexts.Count; i++)
        {
            if (m_lstHudtexts[i].m_bCrit && !m_lstHudtexts[i].m_bActive)
            {
                hudTextIndex = i;
                break;
            }
        }

        MyHudText hud = null;
        if (hudTextIndex == -1)
        {
            hud = InitNewHudText(true);
            m_lstHudtexts.Add(hud);
        }
        else
        {
            hud = m_lstHudtexts[hudTextIndex];
            hud.m_objSelf.gameObject.SetActive(true);
        }

        SetHudLabel(ball, text, hud);
    }

    /// <summary>
    /// Same pooling for non-crit labels, plus a white, green or red tint; any other color value
    /// keeps the label's previous tint.
    /// </summary>
    public void SetNormalHudLabel(Transform ball, uint text, HudTextColor color)
    {
        int hudTextIndex = -1;
        for (int i = 0; i < m_lstHudtexts.Count; i++)
        {
            if (!m_lstHudtexts[i].m_bCrit && !m_lstHudtexts[i].m_bActive)
            {
                hudTextIndex = i;
                break;
            }
        }

        MyHudText hud = null;
        if (hudTextIndex == -1)
        {
            hud = InitNewHudText(false);
            m_lstHudtexts.Add(hud);
        }
        else
        {
            hud = m_lstHudtexts[hudTextIndex];
            hud.m_objSelf.gameObject.SetActive(true);
        }

        switch (color)
        {
            case HudTextColor.White:
                hud.m_uiLabel.color = new Color(1f, 1f, 1f);
                break;
            case HudTextColor.Green:
                hud.m_uiLabel.color = new Color(0f, 1f, 0.02f);
                break;
            case HudTextColor.Red:
                hud.m_uiLabel.color = new Color(1f, 0f, 0f);
                break;
            default:
                break;
        }

        SetHudLabel(ball, text, hud);
    }

    /// <summary>
    /// Instantiates Balls/CritDamage or Balls/NormalDamage under the damage UI parent; only crit
    /// labels get a sprite, which DemageLabelAnimate fades along with the text.
    /// </summary>
    MyHudText InitNewHudText(bool isCrit)
    {
        MyHudText hud = new MyHudText();
        hud.m_bCrit = isCrit;
        string path = "NormalDamage";
        if (isCrit)
        {
            path = "CritDamage";
        }
        GameObject critHud = NGUITools.AddChild(m_objDamageUI, Resources.Load<GameObject>(string.Format("Balls/{0}", path)));
        hud.m_objSelf = critHud.transform;
        hud.m_uiLabel = (critHud.GetComponent<UIItemManager>()["Label"] as GameObject).GetComponent<UILabel>();
        if (isCrit)
        {
            hud.m_uiSprite = (critHud.GetComponent<UIItemManager>()["Sprite"] as GameObject).GetComponent<UISprite>();
        }
        return hud;
    }

    /// <summary>
    /// Marks the label busy, stores the number, places it at the ball's world position scaled by
    /// 810 plus up to 60 units of random offset on each axis, and starts its animation.
    /// </summary>
    void SetHudLabel(Transform ball, uint text, MyHudText hud)
    {
        hud.m_bActive = true;
        hud.m_dwFinalValue = text;
        hud.m_objSelf.localPosition = (ball.position * 810) + new Vector3(0f, 0f, 0f) + new Vector3(Random.Range(-60f, 60f), Random.Range(-60f, 60f));
        ui.StartCoroutine(DemageLabelAnimate(hud));
    }

    /// <summary>
    /// Animates on a progress value tf = elapsed × 0.8 and ends once tf passes 1.1, about 1.375 s
    /// of scaled time; Lerp clamps, so each phase holds its end value after reaching 1.
    /// </summary>
    IEnumerator DemageLabelAnimate(MyHudText hud)
    {
        float startTime = Time.time;
        hud.m_uiLabel.text = hud.m_dwFinalValue.ToString();

        Vector3 startPos = hud.m_objSelf.localPosition;
        Vector3 endPos = hud.m_objSelf.localPosition + new Vector3(0f, 60f);
        Vector3 startScale = hud.m_bCrit ? new Vector3(4f, 4f, 4f) : new Vector3(2.4f, 2.4f, 2.4f);
        Vector3 endScale = new Vector3(0.7f, 0.7f, 0.7f);

        float tf = 0f;
        do
        {
            // Rise: stays put until tf 0.2, then climbs 60 units, finishing at tf 1.0 since (1.0 -
            // 0.2) × 1.25 = 1.
            float posF = tf < 0.2f ? 0f : (tf - 0.2f) * 1.25f;
            hud.m_objSelf.localPosition = Vector3.Lerp(startPos, endPos, posF);

            // Fade: fully opaque until tf 0.3, transparent at tf 0.8 since (0.8 - 0.3) × 2 = 1.
            float alphaF = tf < 0.3f ? 0f : (tf - 0.3f) * 2f;
            hud.m_uiLabel.alpha = Mathf.Lerp(1f, 0f, alphaF);
            if (hud.m_bCrit)
            {
                hud.m_uiSprite.alpha = Mathf.Lerp(1f, 0f, alphaF);
            }

            // Shrink: from 4 (crit) or 2.4 (normal) down to 0.7 over tf 0 to 0.7.
            float scaleF = tf < 0.7f ? tf * (1f / 0.7f) : 1f;
            hud.m_objSelf.localScale = Vector3.Lerp(startScale, endScale, scaleF);
            yield return new WaitForEndOfFrame();
            tf = (Time.time - startTime) * 0.8f;
        }
        while (tf <= 1.1f);
        // Clearing the flag returns the label to the pool for SetCritHudLabel or
        // SetNormalHudLabel.
        hud.m_bActive = false;
        hud.m_objSelf.gameObject.SetActive(false);
    }
    #endregion
}
