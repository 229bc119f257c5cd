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
            Assert.Equal(4, game.m_server.m_player.m_lstCards.Count);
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
            game.WaitFor("WarnPage");
            game.Touch("click Btn2");
            game.WaitFor("label_Content  \"Request sent.\"");
            game.Touch("click Btn1");
            string szScreen = game.WaitFor("label_RankingName  \"MaChao\"");
            Assert.DoesNotContain("\"ZhangFei\"", szScreen);
            game.Touch("click FriendsApply(Clone)");
            game.WaitFor("WarnPage");
            game.Touch("click Btn1");
            game.WaitFor("label_Content  \"Application refused.\"");
            game.Touch("click Btn1");
            Assert.Empty(game.m_server.m_player.m_lstApplications);

            game.Touch("click btn_back");
            game.Touch("click btn_FriendsRanking");
            game.WaitFor("label_RankingName  \"ZhangFei\"");
            szScreen = game.WaitFor("label_RankingName  \"GuanYu\"");
            Assert.DoesNotContain("\"MaChao\"", szScreen);
            game.Touch("click FriendsRanking(Clone)");
            game.WaitFor("label_Content  \"Remove this friend?\"");
            game.Touch("click Btn1");
            Assert.True(Gone(game, "\"ZhaoYun\""));
            Assert.Equal(2, game.m_server.m_player.m_lstFriends.Count);
        }
    }

    [Fact]
    public void FriendSearchAddsAFoundPlayerAndWarnsOfAnUnknownNumber()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Friends");
            game.Touch("click btn_FriendsSearch");
            game.WaitFor("FriendsSearchPanel(Clone)");
            game.Touch("type obj_IDInput 12345678");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"No such player.\"");
            game.Touch("click Btn1");
            game.Touch("type obj_IDInput 10000005");
            game.Touch("click btn_Ok");
            game.WaitFor("label_Content  \"Request sent.\"");
            game.Touch("click Btn1");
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
            game.WaitFor("label_Name  \"task_2\"");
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
}
