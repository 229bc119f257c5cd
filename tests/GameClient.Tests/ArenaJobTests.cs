using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using GameServer;
using Xunit;

/// <summary>
/// The arena jobs from the start through the server stand-in: PVP (enemy list, ranking, buying
/// attempts, versus screen, playback, result) and GuoGuanZhanJiang (hub, helpers, line-up,
/// ranking, refused entry).
/// </summary>
public class ArenaJobTests
{
    /// <summary>
    /// Signs in, opens the arena from the main page and returns the enemy list's screen text, which
    /// callers search for labels.
    /// </summary>
    private static string OpenPVP(GameSession game)
    {
        game.SignIn();
        game.Touch("click onclick_PVP");
        return game.WaitFor("SelectPVPEnemyPanel(Clone)");
    }

    /// <summary>
    /// Chooses the enemy of the list's row and fights it at double speed, then skips the playback,
    /// or watches it at double speed until an item shows, then at triple speed to its end; returns
    /// the result screen.
    /// </summary>
    private static string Fight(GameSession game, int iRow, string szEnemy, bool bSkip, string szResult)
    {
        OpenPVP(game);
        game.Touch("click PVPPlayer(Clone)#" + iRow);
        // The versus screen must show the player's rank bracket and, under EnemyParent, the chosen
        // enemy's name before the fight starts.
        string szScreen = game.WaitFor("PVPBattleVSPanel(Clone)");
        Assert.Contains("label_Sort  \"2000+\"", szScreen);
        Assert.Contains("EnemyParent/PVPPlayerInfo(Clone)/label_Name  \"" + szEnemy + "\"", szScreen);
        game.Touch("click btn_PVPBattle");
        // Right after the battle screen opens no item icon may show yet; the later item check
        // depends on this baseline.
        Assert.DoesNotContain("ItemsManager/item", game.WaitFor("PVPUIManager(Clone)"));
        // Each wait on the speed label makes sure the click lands on a shown control and that one
        // click on SpeedObj moved X1 to X2.
        game.WaitFor("X1\"");
        game.Touch("click SpeedObj");
        game.WaitFor("X2\"");
        if (bSkip)
        {
            game.Touch("click SkipObj");
            return game.WaitFor(szResult);
        }
        // An item falls due every 14 s of the clock; its icon shows until the next turn uses it, a
        // few frames, so the screen is looked at again at once (the session's touch pause is short).
        szScreen = game.LookUntil(szLook => szLook.Contains("ItemsManager/item"), 30);
        Assert.Contains("ItemsManager/item", szScreen);
        // The pattern rejects a clock of 85 to 99, so the first item must not show while the clock
        // has run 14 s or less from 99.
        Assert.DoesNotMatch("GameTime  \"(9.|8[5-9])\"", szScreen);
        game.Touch("click SpeedObj");
        // The remaining playback at triple speed needs a longer wait than the other waits here.
        return game.WaitFor(szResult, 150);
    }

    [Fact]
    public void PVPEnemyListIsTheLowestRobotsForAnUnrankedPlayer()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = OpenPVP(game);

