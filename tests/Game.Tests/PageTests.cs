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
        public void PagesChangeAndTheLastOneComesBack()
        {
            Play.Start();
            Program.Run("command UI.SetPage RoleUI");
            Assert.Equal("shown", Program.Show("Canvas/RoleUI"));
            Assert.Equal("hidden", Program.Show("Canvas/MainUI"));
            Program.Run("command UI.ReturnLastPage");
            Assert.Equal("MainUI", ContextMgr.Instance.UI.Page);
            Play.NoErrors();
        }

        [Fact]
        public void VolumesAreSavedMoreGamesGoesToTheDeviceAndAboutShowsItsPanel()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gameyinyue = 0.5f;
            Assert.Equal("0.5", DBMgr.Instance.GetGameInfo("Gameyinyue"));
            ((GameSettingContext)Scenes.Find("Canvas/GameSetting").GetComponent<ContextHolder>().Context).MoreGame();
            Engine.Frames(1);
            Assert.Contains("more", AndroidJavaObject.calls);
            Assert.Equal("hidden", Program.Show("Canvas/GameSetting/Win/BtnNode/BtnAbout"));
            Assert.Equal("shown", Program.Show("Canvas/GameAbout/Win/PanelTongQu"));
            Assert.Equal("hidden", Program.Show("Canvas/GameAbout/Win/Panel"));
        }

        [Fact]
        public void TheCarouselTurnsAndARoleIsBoughtWithGems()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/RightButton");
            Assert.Equal(2, RoleModel.Instance.CurRoleId);
            Program.Run("click Canvas/MainUI/Main/LeftButton");
            Program.Run("click Canvas/MainUI/Main/LeftButton");
            Assert.Equal(5, RoleModel.Instance.CurRoleId);
            Program.Run("click Canvas/MainUI/Main/RightButton");
            Program.Run("click Canvas/MainUI/Main/RightButton");
            ContextMgr.Instance.UI.Gem = 500;
            Program.Run("click Canvas/MainUI/Main/BuyButton");
            Assert.Equal(400, ContextMgr.Instance.UI.Gem);
            Assert.Equal("1", DBMgr.Instance.GetPublicInfoDict("RoleLevel")[2]);
            Play.NoErrors();
        }

        [Fact]
        public void TheRolePageUpgradesARoleWithGems()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gem = 500;
            Program.Run("command UI.SetPage RoleUI");
            Program.Run("click Canvas/RoleUI/Role/UpButton");
            Assert.Equal("2", DBMgr.Instance.GetPublicInfoDict("RoleLevel")[1]);
            Assert.True(ContextMgr.Instance.UI.Gem < 500);
            Play.NoErrors();
        }

        [Fact]
        public void TheStaminaShopSellsStaminaForGems()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gem = 100;
            Program.Run("click Canvas/MainUI/Power/AddButton");
            Program.Run("click Canvas/UIManager/PowerShopMono/itemContent/PowerShopItem(Clone)/BuyButton");
            Assert.Equal(20 + 5, ContextMgr.Instance.UI.Power);
            Assert.True(ContextMgr.Instance.UI.Gem < 100);
            Play.NoErrors();
        }

        [Fact]
        public void TheExchangeCodeRefusesAnEmptyCodeAndOneThatWasNotIssued()
        {
            Play.Start();
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/MainUI/Main/LeftPanel/ExchangeCodeButton");
            foreach (string code in new[] { "", "ABCD-1234-EFGH-5678" })
            {
                Program.Run("type Canvas/ExchangeCode/InputField " + code);
                Program.Run("click Canvas/ExchangeCode/SureButton");
                Assert.Equal("shown", Program.Show("Canvas/ExchangeCode/errorTf"));
                Engine.Wait(1.5f);
                Assert.Equal("hidden", Program.Show("Canvas/ExchangeCode/errorTf"));
            }
            Assert.Equal(gold, ContextMgr.Instance.UI.Gold);
            Assert.Equal("", DBMgr.Instance.GetGameInfo("ExchangeCodes"));
            Play.NoErrors();
        }

        [Fact]
        public void ALevelPickedOnTheLevelSelectIsTheOnePlayed()
        {
            Play.Start();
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
            Assert.Equal("购买失败", Program.Show("Canvas/Win0/Text"));
            Assert.False(ShopModel.IsBought("2"));
            Play.NoErrors();
        }

        [Fact]
        public void ClosingTheNewPlayersPackLetsTheGuideShowTheRoleStep()
        {
            Play.Start();
            DBMgr.Instance.SavePublicInfo("AllLevelData", 1, "3");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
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
