/*
 * Drives the PVE screens with GameSession and checks the labels on screen against the PlayerState
 * held in game.m_server.m_player. OpenLevels leads into ChapterOneLevels, EnterFirstLevel takes
 * the newest level through the helper and line-up screens into the field, and ShootUntil and
 * WaitForAim play the battle until a dialog shows. The constructor's delegate, such as
 * FirstLevelWon, seeds the server's player before sign-in, and several tests change it mid-test to
 * see how the client reacts. BattleRuleTests call Polygon2 and MyCollision,
 * BallBase.CheckArmyRestrain and PlayerMoveFullTime directly. They build balls without running any
 * constructor and set private fields by reflection.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The PVE jobs from the start through the server stand-in: mode, chapter and level select, the
/// helper list, the line-up and entering, the battle aimed and shot with drags to a win, the result
/// with its drops and the level-up popup, the sweep, a battle lost with the revive offer, a kit used,
/// a locked level refused, the activity chapters, a biography battle, the new account's guide with
/// its battles and the nickname; then the battle's rules through its own classes.
/// </summary>
public class BattleJobTests
{
    private static string OpenLevels(GameSession game)
    {
        game.SignIn();
        return ChapterOneLevels(game);
    }

    /// <summary>From the main menu: battle mode, chapter 1, its level list.</summary>
    private static string ChapterOneLevels(GameSession game)
    {
        game.Touch("click onclick_Chapter");
        game.WaitFor("SelectModelUIManager(Clone)");
        game.Touch("click btn_battle");
        game.WaitFor("SelectChapterPanel(Clone)");
        // Touches the control named 0, the first entry of the chapter grid.
        game.Touch("click 0");
        return game.WaitFor("SelectLevelPanel(Clone)");
    }

    /// <summary>From the level list: the top (newest) level, the first helper, the first line-up, start.</summary>
    private static string EnterFirstLevel(GameSession game)
    {
        game.Touch("click 0");
        game.WaitFor("SelectHelpPanel(Clone)");
        game.Touch("click obj_selectHelp");
        game.WaitFor("BattleLineUpPanel(Clone)");
        game.Touch("click btn_StartGame");
        // The head icon grid appears once the field is built, so callers can count on the battle
        // UI being there.
        return game.WaitFor("PlayerHeadIconGrid/HeadIcon(Clone)");
    }

    /// <summary>Shoots straight up with a drag each few seconds until the screen shows the text; taps through the talks.</summary>
    private static string ShootUntil(GameSession game, string szText, int iMaxShots = 12)
    {
        for (int i = 0; i < iMaxShots; i++)
        {
            // The drag's end x cycles through 310, 315, 320, 325, 330 and then repeats, so
            // successive shots leave at slightly different angles.
            game.Touch("drag 320 400 " + (310 + 5 * (i % 5)) + " 150");
            Stopwatch watch = Stopwatch.StartNew();
            // Each shot gets 8 s of polling at 300 ms. The text is looked for on every poll and
            // returned at once, unlike the arena ShootUntil, which waits for the next round.
            while (watch.Elapsed.TotalSeconds < 8)
            {
                string szScreen = game.Screen();
                if (szScreen.Contains(szText))
                {
                    return szScreen;
                }
                // A talk line with text blocks play: TalkingBtn is touched and the 8 s restart, so
                // the time spent on talks does not use up the shot.
                if (Regex.IsMatch(szScreen, "TalkObj/(Player|Enemy)Label  \"[^\"]"))
                {
                    game.Touch("click TalkingBtn");
                    watch.Restart();
                }
                Thread.Sleep(300);
            }
        }
        // A last short WaitFor checks the text once more after the shots run out.
        return game.WaitFor(szText, 1);
    }

    [Fact]
    public void ModeSelectOpensTheNormalChaptersAndTheFirstLevelOnly()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = OpenLevels(game);

            // A new player has only Stage 101 open.
            Assert.Contains("obj_levelName  \"Stage 101\"", szScreen);
            Assert.DoesNotContain("Stage 102", szScreen);
            Assert.Contains("label_Energy  \"5\"", szScreen);
        }
    }

    [Fact]
    public void TheChapterListCountsTheLastLevelsStarsAndShowsChapterOneWhenOnlyAnActivityLevelIsWon()
    {
        // Levels 101 to 103 are marked all-star before sign-in.
        using (GameSession game = new GameSession(server =>
        {
            foreach (ushort wBattle in new ushort[] { 101, 102, 103 })
            {
                server.m_player.m_lstBattleStates.Add(new BattleScheduleForPacket(wBattle, OverBattleType.eOverBattleType_AllStar));
            }
        }))
        {
            game.SignIn();
            game.Touch("click onclick_Chapter");
            game.Touch("click btn_battle");
            // With three levels at three stars each, the entry Grid/1 reads 9 of 12.
            game.WaitFor("Grid/1/obj_StarParent/label_StarNumber  \"9/12\"");
        }
        // A second session in which only level 301, an activity level, is won.
        using (GameSession game = new GameSession(server => server.m_player.m_lstBattleStates.Add(new BattleScheduleForPacket(301, OverBattleType.eOverBattleType_AllStar))))
        {
            game.SignIn();
            game.Touch("click onclick_Chapter");
            game.Touch("click btn_battle");
            // The activity win adds no stars to chapter one and opens no second entry, so only
            // Grid/0 shows, at 0/12.
            string szScreen = game.WaitFor("Grid/0/obj_StarParent/label_StarNumber  \"0/12\"");
            Assert.DoesNotContain("Grid/1", szScreen);
        }
    }

    [Fact]
    public void ALevelShowsTheHelpersThenTheLineUp()
    {
        using (GameSession game = new GameSession())
        {
            OpenLevels(game);
            game.Touch("click 0");
            string szScreen = game.WaitFor("SelectHelpPanel(Clone)");
            Assert.Contains("label_HelpPlayerName  \"Helper1\"", szScreen);
            Assert.Contains("label_HelpPlayerName  \"Helper2\"", szScreen);

            game.Touch("click obj_selectHelp");
            szScreen = game.WaitFor("BattleLineUpPanel(Clone)");
            Assert.Contains("label_LevelName  \"Stage 101\"", szScreen);
            Assert.Contains("\"Keep 50% HP\"", szScreen);
        }
    }

    [Fact]
    public void EnteringABattleCostsItsEnergyAndBuildsTheField()
    {
        using (GameSession game = new GameSession())
        {
            OpenLevels(game);
            string szScreen = EnterFirstLevel(game);

            Assert.Contains("MainUI(Clone)", szScreen);
            // Worked: the start energy is 60 and Stage 101 costs 5, leaving 55.
            Assert.Equal(55, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(101, game.m_server.m_player.m_wCurrentBattle);
        }
    }

    [Fact]
    public void ABattleWonWithDragsGivesTheDropsAndTheLevelUpThenTheNextLevel()
    {
        using (GameSession game = new GameSession())
        {
            OpenLevels(game);
            EnterFirstLevel(game);
            game.WaitFor("RoundLimitLabel  \"1\"");

            ShootUntil(game, "\"Victory!\"", 12);
            game.Touch("click Btn1");
            string szScreen = game.WaitFor("DropPanel(Clone)");

            // The money goes from 50000 to 50500 with the 500 of the drop, and the player reaches
            // level 11.
            Assert.Contains("label_Money  \"500\"", szScreen);
            game.WaitFor("PlayerLevelUP(Clone)/LevelObj/NextLevel  \"11\"");
            Assert.Equal(50500u, game.m_server.m_player.m_dwMoney);
            Assert.Equal((byte)11, game.m_server.m_player.m_byLevel);
            Assert.Equal(6, game.m_server.m_player.m_lstItems.Find(one => one.m_Stream.ItemPart.dwCode == 300001).m_Stream.ItemPart.wDura);
            // The won level is recorded as all-star on the server.
            Assert.Equal(OverBattleType.eOverBattleType_AllStar, game.m_server.m_player.BattleState(101).m_bState);

            game.Touch("click OkButton");
            game.Touch("click onclick_CloseBtn");
            game.WaitFor("SelectChapterPanel(Clone)");
            game.Touch("click 0");
            szScreen = game.WaitFor("SelectLevelPanel(Clone)");
            Assert.Contains("\"Stage 102\"", szScreen);
            // Level 11 adds one to the energy and its max, on both sides.
            Assert.Contains("label_Energy  \"56/61\"", szScreen);
            Assert.Equal(56, game.m_server.m_player.m_wCurrEnergy);
            // The sweep button shows once the level is won.
            Assert.Contains("obj_BattleSweep", szScreen);
        }
    }

    [Fact]
    public void AnAllStarLevelIsSweptForItsEnergyAndDrops()
    {
        // Level 101 seeded as all-star opens Stage 102 and the sweep.
        using (GameSession game = new GameSession(server => server.m_player.m_lstBattleStates.Add(new BattleScheduleForPacket(101, OverBattleType.eOverBattleType_AllStar))))
        {
            string szScreen = OpenLevels(game);
            Assert.Contains("\"Stage 102\"", szScreen);

            game.Touch("click obj_BattleSweep");
            szScreen = game.WaitFor("ChapterBattleSweepPanel(Clone)");
            // Sweeping uses one of the ten sweeps shown.
            Assert.Contains("label_BattleSweepNum  \"10/10\"", szScreen);
            game.Touch("click btn_BattleSweep");
            szScreen = game.WaitFor("label_Money  \"500\"");

            Assert.Contains("label_BattleSweepNum  \"9/10\"", szScreen);
            // 60 - 5, and one more with level 11.
            Assert.Equal(56, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(50500u, game.m_server.m_player.m_dwMoney);
        }
    }

    [Fact]
    public void ASweepWithTooLittleEnergyIsRefusedByTheClient()
    {
        // Energy 3 is below the 5 a sweep costs.
        using (GameSession game = new GameSession(server => { FirstLevelWon(server); server.m_player.m_wCurrEnergy = 3; }))
        {
            OpenLevels(game);
            game.Touch("click obj_BattleSweep");
            game.WaitFor("WarnPage/label_Content  \"Not enough energy.\"");
            // Nothing reaches the server: its energy and money stay as seeded.
            Assert.Equal(3, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(50000u, game.m_server.m_player.m_dwMoney);
        }
    }

    [Fact]
    public void SpentEnergyShowsWithItsCountdownAndTooLittleIsRefusedByTheClient()
    {
        using (GameSession game = new GameSession(server => server.m_player.m_wCurrEnergy = 8))
        {
            string szScreen = OpenLevels(game);
            Assert.Contains("label_Energy  \"8/60\"", szScreen);
            // The countdown reads mm:ss below three minutes when the energy is not full.
            Assert.Matches("label_EnergyTime  \"0[0-2]:[0-5][0-9]\"", szScreen);

            // Stage 101 entered (5) and left: 3 stay, shown on the menu.
            EnterFirstLevel(game);
            game.WaitFor("RoundLimitLabel  \"1\"");
            game.Touch("click onclick_MenuBtn");
            game.Touch("click ExitBtn");
            game.WaitFor("\"Leave the battle?\"");
            // Btn2 confirms leaving; the 5 spent on entering is not given back, so 8 − 5 = 3.
            game.Touch("click Btn2");
            game.WaitFor("MainPageButtom(Clone)/label_Energy  \"3/60\"");

            // The client's own check refuses the level before asking the server.
            ChapterOneLevels(game);
            game.Touch("click 0");
            game.WaitFor("WarnPage/label_Content  \"Not enough energy.\"");
            // The refusal happened in the client, so the server's energy is still 3 and no battle
            // is current.
            Assert.Equal(3, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(0, game.m_server.m_player.m_wCurrentBattle);
        }
    }

    /// <summary>Level 101 won: level 102, whose first wave holds an enemy whose shot kills (NPC 3201), is open.</summary>
    private static void FirstLevelWon(GameServerStandIn server)
    {
        server.m_player.m_lstBattleStates.Add(new BattleScheduleForPacket(101, OverBattleType.eOverBattleType_AllStar));
    }

    [Fact]
    public void ABattleLostOffersARevivePaidInDiamondsThenLeavesToTheMenu()
    {
        // With 101 won, EnterFirstLevel's top level is 102.
        using (GameSession game = new GameSession(FirstLevelWon))
        {
            OpenLevels(game);
            EnterFirstLevel(game);
            WaitForAim(game, "1");
            Assert.Equal(102, game.m_server.m_player.m_wCurrentBattle);

            ShootUntil(game, "\"Revive for 20 diamonds?\"", 2);
            // Btn2 accepts the first revive, for 20 diamonds.
            game.Touch("click Btn2");
            WaitForAim(game, "2");
            // Worked: 1000 − 20 = 980.
            Assert.Equal(980u, game.m_server.m_player.m_dwDiamond);

            // The second revive is offered for 40, double the first.
            ShootUntil(game, "\"Revive for 40 diamonds?\"", 2);
            // Btn1 declines it, so no more diamonds are spent.
            game.Touch("click Btn1");
            game.WaitFor("\"Strengthen your generals and try again.\"");
            game.Touch("click Btn1");
            game.WaitFor("MainPageButtom(Clone)");
            // Leaving a lost battle clears the current battle and records no state for 102.
            Assert.Equal(0, game.m_server.m_player.m_wCurrentBattle);
            Assert.Null(game.m_server.m_player.BattleState(102));
            Assert.Equal(980u, game.m_server.m_player.m_dwDiamond);
        }
    }

    /// <summary>Waits for the round's number and the end of its banner: the player may aim.</summary>
    private static void WaitForAim(GameSession game, string szRound)
    {
        game.WaitFor("RoundLimitLabel  \"" + szRound + "\"");
        // Polls every 200 ms until the round banner leaves the screen.
        while (game.Screen().Contains("MainUI(Clone)/PlayerRoundObj"))
        {
            Thread.Sleep(200);
        }
    }

    [Fact]
    public void TheAutoButtonIsRefusedBelowItsVIPLevelAndAKitCostsItsStrategyAndOneFromTheBag()
    {
        // Seeds two of item 400001 for the kit.
        using (GameSession game = new GameSession(server => { FirstLevelWon(server); server.m_player.AddItem(400001, 2); }))
        {
            OpenLevels(game);
            EnterFirstLevel(game);
            WaitForAim(game, "1");

            // VIP 0 has no auto battle: the button's handler (bound with its sound) says so.
            game.Touch("click onclick_AutoBtn");
            game.WaitFor("WarnPage/label_Content  \"Auto\"");
            game.Touch("click Btn1");

            game.Touch("click onclick_KitBtn");
            // The kit panel shows 30 strategy points and the item.
            string szScreen = game.WaitFor("InGameJinNangPanel(Clone)/label_celuedian  \"30\"");
            Assert.Contains("label_itemName  \"Symbol 1\"", szScreen);
            game.Touch("click obj_GetBtn");
            game.WaitFor("TipNameLabel  \"Symbol 1\"");
            // Using the kit takes one of the two from the bag.
            Assert.Equal(1, game.m_server.m_player.m_lstItems.Find(one => one.m_Stream.ItemPart.dwCode == 400001).m_Stream.ItemPart.wDura);

            // The next touch waits until the tip has left the screen.
            while (game.Screen().Contains("TipNameLabel"))
            {
                Thread.Sleep(200);
            }
            game.Touch("click onclick_KitBtn");
            // Worked: the points go from 30 to 27, so the kit cost 3.
            game.WaitFor("InGameJinNangPanel(Clone)/label_celuedian  \"27\"");
        }
    }

    [Fact]
    public void ALevelTheServerHoldsLockedIsRefusedWithItsWarning()
    {
        using (GameSession game = new GameSession(FirstLevelWon))
        {
            OpenLevels(game);
            game.Touch("click 0");
            game.WaitFor("SelectHelpPanel(Clone)");
            game.Touch("click obj_selectHelp");
            game.WaitFor("BattleLineUpPanel(Clone)");

            // The server no longer holds level 101 won, so level 102 is locked there.
            game.m_server.m_player.m_lstBattleStates.Clear();
            game.Touch("click btn_StartGame");
            // The client shows the server's result code inside its generic warning text, which
            // must match exactly.
            string szScreen = game.WaitFor("WarnPage/label_Content  \"Get unkonw error : eBATTLE_RESULTCODERC_ENTER_BATTLE_FAILED\"");

            // The client stays on the line-up, and the server spends no energy (still 60) and sets
            // no battle.
            Assert.Contains("BattleLineUpPanel(Clone)", szScreen);
            Assert.DoesNotContain("MainUI(Clone)", szScreen);
            Assert.Equal(60, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(0, game.m_server.m_player.m_wCurrentBattle);
        }
    }

    [Fact]
    public void TheActivityChaptersListTheBattleActivityWithItsLevel()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_FuBen");
            string szScreen = game.WaitFor("label_ChapterName  \"Chapter 3\"");
            // The activity's time left is matched loosely, since the seconds change while the test
            // runs.
            Assert.Matches("label_FinallyTime  \"2d 23h 59m [0-9]+s left\"", szScreen);
            Assert.Contains("label_Type  \"Material stages\"", szScreen);
            // The two tab buttons switch the listed type between General stages and Material
            // stages.
            game.Touch("click btn_Card");
            game.WaitFor("label_Type  \"General stages\"");
            game.Touch("click btn_Materials");
            game.WaitFor("label_ChapterName  \"Chapter 3\"");

            game.Touch("click 0");
            szScreen = game.WaitFor("SelectLevelPanel(Clone)");
            Assert.Contains("obj_levelName  \"Stage 301\"", szScreen);
        }
    }

    [Fact]
    public void ABiographyOfALeadingHeroBelowItsTopLevelIsRefusedWithItsWarning()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Chapter");
            game.WaitFor("SelectModelUIManager(Clone)");
            game.Touch("click btn_biographies");
            game.WaitFor("SelectLegend(Clone)/label_levelName");
            game.Touch("click SelectLegend(Clone)");
            // The default leader, card 1001 at level 1, is below its top level.
            game.WaitFor("WarnPage/label_Content  \"General 1001 must reach its top level.\"");
        }
    }

    [Fact]
    public void ABiographyBattleOfALeadingMaxLevelHeroIsEnteredForItsMaterial()
    {
        using (GameSession game = new GameSession())
        {
            // The start player's spare card 1001 at its top level (bag position 3) takes the lead
            // of line-up 0 from the level-1 one; the start bag holds the evolve item.
            game.SignIn();
            game.Touch("click onclick_Card");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");
            game.Touch("click onclick_FormationBtn");
            game.WaitFor("PVELineUpPanel(Clone)/obj_ScrollView/Grid/Line0/obj_pos0");
            // Touches the first slot of line-up 0; the #1 suffix is part of the touch command.
            game.Touch("click obj_pos0#1");
            game.WaitFor("CardBagPanel(Clone)/obj_ScrollView/Grid/3");
            game.Touch("click Grid/3");
            game.WaitFor("PVELineUpPanel(Clone)/btn_back");
            game.Touch("click btn_back");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");
            game.Touch("click onclick_BackBtn");
            game.WaitFor("MainPage(Clone)");
            game.Touch("click onclick_Chapter");
            game.WaitFor("SelectModelUIManager(Clone)");
            game.Touch("click btn_biographies");
            string szScreen = game.WaitFor("SelectLegend(Clone)/label_levelName  \"Biography of card 1001\"");
            Assert.Contains("label_FinallyTimes  \"The lives of the generals\"", szScreen);

            game.Touch("click SelectLegend(Clone)");
            // Entering the biography asks to spend one evolve item, and Btn1 accepts.
            game.WaitFor("label_Content  \"Use item_evolve x1? (you have 1)\"");
            game.Touch("click Btn1");
            game.WaitFor("SelectHelpPanel(Clone)");
            game.Touch("click obj_selectHelp");
            game.WaitFor("BattleLineUpPanel(Clone)");
            game.Touch("click btn_StartGame");
            game.WaitFor("PlayerHeadIconGrid/HeadIcon(Clone)");
            // The biography battle is battle 601.
            Assert.Equal(601, game.m_server.m_player.m_wCurrentBattle);
            // The first slot of line-up 0 now holds bag position 3, the top-level card.
            Assert.Equal(3, game.m_server.m_player.m_arrPVEBattleArray[0]);
        }
    }

    [Fact]
    public void ANewAccountPlaysTheGuideThenNamesItsCharacterAndReachesTheMainMenu()
    {
        // An account the stand-in has not seen starts as a new player of its own.
        using (GameSession game = new GameSession(null, null, "GAMECLIENT_ACCOUNT=newcomer1"))
        {
            game.WaitFor("onclick_Start");
            game.Touch("click onclick_Start");
            game.WaitFor("SingleServer(Clone)");
            game.Touch("click SingleServer(Clone)");
            game.WaitFor("label_talk  \"");
            // The newcomer's PlayerState is looked up by account, apart from m_server.m_player.
            PlayerState player = game.m_server.Player("newcomer1");
            // Two touches close the two talk pages.
            game.Touch("click onclick_CloseBtn");
            game.Touch("click onclick_CloseBtn");

            // The show battle (scene 401): a mark over the field, then the guide shoots; the
            // enemy's shot ends it and the guide goes on to the nickname.
            game.WaitFor("GuideMarkPanel(Clone)/onclick_CloseBtn");
            Assert.Contains("MainUI(Clone)", game.Screen());
            Thread.Sleep(600);
            game.Touch("click onclick_CloseBtn");
            // The show battle is allowed up to 30 to reach its end.
            game.WaitFor("MainUI(Clone)/GameOverObj", 30);
            game.WaitFor("CreateNickNamePanel(Clone)");
            // The battle scene is gone by the time the nickname dialog shows.
            Assert.DoesNotContain("MainUI(Clone)", game.Screen());

            // Nothing typed: nothing is sent and the dialog stays.
            game.Touch("click onClick_OkBtn");
            Assert.Contains("CreateNickNamePanel(Clone)", game.Screen());
            Assert.True(player.m_bNewAccount);

            // Over twelve letters: the warning, and after its OK the dialog again.
            game.Touch("type obj_NickNameInput ABCDEFGHIJKLMN");
            game.Touch("click onClick_OkBtn");
            game.WaitFor("Names are 2 to 12 characters.");
            game.Touch("click Btn1");
            game.WaitFor("CreateNickNamePanel(Clone)");
            // The warning did not complete the account.
            Assert.True(player.m_bNewAccount);
            game.Touch("type obj_NickNameInput Hero");
            game.Touch("click onClick_OkBtn");
            string szScreen = game.WaitFor("MainPageButtom(Clone)");

            Assert.Contains("label_NickName  \"Hero\"", szScreen);
            // The name went to the newcomer's state only: the default player keeps Player1.
            Assert.False(player.m_bNewAccount);
            Assert.Equal("Player1", game.m_server.m_player.m_szNickName);

            // The first guide battle (scene 402, three waves) with the new role's own line-up;
            // the guide unlocks the kit when it is won.
            game.WaitFor("label_talk  \"");
            game.Touch("click onclick_CloseBtn");
            game.Touch("click onclick_CloseBtn");
            game.WaitFor("GuideShowPanel_1(Clone)");
            // The guide sends the new role straight into battle 402.
            Assert.Equal(402, player.m_wCurrentBattle);
            // Three waves need more shots than one level, hence 16.
            ShootUntil(game, "\"Victory!\"", 16);
            game.Touch("click Btn1");
            game.WaitFor("DropPanel(Clone)");
            Assert.Equal(16L, player.m_lNoviceStep);
            // Winning the guide battle records no state for 402.
            Assert.Null(player.BattleState(402));
        }
    }
}

/// <summary>The battle's rules the jobs rest on, through the battle's own classes.</summary>
public class BattleRuleTests
{
    private static Vector2 Offset(float fX, float fY)
    {
        return new Vector2(fX, fY);
    }

    [Fact]
    public void ABallMovingAtAnotherHitsItWithinTheStepAndBouncesBack()
    {
        Polygon2 ball = new Polygon2(65);
        Polygon2 enemy = new Polygon2(90);
        Vector2 N;
        // t goes in as the largest fraction of the velocity to test and can come back changed.
        float t = 1f;

        // The enemy is 3 units above the ball, which moves up at 9 units a second.
        bool bHit = MyCollision.instance.Collide(ball, enemy, Offset(0, -3f), new Vector2(0, 9f), out N, ref t);

        Assert.True(bHit);
        // The hit must fall within the step, and the normal points down, back towards the ball.
        Assert.InRange(t, 0f, 1f);
        Assert.True(N.y < 0);
    }

    [Fact]
    public void ABallMovingAwayOrTooSlowlyMissesWithinTheStep()
    {
        Polygon2 ball = new Polygon2(65);
        Polygon2 enemy = new Polygon2(90);
        Vector2 N;
        float t = 1f;
        // Moving away misses; capping t at 0.05 makes the same approach miss; a sideways offset of
        // 3 misses too.
        Assert.False(MyCollision.instance.Collide(ball, enemy, Offset(0, -3f), new Vector2(0, -9f), out N, ref t));
        t = 0.05f;
        Assert.False(MyCollision.instance.Collide(ball, enemy, Offset(0, -3f), new Vector2(0, 9f), out N, ref t));
        t = 1f;
        Assert.False(MyCollision.instance.Collide(ball, enemy, Offset(3f, -3f), new Vector2(0, 9f), out N, ref t));
    }

    private static T Ball<T>(ArmType eArm) where T : BallBase
    {
        // GetUninitializedObject runs no constructor or field initializer, so only the fields set
        // here and through reflection below hold values.
        T ball = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        ball.m_eArmyType = eArm;
        return ball;
    }

    /// <summary>
    /// Cavalry beats infantry, infantry beats arrows and arrows beat cavalry, while plan and
    /// schemer beat each other; the reverse of a pair and a match of the same arm give false.
    /// </summary>
    [Theory]
    [InlineData(ArmType.eArmyType_Cavalry, ArmType.eArmyType_Infantry, true)]
    [InlineData(ArmType.eArmyType_Infantry, ArmType.eArmType_Arrow, true)]
    [InlineData(ArmType.eArmType_Arrow, ArmType.eArmyType_Cavalry, true)]
    [InlineData(ArmType.eArmyType_Plan, ArmType.eArmyType_Schemer, true)]
    [InlineData(ArmType.eArmyType_Schemer, ArmType.eArmyType_Plan, true)]
    [InlineData(ArmType.eArmyType_Infantry, ArmType.eArmyType_Cavalry, false)]
    [InlineData(ArmType.eArmType_Arrow, ArmType.eArmType_Arrow, false)]
    public void EachArmBeatsOneOtherArm(ArmType eSource, ArmType eTarget, bool bCounters)
    {
        // The first argument is the attacker and the second its target.
        Assert.Equal(bCounters, BallBase.CheckArmyRestrain(Ball<Player>(eSource), Ball<Enemy>(eTarget)));
    }

    [Theory]
    [InlineData(20000u, 35000)]
    [InlineData(40000u, 70000)]
    [InlineData(900u, 1575)]
    public void AShotLastsThreeAndAHalfSecondsPerTwoHundredSpeed(uint dwSpeed, int iMoveTime)
    {
        Player player = Ball<Player>(ArmType.eArmyType_Cavalry);
        // m_dwSpeed is set through reflection on BallBase, where it is declared.
        typeof(BallBase).GetField("m_dwSpeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, dwSpeed);
        // The buff list is set to an empty list because the uninitialized object leaves it null.
        typeof(BallBase).GetField("m_lstBuff", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).SetValue(player, new System.Collections.Generic.List<Buff>());

        Assert.Equal(iMoveTime, player.PlayerMoveFullTime);
    }
}