            // An unranked player's list starts at the robot ranked 1980; with all 5 challenges
            // left, buying more is refused with a message.
            Assert.Contains("\"Ranking:1980\"", szScreen);
            Assert.Contains("\"Name: Robot 1980\"", szScreen);
            Assert.Contains("label_BuyPVPNum  \"Challenges left: 5\"", szScreen);
            game.Touch("click btn_BuyPVP");
            game.WaitFor("label_Content  \"You still have challenges left today: use them before buying more.\"");
        }
    }

    [Fact]
    public void PVPRankingShowsTheTopFifty()
    {
        using (GameSession game = new GameSession())
        {
            OpenPVP(game);
            game.Touch("click btn_Sort");
            string szScreen = game.WaitFor("PVPRankingPanel(Clone)");

            Assert.Contains("label_Ranking  \"1\"", szScreen);
            Assert.Contains("label_Name  \"Robot 1\"", szScreen);
            // The attack shown is the entry's fighting power, all three robot cards together.
            Assert.Matches("\"Robot 1\"\n[^\n]*label_Attack  \"6553\"", szScreen);
        }
    }

    [Fact]
    public void PVPWithNoAttemptsLeftIsRefusedAndAnAttemptIsBought()
    {
        // The setup lambda empties today's challenges on the server before the client signs in, so
        // choosing an enemy is refused.
        using (GameSession game = new GameSession(server => server.m_player.m_byPVPTodayLeftCount = 0))
        {
            OpenPVP(game);
            game.Touch("click PVPPlayer(Clone)");
            game.WaitFor("No challenges left.");
            game.Touch("click Btn1");
            game.Touch("click btn_BuyPVP");
            game.WaitFor("Spend 10 diamonds for a challenge? (1 left today)");
            game.Touch("click Btn2");
            string szScreen = game.WaitFor("label_BuyPVPNum  \"Left: 1\"");

            // A balance of 990 after the 10-diamond purchase, one buy counted and one challenge
            // left show that the server, not only the label, recorded the purchase.
            Assert.Equal(990u, game.m_server.m_player.m_dwDiamond);
            Assert.Equal(1, game.m_server.m_player.m_byPVPTodayBuyCount);
            Assert.Equal(1, game.m_server.m_player.m_byPVPTodayLeftCount);
        }
    }

    [Fact]
    public void PVPWithAnEmptyLineUpChosenWarnsAndStartsNoFight()
    {
        using (GameSession game = new GameSession())
        {
            OpenPVP(game);
            game.Touch("click PVPPlayer(Clone)");
            game.WaitFor("PVPBattleVSPanel(Clone)");
            // The leftward drag on the versus screen is how this test chooses an empty line-up
            // before pressing battle.
            game.Touch("drag 540 960 340 960");
            game.Touch("click btn_PVPBattle");
            game.WaitFor("Choose a leader first.");

            // No exception in the output, no battle screen and still 5 challenges show that the
            // refusal happens before any fight or server charge.
            Assert.DoesNotContain("Exception", game.Output);
            Assert.DoesNotContain("PVPUIManager(Clone)", game.Screen());
            Assert.Equal(5, game.m_server.m_player.m_byPVPTodayLeftCount);
        }
    }

    [Fact]
    public void PVPFightWonTakesTheEnemysRankAndPoints()
    {
        using (GameSession game = new GameSession())
        {
            // Row 1 is Robot 1980, fought and skipped to the win screen.
            string szScreen = Fight(game, 1, "Robot 1980", true, "PVP_Shengli(Clone)");
            Assert.Contains("PVPPoint  \"+20\"", szScreen);
            game.Touch("click Close");
            game.WaitFor("MainPage(Clone)");

            PlayerState player = game.m_server.m_player;
            // The player takes the beaten robot's rank of 1980; points 40 are the +20 shown on top
            // of 20 before, and one challenge is spent.
            Assert.Equal(1980, player.m_wPVPRanking);
            Assert.Equal(40u, player.m_dwPVPPoint);
            Assert.Equal(4, player.m_byPVPTodayLeftCount);
        }
    }

    [Fact]
    public void PVPFightWatchedToTheClocksEndIsLostKeepsTheRankAndGivesFewerPoints()
    {
        // The third argument sets the pause after each touch to 0.02 s, so the short-lived item
        // icon is still on screen when the screen is looked at again.
        using (GameSession game = new GameSession(null, null, "GAMECLIENT_TOUCH_PAUSE=0.02"))
        {
            // Robot 1983's third general outlasts the clock, so the fight runs the 99 s: one
            // result, which closes.
            string szScreen = Fight(game, 4, "Robot 1983", false, "PVP_shibai(Clone)/PVPResultObj/PVPPoint  \"+5\"");
            Assert.Contains("GameTime  \"0\"", szScreen);
            // Exactly one result object and no eff_PVP_058 effect must be on screen when the clock
            // reaches 0.
            Assert.Single(Regex.Matches(szScreen, "PVP_shibai\\(Clone\\)/PVPResultObj/PVPPoint"));
            Assert.DoesNotContain("eff_PVP_058", szScreen);
            game.Touch("click Close");
            game.WaitFor("MainPage(Clone)");

            PlayerState player = game.m_server.m_player;
            // A loss keeps the unranked rank 0; 25 points are the 20 held before plus 5, and one
            // challenge is spent.
            Assert.Equal(0, player.m_wPVPRanking);
            Assert.Equal(25u, player.m_dwPVPPoint);
            Assert.Equal(4, player.m_byPVPTodayLeftCount);
        }
    }

    private static string OpenGuoGuanZhanJiang(GameSession game)
    {
        game.SignIn();
        game.Touch("click onclick_ZhanJiang");
        return game.WaitFor("GuoGuanZhanJiangPanel(Clone)");
    }

    [Fact]
    public void GuoGuanZhanJiangHubShowsTheDaysAttempts()
    {
        // One attempt is marked used before sign-in, so the hub must show two left.
        using (GameSession game = new GameSession(server => server.m_player.m_byGuoGuanZhanJiangCount = 1))
        {
            string szScreen = OpenGuoGuanZhanJiang(game);

            Assert.Contains("label_BattleNum  \"Challenges left: 2\"", szScreen);
            Assert.Contains("label_KillNum  \"Best layer: 0\"", szScreen);
        }
    }

    [Fact]
    public void GuoGuanZhanJiangRankingListsTheBestLayers()
    {
        using (GameSession game = new GameSession())
        {
            OpenGuoGuanZhanJiang(game);
            game.Touch("click btn_Sort");
            string szScreen = game.WaitFor("GuoGuanZhanJiangRankingPanel(Clone)");

            Assert.Contains("label_Name  \"Robot 1\"", szScreen);
            Assert.Contains("label_Layer  \"10\"", szScreen);
        }
    }

    [Fact]
    public void GuoGuanZhanJiangThreeHelpersMakeTheLineUp()
    {
        using (GameSession game = new GameSession())
        {
            OpenGuoGuanZhanJiang(game);
            game.Touch("click btn_Raise");
            string szScreen = game.WaitFor("GuoGuanZhanJiangRaisePanel(Clone)");
            // Robot 1999 heads the helper list; after the three helper rows are clicked, Robot
            // 1997 shows as the third helper in the line-up.
            Assert.Contains("label_HelpPlayerName  \"Robot 1999\"", szScreen);
            game.Touch("click HelpUIManager(Clone)#1");
            game.Touch("click HelpUIManager(Clone)#2");
            game.Touch("click HelpUIManager(Clone)#3");
            szScreen = game.WaitFor("GuoGuanZhanJiangLineUpPanel(Clone)");
            Assert.Contains("label_HelpName3  \"Robot 1997\"", szScreen);
        }
    }

    /// <summary>Opens the hub, picks the first three helpers and starts with line-up 0.</summary>
    private static void StartGuoGuanZhanJiang(GameSession game)
    {
        OpenGuoGuanZhanJiang(game);
        game.Touch("click btn_Raise");
        game.WaitFor("GuoGuanZhanJiangRaisePanel(Clone)");
        game.Touch("click HelpUIManager(Clone)#1");
        game.Touch("click HelpUIManager(Clone)#2");
        game.Touch("click HelpUIManager(Clone)#3");
        game.WaitFor("GuoGuanZhanJiangLineUpPanel(Clone)");
        // Callers wait on the next screen themselves: either the first round label or the refusal
        // text.
        game.Touch("click btn_StartGame");
    }

    /// <summary>
    /// Shoots a drag each turn until the screen shows the text. Turns go round the four balls, the
    /// player's card first (turns 1, 5, 9, ...): it shoots diagonally, to the right and the left by
    /// turns, so its bounces reach the enemies at the sides; the three helpers shoot straight up.
    /// </summary>
    private static string ShootUntil(GameSession game, string szText, int iMaxShots = 12)
    {
        string szScreen = game.Screen();
        for (int i = 0; i < iMaxShots && !szScreen.Contains(szText); i++)
        {
            // The "0" prefix turns a missing or empty round label into 0 instead of a parse
            // failure.
            int iRound = int.Parse("0" + Regex.Match(szScreen, "RoundLimitLabel  \"(\\d*)\"").Groups[1].Value);
            // Round 1 gives (0 % 4 == 0, 1 / 4 = 0 even) x = 120; round 5 gives 520; rounds 2 to 4
            // give 320, a straight shot up; round 0 gives -1 % 4 = -1, so 320 too.
            int iX = (iRound - 1) % 4 != 0 ? 320 : (iRound / 4 % 2 == 0 ? 120 : 520);
            // Every shot starts at (320, 400) and ends at height 150, so only x decides the
            // direction.
            game.Touch("drag 320 400 " + iX + " 150");
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 300 ms for up to 10 s until the text shows or the round label moves on,
            // so the next drag is aimed for the new round.
            do
            {
                Thread.Sleep(300);
                szScreen = game.Screen();
            }
            while (watch.Elapsed.TotalSeconds < 10 && !szScreen.Contains(szText) && !szScreen.Contains("RoundLimitLabel  \"" + (iRound + 1) + "\""));
            // The extra second lets the new turn settle before the next drag is sent.
            Thread.Sleep(1000);
        }
        // A final short wait returns the screen through WaitFor, which reports the failure if the
        // text never showed within the shot limit.
        return game.WaitFor(szText, 1);
    }

    [Fact]
    public void GuoGuanZhanJiangStagesAreReportedThenTheEndGivesTheDrop()
    {
        ConcurrentQueue<string> lstLog = new ConcurrentQueue<string>();
        // Server log lines go into a concurrent queue so the stage-cleared line can be checked
        // once the dialog shows.
        using (GameSession game = new GameSession(server => server.m_onLog = lstLog.Enqueue))
        {
            StartGuoGuanZhanJiang(game);
            game.WaitFor("RoundLimitLabel  \"1\"");
            ShootUntil(game, "Btn1");
            Assert.Contains(lstLog, szLine => szLine.StartsWith("arena: GuoGuanZhanJiang stage 0 cleared"));
            game.Touch("click Btn1");
            string szScreen = game.WaitFor("GuoGuanZhanJiangDropPanel(Clone)");

            // The drop of 200 money must match the server's balance of 50200 and a best layer of
            // 2.
            Assert.Contains("label_Money  \"200\"", szScreen);
            Assert.Equal(2, game.m_server.m_player.m_byAllGuoGuanZhanJiangLayer);
            Assert.Equal(50200u, game.m_server.m_player.m_dwMoney);
            game.Touch("click onclick_CloseBtn");
            game.WaitFor("MainPage(Clone)");
        }
    }

    [Fact]
    public void GuoGuanZhanJiangEntryWithNoAttemptsLeftIsRefused()
    {
        // Marking the day's full allowance as used makes the start refused; the client stays on
        // the line-up panel and the server count must not change.
        using (GameSession game = new GameSession(server => server.m_player.m_byGuoGuanZhanJiangCount = server.m_player.GuoGuanZhanJiangTimes))
        {
            StartGuoGuanZhanJiang(game);
            string szScreen = game.WaitFor("No challenges left today.");

            Assert.Contains("GuoGuanZhanJiangLineUpPanel(Clone)", szScreen);
            Assert.Equal(game.m_server.m_player.GuoGuanZhanJiangTimes, game.m_server.m_player.m_byGuoGuanZhanJiangCount);
        }
    }

}

