/*
 * Signs in through a GameSession and runs the item bag, symbol making, market, recruit, black
 * market, gift code and pay jobs. Each test checks the labels the client draws and the server's
 * PlayerState, so every job's cost and its refusals are proven on both sides. The starting stock
 * the tests rely on is 1000 diamonds, 50000 money and 2000 friend points. Refusals are read from
 * the warning's label_Content. Btn1 and Btn2 of WarnPage dismiss and confirm it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>
/// The item, recruit, shop and pay jobs from the start component through the server stand-in.
/// </summary>
public class ItemJobTests
{
    [Fact]
    public void ItemBagUsesADiamondItemTwiceAndTenMoneyItemsAndTheServerUsesThemUp()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Item");
            game.WaitFor("ItemBagPanel(Clone)");
            game.Touch("click onclick_CanUsedBtn");
            // The usable tab opens with the Diamond item in its first row, so UseBtn below targets
            // it.
            game.WaitFor("label_itemName  \"Diamond\"");

            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
            // Each Diamond item used adds 100: 1000 becomes 1100, then 1200.
            game.WaitFor("label_Diamond  \"1100\"");
            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
            game.WaitFor("label_Diamond  \"1200\"");
            // With the Diamond items used up their row goes, and Money moves into the first row.
            string szScreen = game.WaitFor("label_itemName  \"Money\"");
            Assert.DoesNotContain("\"Diamond\"", szScreen);

            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseTenBtn");
            // Ten Money items of 1000 each take the money from 50000 to 60000.
            game.WaitFor("label_Money  \"60000\"");
            // Both used items are gone on the server, and the diamonds match what was drawn.
            Assert.Equal(0, game.m_server.m_player.ItemCount(100001));
            Assert.Equal(0, game.m_server.m_player.ItemCount(100002));
            Assert.Equal(1200u, game.m_server.m_player.m_dwDiamond);
        }
    }

    /// <summary>Item bag, symbols tab, the first material's use: the making popup opens.</summary>
    private static void OpenBingFuMaking(GameSession game)
    {
            game.SignIn();
            game.Touch("click onclick_Item");
            game.WaitFor("ItemBagPanel(Clone)");
            game.Touch("click onclick_BingfuBtn");
            game.WaitFor("label_itemName  \"Advance\"");
            // Using the first material opens the making popup rather than consuming the item.
            game.Touch("click PlayerItemBagItem(Clone)/obj_gridParent/UseBtn");
    }

    [Fact]
    public void BingFuMakingTurnsAdvanceMaterialsIntoTwoSymbolsUntilTooFewAreLeft()
    {
        using (GameSession game = new GameSession())
        {
            OpenBingFuMaking(game);
            // One row a recipe: Advance has one.
            Assert.Single(Regex.Matches(game.WaitFor("label_leftName  \"Advance(2/5)\""), "onclick_OkBtn  \\[button\\]"));

            game.Touch("click onclick_OkBtn");
            // Symbol 1(1/1) counts what has been made, and it rises with each making.
            game.WaitFor("label_rightName  \"Symbol 1(1/1)\"");
            game.Touch("click onclick_OkBtn");
            string szScreen = game.WaitFor("label_rightName  \"Symbol 1(1/2)\"");
            // Two makings used 4 of the 5 materials, leaving 1, fewer than the 2 a making needs,
            // so the button turns to "Not enough materials".
            Assert.Contains("label_leftName  \"Advance(2/1)\"", szScreen);
            Assert.Contains("label_BtnText  \"Not enough materials\"", szScreen);

            // The button is off with one material left: nothing more is made.
            game.Touch("click onclick_OkBtn");
            game.WaitFor("label_rightName  \"Symbol 1(1/2)\"");
            // The server holds the 2 symbols made (item 400001) and the 1 material left (item
            // 300001).
            Assert.Equal(2, game.m_server.m_player.ItemCount(400001));
            Assert.Equal(1, game.m_server.m_player.ItemCount(300001));
        }
    }

    [Fact]
    public void ABingFuPopupClosedByItsButtonStaysClosedWhenTheRecruitPageWarns()
    {
        using (GameSession game = new GameSession())
        {
            OpenBingFuMaking(game);
            game.WaitFor("BingFuMakePanel(Clone)/onclick_CloseBtn");
            // The popup is closed by its own close button before the recruit page is opened.
            game.Touch("click BingFuMakePanel(Clone)/onclick_CloseBtn");
            game.Touch("click onclick_Recruit");
            game.WaitFor("label_FPointNum");

            // The warning hides no closed popup: the item bag does not come back over the page.
            game.Touch("click onclick_DiamondTen");
            string szScreen = game.WaitFor("label_Content  \"Not enough diamonds.\"");
            // The item bag is not redrawn over the recruit page behind the warning.
            Assert.DoesNotContain("ItemBagPanel(Clone)", szScreen);
        }
    }

    [Fact]
    public void MarketBuysEnergyTwiceForDiamondsThenTheDaysLimitIsRefused()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Market");
            game.WaitFor("MarketFirstUIPanel(Clone)");
            // Each round buys energy for 50 diamonds: 60/60 becomes 120/60, then 180/60. The
            // maximum does not cap a purchase.
            for (int i = 1; i <= 2; i++)
            {
                game.Touch("click onclick_BuyEnergy");
                game.WaitFor("label_Content  \"Buy energy?\"");
                game.Touch("click WarnPage/BtnGridObj/Btn2");
                game.WaitFor("label_Content  \"Energy bought.\"");
                game.WaitFor("label_Energy  \"" + (60 + 60 * i) + "/60\"");
                game.WaitFor("label_Diamond  \"" + (1000 - 50 * i) + "\"");
            }
            game.Touch("click onclick_BuyEnergy");
            // Two purchases use up the day's allowance, so the third is refused, and the energy
            // and diamonds keep the second round's values.
            game.WaitFor("label_Content  \"No energy purchases left today.\"");
            Assert.Equal(180, game.m_server.m_player.m_wCurrEnergy);
            Assert.Equal(900u, game.m_server.m_player.m_dwDiamond);
        }
    }

    [Fact]
    public void RecruitTenForFriendPointsGivesTenCardsFromTheCardTableAfterTooFewDiamondsAreRefused()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Recruit");
            // The player starts with 2000 friend points.
            game.WaitFor("label_FPointNum  \"2000\"");

            game.Touch("click onclick_DiamondTen");
            // A ten-pull for diamonds is refused, so the diamonds stay at 1000 for the last
            // assertion.
            game.WaitFor("label_Content  \"Not enough diamonds.\"");
            game.Touch("click WarnPage/BtnGridObj/Btn1");

            game.Touch("click onclick_FriendlyTen");
            game.WaitFor("RecruitEffect(Clone)/ondrag_Start");
            // The recruit effect waits for a downward drag of 340 pixels on ondrag_Start before it
            // shows the result.
            game.Touch("drag 540 960 540 1300");
            string szScreen = game.WaitFor("WuJiang(Clone)/label_CardName  \"General ");
            Assert.Contains("RecruitResultPanel(Clone)", szScreen);
            // The five starting cards plus ten recruited make 15. Every card's code is checked as
            // a key of the static card table.
            Assert.Equal(15, game.m_server.m_player.m_lstCards.Count);
            Assert.All(game.m_server.m_player.m_lstCards, card => Assert.True(CoreStaticDataManager.instance.m_dicCards.ContainsKey(card.m_Stream.ItemPart.dwCode)));
            // The ten-pull cost 1800 friend points, leaving 200 of the 2000.
            Assert.Equal(200u, game.m_server.m_player.m_dwFriendPoint);
            Assert.Equal(1000u, game.m_server.m_player.m_dwDiamond);
        }
    }

    [Fact]
    public void BlackMarketBuysBothGoodsRefreshesAndRefusesGoodsWhoseItemIsUsedUp()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_BlackMarket");
            // Goods 1 is priced at 100 in the MoneyNum label.
            Assert.Contains("1/label_MoneyNum  \"100\"", game.WaitFor("label_RewardName  \"Advance token\""));
            game.WaitFor("label_left  \"Refreshes left: 1\"");

            game.Touch("click 0/obj_GetBtn");
            game.WaitFor("RewardPanel(Clone)");
            // Goods 0 costs 2000 money: 50000 becomes 48000.
            game.WaitFor("label_Money  \"48000\"");
            game.Touch("click onclick_CloseBtn");
            game.Touch("click 1/obj_GetBtn");
            game.WaitFor("label_Soul  \"2400\"");
            Assert.Equal(0, game.m_server.m_player.ItemCount(100004));
            // The server's stocks after both purchases: item 100004 used up, 3 of item 300003 and
            // 6 of item 300001.
            Assert.Equal(3, game.m_server.m_player.ItemCount(300003));
            Assert.Equal(6, game.m_server.m_player.ItemCount(300001));
            game.Touch("click onclick_CloseBtn");

            game.Touch("click onclick_RefreshBtn");
            game.WaitFor("label_Content  \"Refresh the black market?\"");
            game.Touch("click WarnPage/BtnGridObj/Btn2");
            // A refresh costs 20 diamonds and uses the one refresh allowed.
            game.WaitFor("label_left  \"Refreshes left: 0\"");
            game.WaitFor("label_Diamond  \"980\"");

            // Goods 22 is on offer again; the soul points are there but its item is used up.
            game.Touch("click 1/obj_GetBtn");
            // The server refuses goods 1 even though the soul points are there. The client passes
            // the server's result code into its generic error text.
            game.WaitFor("label_Content  \"Get unkonw error : eSTORE_RESULTCODERC_BUY_BLACKMARKET_FAILED\"");
            // The refused purchase leaves the soul points at 2400.
            Assert.Equal(2400u, game.m_server.m_player.m_dwSoulPoint);
        }
    }

    [Fact]
    public void GiftCodesTheServerKnowsGiveTheirPrizeOnceAndAnUnknownCodeIsRefused()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Setting");
            game.Touch("click onclick_cdkBtn");
            game.WaitFor("CDKPanel(Clone)");

            game.Touch("type obj_CDKInput 1234567890123456789");
            game.Touch("click onClick_OkBtn");
            // A code the server does not know is refused with a warning.
            game.WaitFor("label_Content  \"The code is not valid\"");
            game.Touch("click WarnPage/BtnGridObj/Btn1");

            // The warning took the popup's place: the code view is opened again.
            game.Touch("click onclick_cdkBtn");
            game.Touch("type obj_CDKInput 1000000000000000101");
            game.Touch("click onClick_OkBtn");
            // Code ...101 gives 50 diamonds, raising 1000 to 1050.
            game.WaitFor("label_Diamond  \"1050\"");
            game.Touch("type obj_CDKInput 1000000000000000102");
            game.Touch("click onClick_OkBtn");
            // Code ...102 gives 5000 money, raising 50000 to 55000.
            game.WaitFor("label_Money  \"55000\"");

            game.Touch("type obj_CDKInput 1000000000000000101");
            game.Touch("click onClick_OkBtn");
            // Entering a used code again is refused, and the diamonds stay at 1050, so its prize
            // was given once.
            game.WaitFor("label_Content  \"This code has already been used\"");
            Assert.Equal(1050u, game.m_server.m_player.m_dwDiamond);
        }
    }

    [Fact]
    public void DiamondShopOrdersBothPayGoodsThroughThePlatformWhichLeavesThemUnpaidAndShowsTheVipLevels()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            game.Touch("click onclick_Market");
            game.Touch("click onclick_BuyDiamond");
            game.WaitFor("label_ItemName  \"60 diamonds\"");
            game.WaitFor("label_NeedMoney  \"Recharge 100 more to reach VIP 1\"");

            game.Touch("click 0/obj_GetBtn");
            game.Touch("click 1/obj_GetBtn");
            string szScreen = game.WaitFor("MarketUIPanel(Clone)");
            // Each GetBtn creates a server order that stays unpaid. m_dicUnpaidOrders maps each
            // order to its goods, 11 and 12.
            Assert.Equal(new ushort[] { 11, 12 }, game.m_server.m_player.m_dicUnpaidOrders.Values.OrderBy(t => t).ToArray());
            // Unpaid: no goods are delivered and the diamonds stay as they were.
            Assert.Contains("label_Diamond  \"1000\"", szScreen);
            Assert.DoesNotContain("RewardPanel(Clone)", szScreen);
            Assert.Equal(1000u, game.m_server.m_player.m_dwDiamond);

            game.Touch("click btn_VIP");
            // The VIP view lists levels up to VIP15 and hides the goods list.
            szScreen = game.WaitFor("label_RootVIP  \"VIP15\"");
            Assert.DoesNotContain("label_ItemName", szScreen);
        }
    }

    [Fact]
    public void AnOrderTheServerIsToldIsPaidDeliversItsDiamondsAndRaisesTheVipLevelOnce()
    {
        using (GameSession game = new GameSession())
        {
            game.SignIn();
            // OrderThirty returns the serial of an order the server holds as unpaid.
            // ConfirmPayment later settles that order by its serial.
            string szSerial = game.OrderThirty();
            PlayerState player = game.m_server.m_player;

            // The platform's report that the order is paid: 300 diamonds for 30 RMB, VIP 1 at 10.
            Assert.True(game.m_server.ConfirmPayment(szSerial));
            string szScreen = game.WaitFor("label_VipLevel  \"1\"");
            Assert.Contains("RewardPanel(Clone)", szScreen);
            game.WaitFor("label_Diamond  \"1300\"");
            // m_dwRMB records the 30 paid as 3000.
            Assert.Equal(3000u, player.m_dwRMB);
            Assert.Equal(1, player.m_byVIP);

            // Paid once: the serial is no longer an open order.
            Assert.False(game.m_server.ConfirmPayment(szSerial));
            Assert.Equal(1300u, player.m_dwDiamond);
        }
    }
}
