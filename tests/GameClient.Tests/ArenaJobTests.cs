using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The arena jobs from the start through the server stand-in: PVP (enemy list, ranking, buying
/// attempts, versus screen, playback, result) and GuoGuanZhanJiang (hub, helpers, line-up,
/// ranking, refused entry).
/// </summary>
public class ArenaJobTests
{
    /// <summary>Makes the player's three line-up cards quick and hard-hitting enough to win any fight.</summary>
    private static void StrongCards(GameServerStandIn server)
    {
        for (int i = 0; i < 3; i++)
        {
            server.m_player.m_lstCards[i].m_Stream.OptionPart.m_wSpeedAppendAttrValue = 30000;
            server.m_player.m_lstCards[i].m_Stream.OptionPart.m_wAttackAppendAttrValue = 60000;
        }
    }

    private static string OpenPVP(GameSession game)
    {
        game.SignIn();
        game.Touch("click onclick_PVP");
        return game.WaitFor("SelectPVPEnemyPanel(Clone)");
    }

    /// <summary>Chooses the first enemy of the list, fights, skips the playback; returns the result screen.</summary>
    private static string Fight(GameSession game, string szResult)
    {
        OpenPVP(game);
        game.Touch("click PVPPlayer(Clone)");
        string szScreen = game.WaitFor("PVPBattleVSPanel(Clone)");
        Assert.Contains("label_Sort  \"2000+\"", szScreen);
        game.Touch("click btn_PVPBattle");
        game.WaitFor("PVPUIManager(Clone)");
        game.WaitFor("X1\"");
        game.Touch("click SpeedObj");
        game.WaitFor("X2\"");
        game.Touch("click SkipObj");
        return game.WaitFor(szResult);
    }

    [Fact]
    public void PVPEnemyListIsTheLowestRobotsForAnUnrankedPlayer()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = OpenPVP(game);

            Assert.Contains("\"Ranking:1980\"", szScreen);
            Assert.Contains("\"Name: Robot 1980\"", szScreen);
            Assert.Contains("label_BuyPVPNum  \"Challenges left: 5\"", szScreen);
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
        }
    }

    [Fact]
    public void PVPWithNoAttemptsLeftIsRefusedAndAnAttemptIsBought()
    {
        using (GameSession game = new GameSession(server => server.m_player.m_byPVPTodayLeftCount = 0))
        {
            OpenPVP(game);
            game.Touch("click PVPPlayer(Clone)");
            game.WaitFor("No challenges left.");
            game.Touch("click Btn1");
            game.Touch("click btn_BuyPVP");
            game.WaitFor("Spend 0 diamonds for a challenge? (1 left today)");
            game.Touch("click Btn2");
            string szScreen = game.WaitFor("label_BuyPVPNum  \"Left: 1\"");

            Assert.Equal(1, game.m_server.m_player.m_byPVPTodayBuyCount);
            Assert.Equal(1, game.m_server.m_player.m_byPVPTodayLeftCount);
        }
    }

    [Fact]
    public void PVPFightWonTakesTheEnemysRankAndPoints()
    {
        using (GameSession game = new GameSession(StrongCards))
        {
            string szScreen = Fight(game, "PVP_Shengli(Clone)");
            Assert.Contains("PVPPoint  \"+20\"", szScreen);
            game.Touch("click Close");
            game.WaitFor("MainPage(Clone)");

            PlayerState player = game.m_server.m_player;
            Assert.Equal(1980, player.m_wPVPRanking);
            Assert.Equal(20u, player.m_dwPVPPoint);
            Assert.Equal(4, player.m_byPVPTodayLeftCount);
        }
    }

    [Fact]
    public void PVPFightLostKeepsTheRankAndGivesFewerPoints()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = Fight(game, "PVP_shibai(Clone)");
            Assert.Contains("PVPPoint  \"+5\"", szScreen);

            PlayerState player = game.m_server.m_player;
            Assert.Equal(0, player.m_wPVPRanking);
            Assert.Equal(5u, player.m_dwPVPPoint);
            Assert.Equal(4, player.m_byPVPTodayLeftCount);
        }
    }
}
