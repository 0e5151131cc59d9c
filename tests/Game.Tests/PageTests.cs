/*
 * Walks the main page's navigation and side features: page switching and back buttons, the
 * settings window, the role carousel and role upgrades, mode buttons that wait on passed levels,
 * the level select, the stamina shop, exchange codes, gift packs and the guide steps that start
 * from the level select. Input goes through Program.Run paths under Canvas, and results are read
 * back from ContextMgr, RoleModel, GlobalVarMgr and DBMgr. Levels count as passed once their
 * AllLevelData rows are saved as 3, either directly or by Play.Start's levelsPassed, which
 * launches again on the same folder so the main page is built from those rows.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using SolbeTro;
using Slash.Unity.DataBind.Core.Presentation;

namespace Game.Tests
{
    public class PageTests
    {
        [Fact]
        public void PagesOpenFromTheMainPageAndTheirBackButtonsReturn()
        {
            Play.Start();
            // Opening a page hides MainUI instead of layering over it, and the back button sets
            // UI.Page to MainUI again.
            Program.Run("click Canvas/MainUI/Main/BottomPanel/RoleButton");
            Assert.Equal("shown", Program.Show("Canvas/RoleUI"));
            Assert.Equal("hidden", Program.Show("Canvas/MainUI"));
            Program.Run("click Canvas/RoleUI/Role/BackButton");
            Assert.Equal("MainUI", ContextMgr.Instance.UI.Page);
            Program.Run("click Canvas/MainUI/Main/BottomPanel/DiceButton");
            // A page reached through a tab goes back to the page holding the tab, DressDiceUI, not
            // to MainUI.
            Program.Run("click Canvas/DressDiceUI/Tabs/PartnerTab");
            Assert.Equal("PartnerDiceUI", ContextMgr.Instance.UI.Page);
            Program.Run("click Canvas/PartnerDiceUI/DicePartner/BackButton");
            Assert.Equal("DressDiceUI", ContextMgr.Instance.UI.Page);
            Play.NoErrors();
        }

        [Fact]
        public void AVolumeSetByItsSliderIsSavedMoreGamesGoesToTheDeviceAndAboutShowsItsPanel()
        {
            string folder = Play.Start();
            Assert.Equal("hidden", Program.Show("Canvas/GameSetting"));
            Program.Run("click Canvas/MainUI/Main/BottomPanel/SettingButton");
            // Typing into the slider sets its value; the Gameyinyue game-info row stores it as the
            // text 0.3, and the launch on the same folder reads it back into the slider as 0.3f.
            Program.Run("type Canvas/GameSetting/Win/MusicSlider 0.3");
            Assert.Equal("0.3", DBMgr.Instance.GetGameInfo("Gameyinyue"));
            Play.Start(folder);
            Program.Run("click Canvas/MainUI/Main/BottomPanel/SettingButton");
            Assert.Equal(0.3f, Scenes.Find("Canvas/GameSetting/Win/MusicSlider").GetComponent<UnityEngine.UI.Slider>().value);
            ((GameSettingContext)Scenes.Find("Canvas/GameSetting").GetComponent<ContextHolder>().Context).MoreGame();
            // MoreGame is called on the settings context directly, not by a click; one frame later
            // the device bridge has recorded a call named more.
            Engine.Frames(1);
            Assert.Contains("more", AndroidJavaObject.calls);
            // BtnAbout is hidden on the settings window, so the about window is opened through its
            // UIWindow component instead, and one frame is run before its panels are checked.
            Assert.Equal("hidden", Program.Show("Canvas/GameSetting/Win/BtnNode/BtnAbout"));
            Scenes.Find("Canvas/GameAbout").GetComponent<Devdog.InventorySystem.UI.UIWindow>().Show();
            Engine.Frames(1);
            Assert.Equal("shown", Program.Show("Canvas/GameAbout/Win/PanelTongQu"));
            Assert.Equal("hidden", Program.Show("Canvas/GameAbout/Win/Panel"));
            Program.Run("click Canvas/GameSetting/Win/CloseButton");
            Assert.Equal("hidden", Program.Show("Canvas/GameSetting"));
            Play.NoErrors();
        }

        [Fact]
        public void TheCarouselTurnsAndARoleIsBoughtWithGems()
        {
            Play.Start();
            // The carousel wraps round: from role 1, right gives 2, and two lefts go 2 to 1 to 5.
            Program.Run("click Canvas/MainUI/Main/RightButton");
            Assert.Equal(2, RoleModel.Instance.CurRoleId);
            Program.Run("click Canvas/MainUI/Main/LeftButton");
            Program.Run("click Canvas/MainUI/Main/LeftButton");
            Assert.Equal(5, RoleModel.Instance.CurRoleId);
            Program.Run("click Canvas/MainUI/Main/RightButton");
            Program.Run("click Canvas/MainUI/Main/RightButton");
            // Two more rights go 5 to 1 to 2, so role 2 is bought; 500 gems ending at 400 means it
            // costs 100, and RoleLevel entry 2 becomes 1.
            ContextMgr.Instance.UI.Gem = 500;
            Program.Run("click Canvas/MainUI/Main/BuyButton");
            Assert.Equal(400, ContextMgr.Instance.UI.Gem);
            Assert.Equal("1", DBMgr.Instance.GetPublicInfoDict("RoleLevel")[2]);
            Play.NoErrors();
        }

        [Fact]
        public void TooFewGemsForARoleOfferTheGemPack()
        {
            Play.Start();
            // With zero gems the buy for role 2 opens GiftPack14 instead of charging, and its
            // title comes from the bound value GiftPack14.title.
            ContextMgr.Instance.UI.Gem = 0;
            Program.Run("click Canvas/MainUI/Main/RightButton");
            Program.Run("click Canvas/MainUI/Main/BuyButton");
            Assert.Equal("shown", Program.Show("Canvas/GiftPack14"));
            Assert.Equal("钻石礼包", Program.Show("GiftPack14.title"));
            Play.NoErrors();
        }

        [Fact]
        public void TheRolePageUpgradesARoleWithGems()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gem = 500;
            Program.Run("command UI.SetPage RoleUI");
            // The upgrade acts on role 1, the new player's current role, taking RoleLevel entry 1
            // from 1 to 2 and spending some of the 500 gems.
            Program.Run("click Canvas/RoleUI/Role/UpButton");
            Assert.Equal("2", DBMgr.Instance.GetPublicInfoDict("RoleLevel")[1]);
            Assert.True(ContextMgr.Instance.UI.Gem < 500);
            Play.NoErrors();
        }

        [Fact]
        public void ARoleAtItsLastLevelShowsNoUpgradeButton()
        {
            string folder = Play.Start();
            // Role 1 is saved at level 5 and the game launched again; the button is hidden, and a
            // click on its path anyway leaves the level at 5.
            DBMgr.Instance.SavePublicInfo("RoleLevel", 1, "5");
            Play.Start(folder);
            Program.Run("click Canvas/MainUI/Main/BottomPanel/RoleButton");
            Assert.Equal("hidden", Program.Show("Canvas/RoleUI/Role/UpButton"));
            Program.Run("click Canvas/RoleUI/Role/UpButton");
            Assert.Equal("5", DBMgr.Instance.GetPublicInfoDict("RoleLevel")[1]);
            Play.NoErrors();
        }

        [Fact]
        public void TheModesOfEndlessAndTreasureHuntStayHiddenUntilTheirLevelsArePassed()
        {
            Play.Start();
            Assert.Equal("hidden", Program.Show("Canvas/MainUI/Main/RightPanel/btnwujin"));
            // For a new player btnwujin is hidden and clicking btnfindgem keeps the page on
            // MainUI.
            Program.Run("click Canvas/MainUI/Main/RightPanel/btnfindgem");
            Assert.Equal("MainUI", ContextMgr.Instance.UI.Page);
            // Ten passed levels makes Play.Start save AllLevelData rows 1 to 10 as 3 on a new
            // folder and launch again on it, after which btnfindgem is shown.
            Play.Start(null, 10);
            Assert.Equal("shown", Program.Show("Canvas/MainUI/Main/RightPanel/btnfindgem"));
        }

        [Fact]
        public void TheLevelSelectRefusesLockedLevelsAndPaysAPartAwardOnceItsTargetsAreMet()
        {
            Play.Start();
            int gem = ContextMgr.Instance.UI.Gem;
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Assert.Equal("hidden", Program.Show("Canvas/SelectLevelUI/SelectLevel/LevelItemsContent/Level3"));
            // Level 3 is hidden for a new player, and clicking it anyway leaves CurLevel at 1.
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/LevelItemsContent/Level3");
            Assert.Equal(1, ContextMgr.Instance.SelectLevel.CurLevel.Level);
            // Before any items are added the part award button leaves gems unchanged.
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/PartTargets/GetAwardButton");
            Assert.Equal(gem, ContextMgr.Instance.UI.Gem);
            // After ten of item 4040, twenty of 4000 and one of 1010 are added and the level
            // select is reopened, the same button pays 20 gems.
            ItemUtil.Add(4040, 10);
            ItemUtil.Add(4000, 20);
            ItemUtil.Add(1010, 1);
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/BackButton");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/PartTargets/GetAwardButton");
            // gem += 20 moves the expected value forward in place, so the next assertion checks
            // that a second click pays nothing more.
            Assert.Equal(gem += 20, ContextMgr.Instance.UI.Gem);
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/PartTargets/GetAwardButton");
            Assert.Equal(gem, ContextMgr.Instance.UI.Gem);
            Play.NoErrors();
        }

        [Fact]
        public void TheStaminaShopSellsStaminaForGems()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gem = 100;
            Program.Run("click Canvas/MainUI/Power/AddButton");
            Program.Run("click Canvas/UIManager/PowerShopMono/itemContent/PowerShopItem(Clone)/BuyButton");
            // The new player's 20 stamina plus the 5 bought from the first cloned PowerShopItem
            // under UIManager gives 25, and some of the 100 gems are spent.
            Assert.Equal(20 + 5, ContextMgr.Instance.UI.Power);
            Assert.True(ContextMgr.Instance.UI.Gem < 100);
            Play.NoErrors();
        }

        [Fact]
        public void TheExchangeCodeRefusesNothingTypedAndACodeThatWasNotIssued()
        {
            Play.Start();
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/MainUI/Main/LeftPanel/ExchangeCodeButton");
            Assert.Equal("hidden", Program.Show("Canvas/ExchangeCode/errorTf"));
            // The loop first tries an empty input, where null skips the typing, then a code in the
            // dashed shape; each must show errorTf, which hides again within 1.5 seconds.
            foreach (string code in new[] { null, "ABCD-1234-EFGH-5678" })
            {
                if (code != null) Program.Run("type Canvas/ExchangeCode/InputField " + code);
                Program.Run("click Canvas/ExchangeCode/SureButton");
                Assert.Equal("shown", Program.Show("Canvas/ExchangeCode/errorTf"));
                Engine.Wait(1.5f);
                Assert.Equal("hidden", Program.Show("Canvas/ExchangeCode/errorTf"));
            }
            // Neither try pays gold or stores anything under the ExchangeCodes row.
            Assert.Equal(gold, ContextMgr.Instance.UI.Gold);
            Assert.Equal("", DBMgr.Instance.GetGameInfo("ExchangeCodes"));
            Play.NoErrors();
        }

        [Fact]
        public void ALevelPickedOnTheLevelSelectIsTheOnePlayed()
        {
            Play.Start();
            // Saving levels 1 to 3 as passed opens level 2 for picking, and ToGo then sets
            // GlobalVarMgr.CurLevel to the picked level, 2.
            for (int level = 1; level <= 3; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/LevelItemsContent/Level2");
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo");
            Assert.Equal(2, GlobalVarMgr.CurLevel);
            Play.NoErrors();
        }

        [Fact]
        public void BuyingAGiftPackIsRefusedByTheDevice()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/LeftPanel/GiftButton2");
            Program.Run("click Canvas/GiftPack2/Panel/BuyButton");
            // The buy ends with the failure text in Win0, and ShopModel does not record pack 2 as
            // bought.
            Assert.Equal("购买失败", Program.Show("Canvas/Win0/Text"));
            Assert.False(ShopModel.IsBought("2"));
            Play.NoErrors();
        }

        [Fact]
        public void ThePartnerGuideStepGivesAPartnerAndEndsAtThePartnerPagesCloseButton()
        {
            Play.Start();
            // With levels 1 and 2 passed, opening the level select brings up GiftPack1 within
            // about four seconds; closing it lets the partner guide step show a second later.
            for (int level = 1; level <= 2; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Engine.Wait(4);
            Program.Run("click Canvas/GiftPack1/Panel/CloseButton");
            Engine.Wait(1);
            Assert.Equal("shown", Program.Show("Canvas/Guide/PartnerUI"));
            // The guide's button opens PartnerUI and gives partner 21001 at level 1; after it is
            // equipped, the partner page's close button returns to SelectLevelUI.
            Program.Run("click Canvas/Guide/PartnerUI/Button");
            Engine.Wait(1);
            Assert.Equal("PartnerUI", ContextMgr.Instance.UI.Page);
            Assert.Equal("1", DBMgr.Instance.GetPublicInfo("PartnerLevel")[0]);
            Program.Run("click Canvas/PartnerUI/Partner/Content/Item0");
            Assert.Equal(21001, ContextMgr.Instance.UI.Partner);
            Program.Run("click Canvas/PartnerUI/Partner/TopPanel/CloseBtn");
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
            Play.NoErrors();
        }

        [Fact]
        public void TheNewRoleGuideStepLendsTheFifthRoleForOneRunAndGivesTheOwnRoleBack()
        {
            Play.Start();
            // Rows 1 to 3 are saved as 3 and row 4 as 1 before the level select opens; the
            // new-role guide button then starts a run.
            for (int level = 1; level <= 3; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            DBMgr.Instance.SavePublicInfo("AllLevelData", 4, "1");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Engine.Wait(4);
            Program.Run("click Canvas/GiftPack1/Panel/CloseButton");
            Engine.Wait(1);
            Program.Run("click Canvas/Guide/NewRoleUI/Button");
            Play.UntilTheRoleRuns();
            // During the run the role is 5 while the CurRoleId row stays 1, so the lent role is
            // not saved as the player's own.
            Assert.Equal(5, RoleController.Instance.CurRoleId);
            Assert.Equal("1", DBMgr.Instance.GetGameInfo("CurRoleId"));
            // Losing focus is sent to all objects before the menu panel's back button is clicked;
            // five seconds later role 1 is current again in both RoleModel and the UI context.
            Engine.SendToAll("OnApplicationFocus", false, true);
            Program.Run("click GameUICanvas/GameUI/MenuPanel/Panel/ButtonBack");
            Engine.Wait(5);
            Assert.Equal(1, RoleModel.Instance.CurRoleId);
            Assert.Equal(1, ContextMgr.Instance.UI.RoleId);
            Play.NoErrors();
        }

        [Fact]
        public void ClosingTheNewPlayersPackLetsTheGuideShowTheRoleStep()
        {
            Play.Start();
            DBMgr.Instance.SavePublicInfo("AllLevelData", 1, "3");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            // With level 1 passed the level select opens, and the role guide step only shows once
            // GiftPack1 is closed and another second has run.
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
            Engine.Wait(4);
            Program.Run("click Canvas/GiftPack1/Panel/CloseButton");
            Engine.Wait(1);
            Assert.Equal("hidden", Program.Show("Canvas/GiftPack1"));
            Assert.Equal("shown", Program.Show("Canvas/Guide/RoleUI"));
            Play.NoErrors();
        }

    }
}
