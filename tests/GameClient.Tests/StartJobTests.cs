/*
 * Runs the start-up and main-menu jobs end to end. Results are read from the screen dump, the
 * server's log hook, the data folder or the game process. Server settings are injected through the
 * setup callback, such as the log sink, the notices and the player's level. Each test waits for a
 * marker text before asserting, because the screen is only a snapshot of a running process.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// The jobs of the start and the main menu, each from the start component through the
/// game-server stand-in, by typed touches.
/// </summary>
public class StartJobTests
{
    [Fact]
    public void HotUpdateDownloadsThePackageOnceAndItsTipsTableIsUnpackedForTheStaticData()
    {
        List<string> lstLog = new List<string>();
        // The log callback may run on another thread, so the list is locked both where lines are
        // added and where they are read.
        using (GameSession game = new GameSession(s => s.m_onLog = szLine => { lock (lstLog) { lstLog.Add(szLine); } }))
        {
            game.WaitFor("onclick_Start");

            lock (lstLog)
            {
                // Exactly one matching download line shows the package is fetched once and not
                // again.
                Assert.Single(lstLog, szLine => szLine.StartsWith("http /Official/Package1.zip -> ") && szLine.EndsWith(" bytes"));
            }
            // The package is unpacked into the data folder, where the static data read its Tips
            // table instead of the shipped one; the update panel is gone again.
            Assert.Contains(Directory.GetFiles(game.m_szDataFolder), szFile => File.ReadAllText(szFile).Contains("GAME_TIP_LOADING\ttip_loading_3"));
            Assert.DoesNotContain("UpdatePanel(Clone)", game.Screen());
        }
    }

    [Fact]
    public void PlayerInfoShowsNameAccountLevelAndExperience()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click btn_PlayerInfo");

            string szScreen = game.WaitFor("PlayerInfoUIPanel(Clone)");
            Assert.Contains("label_PlayerName  \"Player1\"", szScreen);
            // Level 10 with 0 of 1000 experience is the default player.
            Assert.Contains("label_PlayerLevel  \"10 Lv\"", szScreen);
            Assert.Contains("label_PlayerExp  \"0/1000\"", szScreen);
        }
        // At the top level there is no next level's experience.
        using (GameSession game = new GameSession(server => { server.m_player.m_byLevel = 99; server.m_player.m_dwExp = 485100; }))
        {
            game.SignIn();
            game.Touch("click btn_PlayerInfo");
            // Even with 485100 experience, the label shows 0/0.
            game.WaitFor("label_PlayerExp  \"0/0\"");
        }
    }

    [Fact]
    public void ChangeNicknameRefusesAnEmptyNameAndTakesAGoodOne()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click btn_PlayerInfo");
            game.Touch("click btn_ChangeName");
            // Pressing OK with the box empty leaves the panel open and the name unchanged.
            game.Touch("click onClick_OkBtn");
            string szScreen = game.WaitFor("ChangeNickNameUIPanel(Clone)");
            Assert.Contains("label_NickName  \"Player1\"", szScreen);

            game.Touch("type obj_NickNameInput Hero");
            game.Touch("click onClick_OkBtn");
            szScreen = game.WaitFor("Your nickname has been changed.");
            Assert.Contains("label_NickName  \"Hero\"", szScreen);
            // The rename takes 100 of the starting 1000 diamonds.
            Assert.Contains("label_Diamond  \"900\"", szScreen);
        }
    }

    [Fact]
    public void OptionsMusicSwitchTurnsOffAndStaysOff()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Setting");
            game.Touch("click btn_Music");
            Assert.Contains("MusicSliderValue  [button]  [slider 1]", game.WaitFor("OptionMusicUIPanel(Clone)"));

            // The click turns the slider from 1 to 0, and OK saves it; when the panel is reopened,
            // music stays at 0 and sound stays at 1.
            game.Touch("click MusicSliderValue");
            game.Touch("click onClick_OkBtn");
            game.Touch("click btn_Music");
            string szScreen = game.WaitFor("OptionMusicUIPanel(Clone)");
            Assert.Contains("MusicSliderValue  [button]  [slider 0]", szScreen);
            Assert.Contains("SoundSilderValue  [button]  [slider 1]", szScreen);
        }
    }

    [Fact]
    public void OptionsExitEndsTheGame()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Setting");
            game.WaitFor("onclick_exit");
            game.Touch("click onclick_exit");

            // The game gets 10 s to exit, and its output is attached to the failure text.
            Assert.True(game.m_process.WaitForExit(10000), "the game did not end\n" + game.Output);
        }
    }

    [Fact]
    public void SystemNoticeScrollsOverTheMainPage()
    {
        using (GameSession game = new GameSession(s => s.m_szSysNotify = "Maintenance at midnight."))
        {
            game.SignIn();

            // The notice is checked on the same screen as MainPage(Clone), so it is shown over the
            // main page rather than in its place.
            Assert.Contains("MainPage(Clone)", game.WaitFor("ScrollPromptUI(Clone)/obj_label  \"Maintenance at midnight.\""));
        }
    }

    [Fact]
    public void AnnouncementShowsTheServersNotice()
    {
        using (GameSession game = new GameSession(s => s.m_szNotice = "Double rewards this weekend."))
        {
            game.SignIn();
            game.Touch("click onclick_GongGao");

            // The wait matches only part of the text; the assert then places the whole notice in
            // the content label of GonggaoPanel.
            Assert.Contains("GonggaoPanel(Clone)/label_Content  \"Double rewards this weekend.\"", game.WaitFor("Double rewards"));
        }
    }

    [Fact]
    public void OfflineRequestShowsTheSpinnerThenTheWarningAndOkReconnectsAndResends()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            // Dropping the server's connections leaves the rename request unanswered.
            game.m_server.DropConnections();
            game.Touch("click btn_PlayerInfo");
            game.Touch("click btn_ChangeName");
            game.Touch("type obj_NickNameInput Hero");
            game.Touch("click onClick_OkBtn");

            // The spinner must show within 5 s and the warning within 15 s; after Btn1 the rename
            // goes through, as the Hero label and the confirmation show.
            game.WaitFor("FengHuoLunPanel(Clone)", 5);
            game.WaitFor("The server is not answering. Reconnect?", 15);
            game.Touch("click Btn1");

            Assert.Contains("label_NickName  \"Hero\"", game.WaitFor("Your nickname has been changed."));
        }
    }
}
