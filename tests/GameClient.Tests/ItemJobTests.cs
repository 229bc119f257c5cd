using Xunit;

/// <summary>
/// The item, recruit, shop and pay jobs from the start component through the server stand-in.
/// </summary>
public class ItemJobTests
{
    [Fact]
    public void ItemBagUsesADiamondItemTwiceAndTenMoneyItemsAndTheServerUsesThemUp()
    {
        using (GameSession game = new GameSession(server => { server.m_player.AddItem(100001, 2); server.m_player.AddItem(100002, 10); }))
        {
            game.SignIn();
            game.Touch("click onclick_Item");
            game.WaitFor("ItemBagPanel(Clone)");
            game.Touch("click onclick_CanUsedBtn");
            game.WaitFor("label_itemName  \"Diamond\"");

            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
            game.WaitFor("label_Diamond  \"1100\"");
            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
            game.WaitFor("label_Diamond  \"1200\"");
            string szScreen = game.WaitFor("label_itemName  \"Money\"");
            Assert.DoesNotContain("\"Diamond\"", szScreen);

            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseTenBtn");
            game.WaitFor("label_Money  \"60000\"");
            Assert.Equal(0, game.m_server.m_player.ItemCount(100001));
            Assert.Equal(0, game.m_server.m_player.ItemCount(100002));
            Assert.Equal(1200u, game.m_server.m_player.m_dwDiamond);
        }
    }

    [Fact]
    public void BingFuMakingTurnsAdvanceMaterialsIntoTwoSymbolsUntilTooFewAreLeft()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Item");
            game.WaitFor("ItemBagPanel(Clone)");
            game.Touch("click onclick_BingfuBtn");
            game.WaitFor("label_itemName  \"Advance\"");
            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
            game.WaitFor("label_leftName  \"Advance(2/5)\"");

            game.Touch("click onclick_OkBtn");
            game.WaitFor("label_rightName  \"Symbol 1(1/1)\"");
            game.Touch("click onclick_OkBtn");
            string szScreen = game.WaitFor("label_rightName  \"Symbol 1(1/2)\"");
            Assert.Contains("label_leftName  \"Advance(2/1)\"", szScreen);
            Assert.Contains("label_BtnText  \"Not enough materials\"", szScreen);

            // The button is off with one material left: nothing more is made.
            game.Touch("click onclick_OkBtn");
            game.WaitFor("label_rightName  \"Symbol 1(1/2)\"");
            Assert.Equal(2, game.m_server.m_player.ItemCount(400001));
            Assert.Equal(1, game.m_server.m_player.ItemCount(300001));
        }
    }

    [Fact]
    public void MarketBuysEnergyTwiceForDiamondsThenTheDaysLimitIsRefused()
    {
        using (GameSession game = new GameSession(server => server.m_onLog = l => System.IO.File.AppendAllText("/tmp/itemlog.txt", l + "\n")))
        {
            game.SignIn();
            game.Touch("click onclick_Market");
            game.WaitFor("MarketFirstUIPanel(Clone)");
            for (int i = 1; i <= 2; i++)
            {
                game.Touch("click onclick_BuyEnergy");
                game.WaitFor("label_Content  \"Buy energy?\"");
                game.Touch("click WarnPage/BtnGridObj/Btn2");
                game.WaitFor("label_Content  \"Energy bought.\"");
                game.WaitFor("label_Diamond  \"" + (1000 - 50 * i) + "\"");
                game.Touch("click WarnPage/BtnGridObj/Btn1");
            }
            game.Touch("click onclick_BuyEnergy");
            game.WaitFor("label_Content  \"No energy purchases left today.\"");
            Assert.Equal(180, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(900u, game.m_server.m_player.m_dwDiamond);
        }
    }
}
