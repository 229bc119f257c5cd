/*
 * Plays the mail, friends, task, achievement and activity jobs on a signed-in game, then checks
 * the screen and the server's PlayerState. Together these show that the client displayed each
 * reward and that the server recorded it only once. Gone, Close and PayThirty are shared steps.
 * Close waits for the reward window, shuts it and confirms it has left. PayThirty raises the paid
 * total by confirming an order directly on the server. Expected totals are written as sums of
 * starting values and rewards so that each share can be traced.
 */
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
        // Fifty polls 200 ms apart make up the time limit; a false result is left to the callers
        // to assert, so a text that stays on screen fails as an assertion rather than an
        // exception.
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
            // Waiting for the Arena reward line proves the mail list has loaded; the first row at
            // this point is Welcome.
            game.Touch("click onclick_Mail");
            game.WaitFor("label_MailConten  \"Arena reward\"");
            // Mail(Clone) hits the first row, Welcome; once its attachments are taken, that mail
            // must disappear from the list.
            game.Touch("click Mail(Clone)");
            game.WaitFor("label_MailTitle  \"Welcome\"");
            game.Touch("click btn_Ok");
            game.WaitFor("RewardPanel(Clone)");
            game.Touch("click onclick_CloseBtn");
            // 1100 is the 1000 starting diamonds plus 100 from Welcome; waiting for that figure
            // also proves the counter was refreshed.
            string szScreen = game.WaitFor("label_Diamond  \"1100\"");
            Assert.DoesNotContain("\"Welcome\"", szScreen);

            // With Welcome gone, the first row is now Arena reward.
            game.Touch("click Mail(Clone)");
            game.WaitFor("label_MailTitle  \"Arena reward\"");
            game.Touch("click btn_Ok");
            game.WaitFor("RewardPanel(Clone)");
            // The server keeps exactly one mail after both takings; 2550 is the 2500 soul points
            // the fortune test also starts from, plus what the two mails carried.
            Assert.Single(game.m_server.m_player.m_lstMails);
            Assert.Equal(6, game.m_server.m_player.m_lstCards.Count);
            Assert.Equal(2550u, game.m_server.m_player.m_dwSoulPoint);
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
            // ZhangFei is the first application row and MaChao the second; the wait for MaChao
            // proves the list has loaded.
            game.WaitFor("label_RankingName  \"MaChao\"");
            game.Touch("click FriendsApply(Clone)");
            game.WaitFor("label_Content  \"Add as a friend?\"");
            // Btn2 on ZhangFei makes him leave the list, and he shows up later in the ranking.
            game.Touch("click Btn2");
            Assert.True(Gone(game, "\"ZhangFei\""));
            game.WaitFor("label_RankingName  \"MaChao\"");
            game.Touch("click FriendsApply(Clone)");
            game.WaitFor("label_Content  \"Add as a friend?\"");
            // Btn1 on MaChao also removes him from the list, but he is missing from the ranking
            // afterwards.
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"MaChao\""));
            // After both answers the server holds no pending application.
            Assert.Empty(game.m_server.m_player.m_lstApplications);

            game.Touch("click btn_back");
            game.Touch("click btn_FriendsRanking");
            game.WaitFor("label_RankingName  \"ZhangFei\"");
            string szScreen = game.WaitFor("label_RankingName  \"GuanYu\"");
            Assert.DoesNotContain("\"MaChao\"", szScreen);
            // The first ranking row is ZhaoYun; confirming with Btn1 removes him, and the server
            // is left with two friends.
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
            // The panel shows the player's own ID, which proves it opened before anything is
            // typed.
            game.WaitFor("label_SelfID  \"My ID: 200001\"");
            // A three-digit ID already fails the view's own check and gets the same message that
            // the server's refusal gives further down.
            game.Touch("type obj_IDInput 123");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"No such player.\""));
            // Eight full-width digits, as an input method may give them, are no ID either.
            game.Touch("click btn_FriendsSearch");
            game.Touch("type obj_IDInput １２３４５６７８");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            // Eight digits pass the view's own check: the server knows no such number and refuses.
            game.Touch("click btn_FriendsSearch");
            game.Touch("type obj_IDInput 12345678");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            game.Touch("click btn_FriendsSearch");
            // 10000005 is an ID the server knows; the player is added, and the ranking then shows
            // HuangZhong as the third friend.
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
            // The path points to the button inside the first task row; 1050 below is 1000 plus a
            // 50-diamond prize, and obj_isGet marks the row as taken.
            game.Touch("click AchTaskObject(Clone)/obj_GetBtn");
            game.WaitFor("RewardPanel(Clone)");
            game.Touch("click onclick_CloseBtn");
            string szScreen = game.WaitFor("label_Diamond  \"1050\"");
            Assert.Contains("obj_isGet", szScreen);
            // The server must record the prize as taken, which is what stops a second payout.
            Assert.Equal(eTaskStatus.eTaskStatus_Gainprize, game.m_server.m_player.m_lstTasks[0].m_byTaskStatus);
        }
    }

    [Fact]
    public void TheSecondTaskRowsButtonTakesItsOwnTasksPrize()
    {
        using (GameSession game = new GameSession(server =>
        {
            // The setup callback edits the server's player so that the second task is complete,
            // with progress 1, and its row gets a live button.
            server.m_player.m_lstTasks[1].m_byTaskStatus = eTaskStatus.eTaskStatus_Complete;
            server.m_player.m_lstTasks[1].m_byTaskProgressVal = 1;
        }))
        {
            game.SignIn();
            game.Touch("click onClick_task");
            game.WaitFor("label_Name  \"Recruit a general\"");
            // The #2 suffix addresses the second obj_GetBtn; only the second task may change, so
            // the button must not be wired to the first row's task.
            game.Touch("click obj_GetBtn#2");
            game.WaitFor("RewardPanel(Clone)");
            Assert.Equal(eTaskStatus.eTaskStatus_Gainprize, game.m_server.m_player.m_lstTasks[1].m_byTaskStatus);
            Assert.Equal(eTaskStatus.eTaskStatus_Complete, game.m_server.m_player.m_lstTasks[0].m_byTaskStatus);
        }
    }

    [Fact]
    public void AchievementPrizeIsGivenOnce()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Achievement");
            // 2/5 is the first achievement's progress; its row's prize brings the diamonds from
            // 1000 to 1050.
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
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            // 120 RMB paid: VIP 3.
            for (int i = 0; i < 4; i++)
            {
                PayThirty(game);
            }
            // Waiting for VIP 3 makes sure the last payment has reached the client before the
            // activity panel is opened.
            game.WaitFor("label_VipLevel  \"3\"");
            game.Touch("click onclick_NormalActivity");
            game.WaitFor("NormalActivityPanel(Clone)");
            // Sign-in: today's day.
            game.Touch("click SinginSigninObject(Clone)");
            Close(game);
            // Seven-day login: both days reached.
            game.Touch("click obj_leijidengliWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            // Row 1 is the second day; it is reached too, but according to the final sum it pays
            // no diamonds.
            game.Touch("click obj_leijidengliWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            // Energy.
            game.Touch("click obj_lingqutiliWindow/obj_GetBtn");
            // Taking energy opens no reward window, so the changed description is what the test
            // waits for instead.
            game.WaitFor("label_Description  \"Today's energy has been taken.\"");
            // VIP gifts (VIP 1 and VIP 3) and the first-recharge gift.
            game.Touch("click obj_viplibaoWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_viplibaoWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            game.Touch("click obj_shouchonglibaoWindow/onclick_GetBtn");
            Close(game);
            string szScreen = game.WaitFor("label_Description  \"Today's energy has been taken.\"");
            // After all the takings, some button on the panel still reads Not yet.
            Assert.Contains("label_GetBtn  \"Not yet\"", szScreen);

            GameServer.PlayerState player = game.m_server.m_player;
            // The server lists taken prize ids in order, and exactly 1, 2 and 3 means none of them
            // was logged twice.
            Assert.Equal(new ushort[] { 1, 2, 3 }, player.m_lstTakenPrizes);
            // 1200 paid, 50 sign-in, 50 + 0 seven-day, 50 + 50 VIP, 50 first recharge.
            Assert.Equal(1000u + 1200 + 50 + 50 + 100 + 50, player.m_dwDiamond);
            // 80 is the energy left after today's energy has been taken.
            Assert.Equal(80, player.m_wCurrEnergy);
        }
    }

    [Fact]
    public void FortuneAndPrayerDrawsShowTheirCostAndCountTakeTheirDiamondsAndRefuseWithoutThem()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_NormalActivity");
            // The awaited line pins the whole description: the cost, the amount and the draw count
            // 0/4 at VIP 0.
            string szScreen = game.WaitFor("obj_zhaocaijinbaoWindow/label_Description  \"Spend 200 diamonds for 5000 money. Draws today: 0/4 (VIP 0 extra draws included).\"");
            Assert.Contains("obj_qifujianghunWindow/label_Description  \"Spend 300 diamonds for 200 souls. Draws today: 0/4 (VIP 0 extra draws included).\"", szScreen);
            // Three fortune draws at 200 each use 600 of the 1000 diamonds; Btn2 confirms each
            // spend, and the count on screen must rise every time.
            for (int i = 1; i <= 3; i++)
            {
                game.Touch("click obj_zhaocaijinbaoWindow/onclick_GetBtn");
                game.WaitFor("label_Content  \"Spend 200 diamonds?\"");
                game.Touch("click Btn2");
                Close(game);
                game.WaitFor("Draws today: " + i + "/4");
            }
            // The prayer costs 300, which leaves 100 diamonds.
            game.Touch("click obj_qifujianghunWindow/onclick_GetBtn");
            game.WaitFor("label_Content  \"Spend 300 diamonds?\"");
            game.Touch("click Btn2");
            Close(game);
            // 100 diamonds left: the next prayer is refused.
            game.Touch("click obj_qifujianghunWindow/onclick_GetBtn");
            game.WaitFor("label_Content  \"Not enough diamonds.\"");

            GameServer.PlayerState player = game.m_server.m_player;
            // Money grows by 5000 for each of the three draws and souls by 200 for the one prayer;
            // the refused prayer changes nothing.
            Assert.Equal(100u, player.m_dwDiamond);
            Assert.Equal(50000u + 3 * 5000, player.m_dwMoney);
            Assert.Equal(2500u + 200, player.m_dwSoulPoint);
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
            // The three-day login row and exchange rows 0 and 1 each open a reward window; the
            // Sold out label shows that exchange row 1 cannot be taken again.
            game.Touch("click obj_sanridengluWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);
            game.Touch("click obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/1/obj_GetBtn");
            Close(game);
            game.WaitFor("obj_xianshiduihuanWindow/ScrollView/obj_RewardParent/1/obj_GetBtn/Label  \"Sold out\"");

            GameServer.PlayerState player = game.m_server.m_player;
            // The money sum adds 5000 and 3000 to the starting 50000, and item 300001 must end
            // with a wDura of 4.
            Assert.Equal(50000u + 5000 + 3000, player.m_dwMoney);
            Assert.Equal(4, player.m_lstItems.Find(item => item.m_Stream.ItemPart.dwCode == 300001).m_Stream.ItemPart.wDura);
        }
    }

    [Fact]
    public void ARechargeTierIsGreyedWithoutARechargeAndTakenOnceAConfirmedRechargeReachesIt()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_TimeActivity");
            // With nothing paid, row 0 reads Not yet and carries no [button] marker, so it cannot
            // be pressed.
            string szScreen = game.WaitFor("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/0/obj_GetBtn/Label  \"Not yet\"");
            Assert.DoesNotContain("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/0/obj_GetBtn  [button]", szScreen);

            // 30 RMB paid: the 6 and 30 tiers are reached.
            PayThirty(game);
            game.Touch("click onclick_TimeActivity");
            // After 30 RMB, row 1 gains its button while row 2 still reads Not yet.
            szScreen = game.WaitFor("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/1/obj_GetBtn  [button]");
            Assert.Contains("obj_leijichongzhiWindow/ScrollView/obj_RewardParent/2/obj_GetBtn/Label  \"Not yet\"", szScreen);
            game.Touch("click obj_leijichongzhiWindow/ScrollView/obj_RewardParent/0/obj_GetBtn");
            Close(game);

            GameServer.PlayerState player = game.m_server.m_player;
            // Index 10 holds the tiers pressed here: row 0 has been taken once, and row 1 has been
            // reached but not taken.
            Assert.Equal(1, player.Activities()[10].m_arrActivityRewards[0].m_byBuyCount);
            Assert.Equal(0, player.Activities()[10].m_arrActivityRewards[1].m_byBuyCount);
            // 1000 plus 300 paid plus 50 from row 0 gives 1350.
            Assert.Equal(1000u + 300 + 50, player.m_dwDiamond);
        }
    }

    /// <summary>
    /// Orders the 300-diamond pay goods (30 RMB) in the diamond shop and has the platform report it
    /// paid to the server, as only a test may; the reward window is closed and the main page shown.
    /// </summary>
    private static void PayThirty(GameSession game)
    {
        // ConfirmPayment must accept the order the game placed, and the reward window it triggers
        // is closed first, so the next touch lands on the main menu.
        Assert.True(game.m_server.ConfirmPayment(game.OrderThirty()));
        Close(game);
        game.Touch("click onclick_MainPage");
    }

    /// <summary>Waits for the reward window and closes it.</summary>
    private static void Close(GameSession game)
    {
        game.WaitFor("RewardPanel(Clone)");
        game.Touch("click onclick_CloseBtn");
        // Checking that the window is gone keeps the next touch from landing on a window that is
        // still closing.
        Assert.True(Gone(game, "RewardPanel(Clone)"));
    }
}