/// <summary>The playback rules RecordPVPManager decides a PVP fight by.</summary>
public class RecordPVPRuleTests
{
    private static PVPScenePlayer Unit(uint dwCode, ushort wSpeed, ushort wAttack, ushort wHP = 0)
    {
        // Starts from a robot card and overrides only the speed, attack and HP append values, so
        // units differ only in these.
        CARDSTREAMEX card = PlayerState.RobotCard(dwCode, 0, 0);
        card.OptionPart.m_wSpeedAppendAttrValue = wSpeed;
        card.OptionPart.m_wAttackAppendAttrValue = wAttack;
        card.OptionPart.m_wHPAppendAttrValue = wHP;
        return new PVPScenePlayer(new PlayerSingleCard(card));
    }

    private static bool Fight(PVPScenePlayer[] arrPlayers, PVPScenePlayer[] arrEnemies)
    {
        // RecordPVPManager is one shared instance, so every list and counter it reads is reset
        // before each fight so that one test cannot leak into another.
        RecordPVPManager rec = RecordPVPManager.instance;
        rec.m_lstPVPPlayers.Clear();
        rec.m_lstPVPEnemys.Clear();
        rec.m_lstPVPPlayers.AddRange(arrPlayers);
        rec.m_lstPVPEnemys.AddRange(arrEnemies);
        rec.items.Clear();
        // Seven items of kind 3 are queued, and itemsIndex 0 makes the fight use them from the
        // first.
        rec.items.AddRange(new byte[] { 3, 3, 3, 3, 3, 3, 3 });
        rec.itemsIndex = 0;
        rec.m_dwPlayerPower = 0;
        rec.m_dwEnemyPower = 0;
        return rec.SkipAlgorithm();
    }

