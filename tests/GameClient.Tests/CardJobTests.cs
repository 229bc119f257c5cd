/*
 * Drives the card screens through a GameSession and checks both the rendered screen text and the
 * server's PlayerState after each job: the bag's sorting and sell mode, intensify, selling, level
 * up and its two refusal paths, PvE and PvP line-up editing, the card book, star-up and equipment
 * upgrades. Every test signs in first, and most go through OpenBag, so each later touch starts
 * from the bag's own screen. Touch sends a click, drag or type command. WaitFor returns the screen
 * once the given text appears. Assertions then read the server's player directly, so they prove
 * what the server recorded and not only what the client drew.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The card jobs from the start component through the game-server stand-in: the card bag, the
/// card book, selling, the card detail with its intensify and star-up panels, level up, the
/// star-up effect, the equipment upgrade and the line-up editing. The start player owns the three
/// cards of line-up 0 and two spare ones at their top level (bag positions 3 and 4).
/// </summary>
public class CardJobTests
{
    /// <summary>Signs in and opens the card bag.</summary>
    private static string OpenBag(GameSession game)
    {
        // Signing in must come first: the bag button only exists on the main screen that sign-in
        // leads to.
        game.SignIn();
        game.Touch("click onclick_Card");
        // Waiting on the bag's sort label means the caller's next touch lands on a loaded bag and
        // not on the main screen.
        return game.WaitFor("CardBagPanel(Clone)/label_NowSort");
    }

    /// <summary>From the bag, opens the card detail of a cell.</summary>
    private static string OpenDetail(GameSession game, int iCell, string szName)
    {
        // The grid cell is named by its position in the bag's current sort order, so the same
        // index can open a different card after a re-sort.
        game.Touch("click Grid/" + iCell);
        // The name check proves the right card opened: WaitFor keeps waiting until the detail
        // panel shows exactly that card name.
        return game.WaitFor("CardDetail(Clone)/label_CardName  \"" + szName + "\"");
    }

    [Fact]
    public void CardBagSortsAndInSellModeKeepsLineUpCardsBack()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = OpenBag(game);
            // In the start order, cell 0 holds General 1001 and cell 4 holds General 1002. These
            // are the line-up card at bag position 0 and the spare at position 4.
            Assert.Contains("Grid/0/label_CardName  \"General 1001\"", szScreen);
            Assert.Contains("Grid/4/label_CardName  \"General 1002\"", szScreen);

            // Line-up cards first, then by rarity or level: the level-1 line-up cards stay before
            // the spare level-30 ones.
            game.Touch("click onclick_Sortxiyoudu");
            szScreen = game.WaitFor("label_NowSort  \"Rarity\"");
            // Cell 2 still holds General 1003 after both re-sorts. This shows the line-up cards
            // keep the first three cells whichever key is chosen.
            Assert.Contains("Grid/2/label_CardName  \"General 1003\"", szScreen);
            game.Touch("click onclick_SortLV");
            szScreen = game.WaitFor("label_NowSort  \"Level\"");
            Assert.Contains("Grid/2/label_CardName  \"General 1003\"", szScreen);

            // Sell mode: a card in the line-up is not offered for sale.
            game.Touch("click onclick_SellBtn");
            game.WaitFor("obj_SellButtomBtns");
            // Cell 0 is a line-up card, so tapping it in sell mode must open no SellConfirm popup.
            game.Touch("click Grid/0");
            Assert.DoesNotContain("SellConfirm(Clone)", game.Screen());
            // Leaving sell mode brings the normal bottom buttons back, including the sell button
            // the other tests press.
            game.Touch("click onclick_BackBtn");
            game.WaitFor("obj_NormalButtomBtns/onclick_SellBtn");
        }
    }

    [Fact]
    public void CardDetailIntensifiesTwoCards()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            OpenDetail(game, 0, "General 1001");
            game.Touch("click onclick_intensifyBtn");
            // The label reads intensify steps done over the maximum, starting at 0 of 3.
            game.WaitFor("label_MaxIntensify  \"0/3\"");
            game.Touch("click obj_CardIntensifyBtn");
            game.WaitFor("label_CardIntensify  \"+1\"");
            game.WaitFor("label_MaxIntensify  \"1/3\"");
            game.Touch("click onclick_backBtn");
            // Two backs are needed: the first leaves the intensify panel and the second leaves the
            // card detail for the bag.
            game.Touch("click onclick_backBtn");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");

            OpenDetail(game, 1, "General 1002");
            game.Touch("click onclick_intensifyBtn");
            game.Touch("click obj_CardIntensifyBtn");
            game.WaitFor("label_MaxIntensify  \"1/3\"");

            PlayerState player = game.m_server.m_player;
            // After both intensifies the server holds 500 soul points and no item 300003, so both
            // steps drew on these stocks.
            Assert.Equal(500u, player.m_dwSoulPoint);
            Assert.Equal(0, player.ItemCount(300003));
            // Bag cell 1 maps to m_lstCards[1], General 1002, which has reached intensify 1.
            Assert.Equal(1, player.m_lstCards[1].m_Stream.OptionPart.m_byIntensify);
        }
    }

    [Fact]
    public void SellTwoCardsForMoneyAndSoulItems()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            game.Touch("click onclick_SellBtn");
            // Cell 3 is a spare, so the sale is offered and its confirm popup shows the price.
            game.Touch("click Grid/3");
            // Three stars, level 30: 300 + 300 money, 30 soul points.
            game.WaitFor("label_MoneyPoint  \"600\"");
            game.Touch("click onclick_SellBtn");
            // After the first sale the bag closes up: General 1002, once in cell 4, now sits in
            // cell 3.
            game.WaitFor("Grid/3/label_CardName  \"General 1002\"");
            game.Touch("click Grid/3");
            game.WaitFor("SellConfirm(Clone)/label_MoneyPoint");
            game.Touch("click onclick_SellBtn");
            // 51200 is the 50000 starting money plus 600 for each of the two three-star level-30
            // spares.
            string szScreen = game.WaitFor("label_Money  \"51200\"");
            // No cell 3 is left because only the three line-up cards remain.
            Assert.DoesNotContain("Grid/3/", szScreen);

            PlayerState player = game.m_server.m_player;
            // Five cards less the two sold leaves three.
            Assert.Equal(3, player.m_lstCards.Count);
            Assert.Equal(2560u, player.m_dwSoulPoint);
            // The soul items from both sales arrive as item 200001: 30 of them.
            Assert.Equal(30, player.ItemCount(200001));
        }
    }

    [Fact]
    public void LevelUpFeedsExpAndAttributeItemsToTwoCards()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            OpenDetail(game, 0, "General 1001");
            game.Touch("click onclick_levelupBtn");
            // The first feed of a level-1 card costs 320 money.
            game.WaitFor("label_NeedMoney  \"320\"");
            // 500 exp: three stars reach level 5; the next feed costs more.
            game.Touch("click LevelUpItemIcon(Clone)#1");
            // Item icon #1 is the 500-exp item, and one use takes a three-star card from level 1
            // to 5.
            game.WaitFor("label_CardLevel  \"5\"");
            // At level 5 the next feed costs 400, which the money total below depends on.
            game.WaitFor("label_NeedMoney  \"400\"");
            game.Touch("click LevelUpItemIcon(Clone)#2");
            // Icon #2 is an attribute item: the attack shown reaches 1080 while the card's
            // appended attack value becomes 20.
            game.WaitFor("label_attack  \"1080\"");
            game.Touch("click btn_Back");
            game.Touch("click onclick_backBtn");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");

            OpenDetail(game, 1, "General 1002");
            game.Touch("click onclick_levelupBtn");
            // The second card starts at level 1, so its feed is again priced at 320.
            game.WaitFor("label_CardLevel  \"1\"");
            game.Touch("click LevelUpItemIcon(Clone)#1");
            game.WaitFor("label_CardLevel  \"5\"");

            PlayerState player = game.m_server.m_player;
            // The three feeds cost 320 + 400 + 320, so 48960 of the 50000 remains.
            Assert.Equal(50000u - 320 - 400 - 320, player.m_dwMoney);
            // Item 500001 started at 3 (see the refusal test), and two exp feeds leave 1.
            Assert.Equal(1, player.ItemCount(500001));
            Assert.Equal(2, player.ItemCount(500002));
            Assert.Equal(20, player.m_lstCards[0].m_Stream.OptionPart.m_wAttackAppendAttrValue);
        }
    }

    [Fact]
    public void LevelUpWithTheServersMoneyGoneIsRefusedWithAWarning()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            OpenDetail(game, 0, "General 1001");
            game.Touch("click onclick_levelupBtn");
            game.WaitFor("label_NeedMoney  \"320\"");
            // Spent elsewhere: the server's count is the one that holds.
            game.m_server.m_player.m_dwMoney = 100;
            game.Touch("click LevelUpItemIcon(Clone)#1");
            game.WaitFor("label_Content  \"Not enough silver\"");
            // A server refusal changes nothing: the level stays 1, the exp stays 0 and all three
            // exp items are kept.
            Assert.Contains("label_CardLevel  \"1\"", game.Screen());
            Assert.Equal(0u, game.m_server.m_player.m_lstCards[0].m_Stream.OptionPart.m_dwCardExp);
            Assert.Equal(3, game.m_server.m_player.ItemCount(500001));
        }
    }

    [Fact]
    public void LevelUpWithTooLittleMoneyIsRefusedBeforeItIsSent()
    {
        // Here the money is cut before sign-in, so the client already knows it is short. It
        // refuses with its longer message, and nothing reaches the server.
        using (GameSession game = new GameSession(server => server.m_player.m_dwMoney = 100))
        {
            OpenBag(game);
            OpenDetail(game, 0, "General 1001");
            game.Touch("click onclick_levelupBtn");
            game.WaitFor("label_NeedMoney  \"320\"");
            game.Touch("click LevelUpItemIcon(Clone)#1");
            game.WaitFor("label_Content  \"Not enough silver to feed the card.\"");
            // The item count staying at 3 shows no feed was sent.
            Assert.Equal(3, game.m_server.m_player.ItemCount(500001));
        }
    }

    [Fact]
    public void LineUpEditingPutsTwoCardsInALineUpAndResetsIt()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            game.Touch("click onclick_FormationBtn");
            // Three slots a line-up are stored one after another in m_arrPVEBattleArray: line-up 0
            // at indices 0 to 2, line-up 1 at 3 to 5, line-up 2 from 6.
            game.WaitFor("PVELineUpPanel(Clone)/obj_ScrollView/Grid/Line1/obj_pos0");
            // Line-up 1, slot 0: the bag opens to pick a card.
            game.Touch("click obj_pos0#2");
            // Picking a slot opens the bag in a pick mode, whose cells 3 and 4 are the spare
            // cards.
            game.WaitFor("CardBagPanel(Clone)/obj_ScrollView/Grid/3");
            game.Touch("click Grid/3");
            game.WaitFor("Grid/Line1/obj_pos0/obj_CardParent0");
            game.Touch("click obj_pos1#2");
            game.WaitFor("CardBagPanel(Clone)/obj_ScrollView/Grid/4");
            game.Touch("click Grid/4");
            game.WaitFor("Grid/Line1/obj_pos1/obj_CardParent1");
            PlayerState player = game.m_server.m_player;
            // Line-up 0 keeps cards 0, 1 and 2, the spares 3 and 4 fill line-up 1's first two
            // slots, and 0xFFFF marks its empty third slot.
            Assert.Equal(new ushort[] { 0, 1, 2, 3, 4, 0xFFFF }, player.m_arrPVEBattleArray.Take(6));

            // Line-up 1 to the centre, then clear it.
            game.Touch("drag 540 960 340 960");
            game.WaitFor("PVELineUpPanel(Clone)/obj_Clear");
            game.Touch("click obj_Clear");
            // The back button can appear before the cleared line-up is redrawn. The loop below
            // re-reads the screen up to 20 times until Line1's card is gone.
            string szScreen = game.WaitFor("PVELineUpPanel(Clone)/btn_back");
            for (int i = 0; i < 20 && szScreen.Contains("Line1/obj_pos0/obj_CardParent0"); i++)
            {
                szScreen = game.Screen();
            }
            Assert.DoesNotContain("Line1/obj_pos0/obj_CardParent0", szScreen);
            // Clearing acts only on the centred line-up: line-up 0 still shows its first card.
            Assert.Contains("Line0/obj_pos0/obj_CardParent0", szScreen);
            // All three of line-up 1's slots are back to 0xFFFF, and line-up 0 is unchanged.
            Assert.Equal(new ushort[] { 0, 1, 2, 0xFFFF, 0xFFFF, 0xFFFF }, player.m_arrPVEBattleArray.Take(6));

            game.Touch("click btn_back");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");
        }
    }

    [Fact]
    public void CardBookShowsEveryCardAndOpensTheirDetails()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            game.Touch("click onclick_BookBtn");
            // The book lists every card, including General 1006, though the player owns only five.
            string szScreen = game.WaitFor("CardBookPanel(Clone)");
            Assert.Contains("label_description  \"General 1006\"", szScreen);
            // Book entries are LevelUpItemIcon instances, so #5 here is the book's fifth card,
            // General 1005.
            game.Touch("click LevelUpItemIcon(Clone)#5");
            szScreen = game.WaitFor("CardDetail(Clone)/label_CardName  \"General 1005\"");
            // A detail opened from the book shows no intensify parts, unlike one opened from the
            // bag.
            Assert.DoesNotContain("CardDetail(Clone)/obj_Intensify/", szScreen);
            game.Touch("click onclick_backBtn");
            game.WaitFor("CardBookPanel(Clone)");
            game.Touch("click LevelUpItemIcon(Clone)#2");
            game.WaitFor("CardDetail(Clone)/label_CardName  \"General 1002\"");
        }
    }

    [Fact]
    public void StarUpTurnsTwoTopLevelCardsIntoTheirNextCards()
    {
        using (GameSession game = new GameSession())
        {
            OpenBag(game);
            OpenDetail(game, 3, "General 1001");
            game.Touch("click onclick_rankupBtn");
            // The panel shows the card at 30/30, the top level that star-up requires.
            game.WaitFor("label_cardLv  \"[ffffff]30/30[-]\"");
            game.Touch("click obj_starUpBtn");
            // The star-up effect holds the screen until StarUpBack is tapped.
            game.WaitFor("StarUpEffect(Clone)/StarUpBack");
            game.Touch("click StarUpBack");
            // After the effect the same detail now shows General 1004, the next card after 1001.
            game.WaitFor("CardDetail(Clone)/label_CardName  \"General 1004\"");
            game.Touch("click onclick_backBtn");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");

            OpenDetail(game, 4, "General 1002");
            game.Touch("click onclick_rankupBtn");
            game.Touch("click obj_starUpBtn");
            game.WaitFor("StarUpEffect(Clone)/StarUpBack");
            game.Touch("click StarUpBack");
            game.WaitFor("CardDetail(Clone)/label_CardName  \"General 1005\"");

            PlayerState player = game.m_server.m_player;
            // The five cards keep their list order, with positions 3 and 4 replaced by 1004 and
            // 1005. So star-up changes a card's code where it stands.
            Assert.Equal(new uint[] { 1001, 1002, 1003, 1004, 1005 }, player.m_lstCards.Select(t => t.m_Stream.ItemPart.dwCode));
            // One item 300001 remains after both star-ups.
            Assert.Equal(1, player.ItemCount(300001));
            // The two star-ups together cost 400 money.
            Assert.Equal(50000u - 400, player.m_dwMoney);
        }
    }

    [Fact]
    public void EquipmentUpgradeOnTwoCardsUntilThePvPPointsRunOut()
    {
        using (GameSession game = new GameSession())
        {
            // The spare cards' pieces are level 0; a level-10 player may raise them up to 10.
            OpenBag(game);
            OpenDetail(game, 3, "General 1001");
            game.Touch("click onclick_equipBtn");
            // The player starts with 20 PvP points, and each equipment upgrade below costs 10.
            game.WaitFor("CardEquipPanel(Clone)/label_PVPPoint  \"20\"");
            game.Touch("click obj_EquipUpBtn#1");
            string szScreen = game.WaitFor("label_PVPPoint  \"10\"");
            // Button #1 raises the first piece, EquipStream[0], from level 0 to 1.
            Assert.Contains("label_EquipLv  \"1\"", szScreen);
            game.Touch("click btn_Back");
            game.Touch("click onclick_backBtn");
            game.WaitFor("CardBagPanel(Clone)/label_NowSort");

            OpenDetail(game, 4, "General 1002");
            game.Touch("click onclick_equipBtn");
            // The points are shared across cards: the second card's panel opens with the 10 left.
            game.WaitFor("CardEquipPanel(Clone)/label_PVPPoint  \"10\"");
            game.Touch("click obj_EquipUpBtn#2");
            game.WaitFor("label_PVPPoint  \"0\"");
            game.Touch("click obj_EquipUpBtn#1");
            // At 0 points the upgrade is refused, which leaves the first piece of this card at
            // level 0.
            game.WaitFor("label_Content  \"Not enough PvP points.\"");

            PlayerState player = game.m_server.m_player;
            // Each card's upgraded piece matches the button pressed: #1 to EquipStream[0], #2 to
            // EquipStream[1].
            Assert.Equal(1, player.m_lstCards[3].m_Stream.EquipStream[0].OptionPart.m_byCurrBaptizeValue);
            Assert.Equal(1, player.m_lstCards[4].m_Stream.EquipStream[1].OptionPart.m_byCurrBaptizeValue);
            Assert.Equal(0, player.m_lstCards[4].m_Stream.EquipStream[0].OptionPart.m_byCurrBaptizeValue);
        }
    }

    [Fact]
    public void PvPLineUpEditingFromTheEnemyListSavesACardAndGoesBack()
    {
        using (GameSession game = new GameSession())
        {
            // The bag has never been opened: the slot pick loads the card list itself.
            game.SignIn();
            game.Touch("click onclick_PVP");
            game.WaitFor("SelectPVPEnemyPanel(Clone)/btn_LineUp");
            game.Touch("click btn_LineUp");
            game.WaitFor("PVELineUpPanel(Clone)/obj_ScrollView/Grid/Line2/obj_pos0");
            // The #3 match is the obj_pos0 of Line2, the PvP line-up.
            game.Touch("click obj_pos0#3");
            game.WaitFor("CardBagPanel(Clone)/obj_ScrollView/Grid/3");
            game.Touch("click Grid/3");
            game.WaitFor("Grid/Line2/obj_pos0/obj_CardParent0");
            // Line2's first slot is index 6 of m_arrPVEBattleArray, and it now holds spare card 3.
            Assert.Equal(3, game.m_server.m_player.m_arrPVEBattleArray[6]);
            game.Touch("click btn_back");
            // Going back returns to the enemy list it came from, not to the bag.
            game.WaitFor("SelectPVPEnemyPanel(Clone)/btn_LineUp");
        }
    }
}
