/*
 * Drives the dress, partner, draw, shop and glory-shop pages through Program.Run clicks and typed
 * commands, then reads the outcome back from ContextMgr's contexts and DBMgr's rows. ItemUtil.Add
 * and direct setters on the UI context put the stock in place after Play.Start, so each test
 * begins from a known amount. Several tests repeat an action and assert again, which checks that a
 * second confirm or tap spends and changes nothing.
 */
using Xunit;
using SolbeTro;
using UnityEngine;

namespace Game.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void ADressIsUnlockedWornAndUpgradedWithPiecesAndGold()
        {
            Play.Start();
            // Item 11001 unlocks dress row 1 at level 1, and the ten of item 111001 added next go
            // to the upgrade click that takes the dress to level 2 and lowers gold.
            ItemUtil.Add(11001, 1);
            Assert.Equal("1", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            ItemUtil.Add(111001, 10);
            Program.Run("command UI.SetPage DressUI");
            Program.Run("click Canvas/DressUI/Dress/Items/Item0");
            // RoleDress holds one pipe-separated string per entry; wearing the first dress sets
            // its first field to 1, and taking it off below sets it back to 0.
            Assert.Equal("1|0|0|0", DBMgr.Instance.GetPublicInfo("RoleDress")[0]);
            Program.Run("click Canvas/DressUI/Dress/Items/Item0/UpButton");
            Assert.Equal("2", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            // Only a drop is checked, not an amount, measured against the new player's 1000
            // starting gold.
            Assert.True(ContextMgr.Instance.UI.Gold < 1000);
            Program.Run("click Canvas/DressUI/Dress/Items/Item0/TakeOffButton");
            Assert.Equal("0|0|0|0", DBMgr.Instance.GetPublicInfo("RoleDress")[0]);
            Play.NoErrors();
        }

        [Fact]
        public void AnUpgradeConfirmedWithUniversalPiecesIsPaidOnce()
        {
            Play.Start();
            ItemUtil.Add(11001, 1);
            // The pieces are set straight on the context; the upgrade asks for a confirm in Win3,
            // and only the SureButton click raises the level.
            ContextMgr.Instance.UI.DressPieceCount = 3000;
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DressButton");
            Program.Run("click Canvas/DressUI/Dress/Items/Item0/UpButton");
            Program.Run("click Canvas/Win3/SureButton");
            Assert.Equal("2", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            // Pieces and gold are captured after the first confirm, so a second tap on the same
            // SureButton can be shown to leave both unchanged and the level still at 2.
            int pieces = ContextMgr.Instance.UI.DressPieceCount, gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/Win3/SureButton");
            Assert.Equal("2", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            Assert.Equal(pieces, ContextMgr.Instance.UI.DressPieceCount);
            Assert.Equal(gold, ContextMgr.Instance.UI.Gold);
            Play.NoErrors();
        }

        [Fact]
        public void APartnerIsUnlockedWithPiecesAndEquipped()
        {
            Play.Start();
            Program.Run("command UI.SetPage PartnerUI");
            Program.Run("click Canvas/PartnerUI/Partner/Content/Item0");
            // Clicking a partner that is still locked leaves Partner at 0; after item 21001 sets
            // PartnerLevel's first entry to 1, the same click equips partner 21001.
            Assert.Equal(0, ContextMgr.Instance.UI.Partner);
            ItemUtil.Add(21001, 1);
            Assert.Equal("1", DBMgr.Instance.GetPublicInfo("PartnerLevel")[0]);
            Program.Run("click Canvas/PartnerUI/Partner/Content/Item0");
            Assert.Equal(21001, ContextMgr.Instance.UI.Partner);
            Play.NoErrors();
        }

        [Fact]
        public void UnlockingADressCostsItsFirstLevelRow()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DressButton");
            Program.Run("click Canvas/DressUI/Dress/Items/Item0/UpButton");
            // With no pieces the click keeps the dress at level 0 and the message window Win0
            // shows the refusal text.
            Assert.Equal("0", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            Assert.Equal("碎片不足！", Program.Show("Canvas/Win0/Text"));
            ItemUtil.Add(111001, 5);
            // The page is left and opened again before the retry; the unlock then takes the five
            // pieces and 50 gold, 1000 down to 950.
            Program.Run("click Canvas/DressUI/Dress/BackButton");
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DressButton");
            Program.Run("click Canvas/DressUI/Dress/Items/Item0/UpButton");
            Assert.Equal("1", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            Assert.Equal(950, ContextMgr.Instance.UI.Gold);
            Play.NoErrors();
        }

        [Fact]
        public void ADressAndAPartnerAtTheirLastLevelShowNoUpgradeButton()
        {
            string folder = Play.Start();
            // Dress row 1 and partner entry 1 are saved at level 6 and the game is launched again
            // on the same folder, so the pages are built from the saved levels; Item1's button
            // staying shown proves the hiding is decided per row.
            DBMgr.Instance.SaveValue("DressList", "Level", 1, "6");
            DBMgr.Instance.SavePublicInfo("PartnerLevel", 1, "6");
            Play.Start(folder);
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DressButton");
            Assert.Equal("hidden", Program.Show("Canvas/DressUI/Dress/Items/Item0/UpButton"));
            Assert.Equal("shown", Program.Show("Canvas/DressUI/Dress/Items/Item1/UpButton"));
            Assert.Equal("hidden", Program.Show("Canvas/DressUI/Dress/Items/Item9/UpButton"));
            Program.Run("command UI.SetPage PartnerUI");
            Assert.Equal("hidden", Program.Show("Canvas/PartnerUI/Partner/Content/Item0/UpButton"));
            Play.NoErrors();
        }

        [Fact]
        public void TheLuckListShowsOnlyWithLuckEnough()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DiceButton");
            // At the new player's luck this click leaves the luck list hidden; once Luck is set to
            // 100 the same click shows LuckitemList in place of ItemList.
            Program.Run("click Canvas/DressDiceUI/DiceDress/LuckButton");
            Assert.Equal("hidden", Program.Show("Canvas/DressDiceUI/DiceDress/LuckitemList"));
            ContextMgr.Instance.UI.Luck = 100;
            Program.Run("click Canvas/DressDiceUI/DiceDress/LuckButton");
            Assert.Equal("shown", Program.Show("Canvas/DressDiceUI/DiceDress/LuckitemList"));
            Assert.Equal("hidden", Program.Show("Canvas/DressDiceUI/DiceDress/ItemList"));
            // Buying the first luck item spends all 100 luck and stores False in DiceData row 1's
            // IsFirst field.
            Program.Run("click Canvas/DressDiceUI/DiceDress/LuckitemList/Item0/BuyButton");
            Assert.Equal(0, ContextMgr.Instance.UI.Luck);
            Assert.Equal("False", DBMgr.Instance.GetUserDic("DiceData")[1]["IsFirst"]);
            Play.NoErrors();
        }

        [Fact]
        public void TheFirstDressDrawIsFreeAndGivesItsFirstItem()
        {
            Play.Start();
            DBMgr.Instance.SaveGameInfo("IsGuideOver", "1");
            Program.Run("command UI.SetPage DressDiceUI");
            // The first buy on the draw page stores IsFirst as False for DiceData row 1, unlocks
            // dress row 1 at level 1 and opens the Win2 award window.
            Program.Run("click Canvas/DressDiceUI/DiceDress/ItemList/Item0/BuyButton");
            Assert.Equal("False", DBMgr.Instance.GetUserDic("DiceData")[1]["IsFirst"]);
            Assert.Equal("1", DBMgr.Instance.GetUserDic("DressList")[1]["Level"]);
            Assert.Equal("shown", Program.Show("Canvas/Win2"));
            // The award overlay takes taps while it shows, so it is waited out before the close
            // click on Win2.
            Play.AwardsGone();
            Program.Run("click Canvas/Win2/CloseButton");
            Assert.Equal("hidden", Program.Show("Canvas/Win2"));
            Play.NoErrors();
        }

        [Fact]
        public void TheShopListsATabsPacksAndItsBuyButtonIsRefusedUnpaid()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/LeftPanel/ShopButton");
            Program.Run("click Canvas/Shop/Panel/Tab1");
            // Tab1 fills shopItems; after the buy click on the first pack, ShopModel must still
            // report that pack id as not bought.
            Assert.NotEmpty(ContextMgr.Instance.Shop.shopItems);
            Program.Run("click Canvas/Shop/Panel/List/Item0/BuyButton");
            Assert.False(ShopModel.IsBought(ContextMgr.Instance.Shop.shopItems[0].giftPackId.ToString()));
            Play.NoErrors();
        }

        [Fact]
        public void TheGloryShopSellsTheDaysItemForGlory()
        {
            Play.Start();
            ContextMgr.Instance.UI.Glory = 100;
            Program.Run("command UI.SetPage GloryShopUI");
            // The first day item is read before buying so its cost and id can be checked: with 100
            // glory and a cost of 30, glory ends at 70, the GloryShopDay row's state becomes 1 and
            // the item's button hides.
            var item = ContextMgr.Instance.GloryShop.DayItems[0];
            Program.Run("click Canvas/GloryShopUI/GloryShop/DayItems/Item0/BuyButton");
            Assert.Equal(100 - item.cost, ContextMgr.Instance.UI.Glory);
            Assert.Equal("1", DBMgr.Instance.GetConfigDic("GloryShopDay")[item.id]["state"]);
            Assert.Equal("hidden", Program.Show("Canvas/GloryShopUI/GloryShop/DayItems/Item0/BuyButton"));
            int glory = ContextMgr.Instance.UI.Glory;
            var week = ContextMgr.Instance.GloryShop.weekItem;
            Program.Run("click Canvas/GloryShopUI/GloryShop/WeekItem/BuyButton");
            // The week item's price may be more than what is left, so the expected glory is either
            // glory minus cost or unchanged; 60 left and a cost of 80 keeps 60.
            Assert.Equal(week.cost <= glory ? glory - week.cost : glory, ContextMgr.Instance.UI.Glory);
            Play.NoErrors();
        }
    }
}