    [Fact]
    public void CriticalAndBlockValuesAreClamped()
    {
        RecordPVPManager rec = RecordPVPManager.instance;
        // Critical values are 1.5 at 10000, 2.5 at 25000 and 4.0 at 50000; block values are 0.15
        // at 1000, 0.3 at 3000 and 0.8 at 9000, the highest inputs testing the clamp.
        Assert.Equal(1.5f, rec.CriticalValue(10000));
        Assert.Equal(2.5f, rec.CriticalValue(25000), 3);
        Assert.Equal(4.0f, rec.CriticalValue(50000));
        Assert.Equal(0.15f, rec.BlockValue(1000), 3);
        Assert.Equal(0.3f, rec.BlockValue(3000), 3);
        Assert.Equal(0.8f, rec.BlockValue(9000), 3);
    }

    [Fact]
    public void AFightUndecidedAtNinetyNineSecondsIsALoss()
    {
        // Both units act every 7 s or so, but neither can wear the other down before the limit.
        Assert.False(Fight(new[] { Unit(1001, 0, 0, 60000) }, new[] { Unit(1002, 0, 0, 60000) }));
        // A loss by the clock removes no unit: each side still holds its one unit.
        Assert.Single(RecordPVPManager.instance.m_lstPVPPlayers);
        Assert.Single(RecordPVPManager.instance.m_lstPVPEnemys);
    }

