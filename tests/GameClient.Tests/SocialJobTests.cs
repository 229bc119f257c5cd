using Xunit;

/// <summary>
/// The friends, mail, task, achievement and activity jobs, each from the start through the
/// game-server stand-in with typed touches.
/// </summary>
public class SocialJobTests
{
    /// <summary>Looks at the screen until the text is no longer on it (at most 10 s).</summary>
    private static bool Gone(GameSession game, string szText)
    {
        for (int i = 0; i < 50; i++)
        {
            if (!game.Screen().Contains(szText))
            {
                return true;
            }
            System.Threading.Thread.Sleep(200);
        }
        return false;
    }

    [Fact]
    public void MailAttachmentsAreTakenOnceAndTheMailGoes()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Mail");
            game.WaitFor("label_MailConten  \"Arena reward\"");
            game.Touch("click Mail(Clone)");
            game.WaitFor("label_MailTitle  \"Welcome\"");
            game.Touch("click btn_Ok");
            game.WaitFor("RewardPanel(Clone)");
            game.Touch("click onclick_CloseBtn");
            string szScreen = game.WaitFor("label_Diamond  \"1100\"");
            Assert.DoesNotContain("\"Welcome\"", szScreen);

            game.Touch("click Mail(Clone)");
            game.WaitFor("label_MailTitle  \"Arena reward\"");
            game.Touch("click btn_Ok");
            game.WaitFor("RewardPanel(Clone)");
            Assert.Single(game.m_server.m_player.m_lstMails);
            Assert.Equal(6, game.m_server.m_player.m_lstCards.Count);
            Assert.Equal(550u, game.m_server.m_player.m_dwSoulPoint);
        }
    }

    [Fact]
    public void FriendsApplicationsAcceptAndRefuseThenDeleteAFriend()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Friends");
            game.Touch("click btn_FriendsApply");
            game.WaitFor("label_RankingName  \"MaChao\"");
            game.Touch("click FriendsApply(Clone)");
            game.WaitFor("label_Content  \"Add as a friend?\"");
            game.Touch("click Btn2");
            Assert.True(Gone(game, "\"ZhangFei\""));
            game.WaitFor("label_RankingName  \"MaChao\"");
            game.Touch("click FriendsApply(Clone)");
            game.WaitFor("label_Content  \"Add as a friend?\"");
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"MaChao\""));
            Assert.Empty(game.m_server.m_player.m_lstApplications);

            game.Touch("click btn_back");
            game.Touch("click btn_FriendsRanking");
            game.WaitFor("label_RankingName  \"ZhangFei\"");
            string szScreen = game.WaitFor("label_RankingName  \"GuanYu\"");
            Assert.DoesNotContain("\"MaChao\"", szScreen);
            game.Touch("click FriendsRanking(Clone)");
            game.WaitFor("label_Content  \"Remove this friend?\"");
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"ZhaoYun\""));
            Assert.Equal(2, game.m_server.m_player.m_lstFriends.Count);
        }
    }

    [Fact]
    public void FriendSearchAddsAFoundPlayerAndRefusesAnUnknownNumber()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Friends");
            game.Touch("click btn_FriendsSearch");
            game.WaitFor("label_SelfID  \"My ID: 200001\"");
            game.Touch("type obj_IDInput 123");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"No such player.\""));
            // Eight digits pass the view's own check: the server knows no such number and refuses.
            game.Touch("click btn_FriendsSearch");
            game.Touch("type obj_IDInput 12345678");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            game.Touch("click btn_FriendsSearch");
            game.Touch("type obj_IDInput 10000005");
            game.Touch("click btn_Ok");
            game.Touch("click btn_FriendsRanking");
            game.WaitFor("label_RankingName  \"HuangZhong\"");
            Assert.Equal(3, game.m_server.m_player.m_lstFriends.Count);
        }
    }

    [Fact]
    public void TaskPrizeIsGivenOnce()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onClick_task");
            game.WaitFor("label_Name  \"Recruit a general\"");
            game.Touch("click AchTaskObject(Clone)/obj_GetBtn");
            game.WaitFor("RewardPanel(Clone)");
            game.Touch("click onclick_CloseBtn");
            string szScreen = game.WaitFor("label_Diamond  \"1050\"");
            Assert.Contains("obj_isGet", szScreen);
            Assert.Equal(eTaskStatus.eTaskStatus_Gainprize, game.m_server.m_player.m_lstTasks[0].m_byTaskStatus);
        }
    }

    [Fact]
    public void AchievementPrizeIsGivenOnce()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Achievement");
            game.WaitFor("label_progressText  \"2/5\"");
            game.Touch("click AchTaskObject(Clone)/obj_GetBtn");
            game.WaitFor("RewardPanel(Clone)");
            game.Touch("click onclick_CloseBtn");
            game.WaitFor("label_Diamond  \"1050\"");
            Assert.Equal(eAchievementStatus.eAchievementStatus_Gainprize, game.m_server.m_player.m_lstAchievements[0].m_byAchievementStatus);
        }
    }

    [Fact]
    public void DailyActivitiesEachWindowGivesItsGoodsOnce()
    {
        using (GameSession game = new GameSession(server => { server.m_player.m_byVIP = 3; server.m_player.m_dwRMB = 600; }))
        {
            game.SignIn();
            game.Touch("click onclick_NormalActivity");
            game.WaitFor("NormalActivityPanel(Clone)");
            // Sign-in: today's day.
            game.Touch("click SinginSigninObject(Clone)");
            Close(game);
            // Seven-day login: both days reached.
            game.Touch("click obj_leijidengliWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_leijidengliWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            // Energy, the fortune and prayer draws.
            game.Touch("click obj_lingqutiliWindow/obj_GetBtn");
            game.WaitFor("label_Description  \"Today's energy has been taken.\"");
            game.Touch("click obj_zhaocaijinbaoWindow/onclick_GetBtn");
            game.WaitFor("label_Content  \"Spend 0 diamonds?\"");
            game.Touch("click Btn2");
            Close(game);
            game.Touch("click obj_qifujianghunWindow/onclick_GetBtn");
            game.WaitFor("label_Content  \"Spend 0 diamonds?\"");
            game.Touch("click Btn2");
            Close(game);
            // VIP gifts (VIP 1 and VIP 3) and the first-recharge gift.
            game.Touch("click obj_viplibaoWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_viplibaoWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            game.Touch("click obj_shouchonglibaoWindow/onclick_GetBtn");
            Close(game);
            string szScreen = game.WaitFor("label_Description  \"Today's energy has been taken.\"");
            Assert.Contains("label_GetBtn  \"Not yet\"", szScreen);

            GameServer.PlayerState player = game.m_server.m_player;
            Assert.Equal(new ushort[] { 1, 2, 3 }, player.m_lstTakenPrizes);
            // 50 sign-in, 50 + 0 seven-day, 50 + 50 VIP, 50 first recharge.
            Assert.Equal(1000u + 50 + 50 + 100 + 50, player.m_dwDiamond);
            Assert.Equal(80, player.m_wCurrEnergy);
        }
    }

    [Fact]
    public void LimitedTimeActivitiesGiveEachReachedGoodsOnce()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_TimeActivity");
            game.WaitFor("TimeActivityPanel(Clone)");
            game.Touch("click obj_leijichongzhiWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_leijichongzhiWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            game.Touch("click obj_sanridengluWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            string szScreen = game.WaitFor("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/1/obj_GetBtn/Label  \"Taken\"");
            Assert.Contains("obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/1/obj_GetBtn/Label  \"Sold out\"", szScreen);
            Assert.Contains("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/2/obj_GetBtn/Label  \"Not yet\"", szScreen);

            GameServer.PlayerState player = game.m_server.m_player;
            Assert.Equal(1050u, player.m_dwDiamond);
            Assert.Equal(50000u + 5000 + 5000 + 3000, player.m_dwMoney);
            Assert.Equal(4, player.m_lstItems.Find(item => item.m_Stream.ItemPart.dwCode == 300001).m_Stream.ItemPart.wDura);
        }
    }

    /// <summary>Waits for the reward window and closes it.</summary>
    private static void Close(GameSession game)
    {
        game.WaitFor("RewardPanel(Clone)");
        game.Touch("click onclick_CloseBtn");
        Assert.True(Gone(game, "RewardPanel(Clone)"));
    }
}