    [Fact]
    public void AQuickStrongLineUpWinsAndTheBeatenSideIsEmptied()
    {
        Assert.True(Fight(new[] { Unit(1001, 30000, 60000), Unit(1002, 29000, 60000), Unit(1003, 28000, 60000) },
                          new[] { Unit(1001, 0, 0), Unit(1002, 0, 0), Unit(1003, 0, 0) }));
        // The winning side loses no unit, while every enemy is removed from its list.
        Assert.Empty(RecordPVPManager.instance.m_lstPVPEnemys);
        Assert.Equal(3, RecordPVPManager.instance.m_lstPVPPlayers.Count);
    }

    [Fact]
    public void UnitsDueAtTheSameMomentAllAct()
    {
        // Three equally quick units (speed 350): each acts in turn at the same moment, so all
        // three enemies facing them fall within the 99 s.
        Assert.True(Fight(new[] { Unit(1001, 5000, 60000, 60000), Unit(1002, 7000, 60000, 60000), Unit(1003, 9000, 60000, 60000) },
                          new[] { Unit(1001, 0, 0), Unit(1002, 0, 0), Unit(1003, 0, 0) }));
        // Each enemy must fall, showing that no unit due at the same moment as another is skipped.
        Assert.Empty(RecordPVPManager.instance.m_lstPVPEnemys);
    }
}
