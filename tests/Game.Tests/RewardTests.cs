/*
 * Checks claims and timed rewards: daily tasks and their activity chests, achievements, the egg
 * activity, account skills, open props, treasure maps, level-select parts, stamina regrowth,
 * level-up award windows, the guide's first step and the glory shop refresh. Progress comes from
 * AchievementCheckManager.Check, ItemUtil.Add or saved rows, and time is moved by saving earlier
 * tick values and launching again on the same folder. Each claim is a Program.Run click, and tests
 * check the payout and that a repeat pays nothing, with Play.AwardsGone waiting out the award
 * overlay between taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using SolbeTro;
using CustomET;
using Slash.Unity.DataBind.Core.Presentation;

namespace Game.Tests
{
    public class RewardTests
    {
        /// <summary>Closes the window and opens it again by its button on the main page.</summary>
        static void Reopen(string window)
        {
            // The reopen depends on the window's main-page button being named after the window
            // plus Button, such as EveryDayTaskButton.
            Program.Run("click Canvas/" + window + "/CloseButton");
            Program.Run("click Canvas/MainUI/Main/LeftPanel/" + window + "Button");
        }

        /// <summary>A new player's first daily task finished and the tasks' window opened; returns the task and its row.</summary>
        static int[] FinishATask()
        {
            Play.Start();
            // A new player's EveryDayTaskCurState rows hold 1 for each chosen task; the first such
            // key is taken and its config type read, so Check with 100 brings that type's task to
            // finished.
            int task = DBMgr.Instance.GetPublicInfoDict("EveryDayTaskCurState").First(kv => kv.Value == "1").Key;
            var type = (EveryDayTaskType)DBMgr.Instance.GetConfigDic("EveryDayTask")[task]["type"].ToInt();
            AchievementCheckManager.Instance.Check(type, 100);
            Program.Run("click Canvas/MainUI/Main/LeftPanel/EveryDayTaskButton");
            // The second value is the task's place in the window's Items list, which the ItemN
            // button paths use and which can differ from the task id.
            return new[] { task, ContextMgr.Instance.EveryDayTask.Items.ToList().FindIndex(i => i.id == task) };
        }

        [Fact]
        public void AFinishedDailyTaskAndThenItsActivityChestAreClaimedAndTheListIsRerolledForAGem()
        {
            int[] finished = FinishATask();
            int task = finished[0], index = finished[1];
            Assert.Equal(EveryDayTaskState.FinishNotGeted, ContextMgr.Instance.EveryDayTask.Items[index].eveyDayTaskState);
            int gold = ContextMgr.Instance.UI.Gold;
            // Claiming the finished task pays 100 gold and stores 2 for it in
            // EveryDayTaskCurState.
            Program.Run("click Canvas/EveryDayTask/Panel/List/Item" + index + "/GetButton");
            Assert.Equal(gold + 100, ContextMgr.Instance.UI.Gold);
            Assert.Equal("2", DBMgr.Instance.GetPublicInfoDict("EveryDayTaskCurState")[task]);
            Play.AwardsGone();
            // Once the overlay is gone every GetButton in the list is hidden, not only the claimed
            // one.
            foreach (int i in Enumerable.Range(0, ContextMgr.Instance.EveryDayTask.Items.Count))
                Assert.Equal("hidden", Program.Show("Canvas/EveryDayTask/Panel/List/Item" + i + "/GetButton"));
            Assert.NotEqual("0", DBMgr.Instance.GetGameInfo("EveryDayTaskActivity"));
            // The window is reopened before the first activity chest is claimed, which pays 100
            // gold and stores 2 for chest 1.
            Reopen("EveryDayTask");
            gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/EveryDayTask/Panel/ActivityButton1");
            Assert.Equal(gold + 100, ContextMgr.Instance.UI.Gold);
            Assert.Equal("2", DBMgr.Instance.GetPublicInfoDict("EveryDayTaskActivityAwardStates")[1]);
            // Gems set to 5 make the reroll's price plain: 5 falling to 4 is one gem.
            ContextMgr.Instance.UI.Gem = 5;
            Play.AwardsGone();
            Program.Run("click Canvas/EveryDayTask/Panel/RefreshButton");
            Assert.Equal(4, ContextMgr.Instance.UI.Gem);
            Play.NoErrors();
        }

        [Fact]
        public void AQuickSecondTapOnAClaimedTaskFallsOnTheAwardsAndPaysNothing()
        {
            // The second tap follows the first with no wait, so the award overlay is still up;
            // gold and gem are captured between the taps and must not change.
            string button = "click Canvas/EveryDayTask/Panel/List/Item" + FinishATask()[1] + "/GetButton";
            Program.Run(button);
            int gold = ContextMgr.Instance.UI.Gold, gem = ContextMgr.Instance.UI.Gem;
            Program.Run(button);
            Assert.Equal(gold, ContextMgr.Instance.UI.Gold);
            Assert.Equal(gem, ContextMgr.Instance.UI.Gem);
            Play.NoErrors();
        }

        [Fact]
        public void AReachedAchievementIsClaimedOnce()
        {
            Play.Start();
            // Check with ShouJiJinBi and 10 brings achievement 11 to FinishNotGeted; its button is
            // named by its index in Items, not by its id.
            AchievementCheckManager.Instance.Check(AchievementType.ShouJiJinBi, 10);
            Program.Run("click Canvas/MainUI/Main/LeftPanel/AchievementButton");
            int index = ContextMgr.Instance.Achievement.Items.ToList().FindIndex(i => i.id == 11);
            Assert.Equal(AchievementState.FinishNotGeted, ContextMgr.Instance.Achievement.Items[index].achievementState);
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/Achievement/Panel/List/Item" + index + "/GetButton");
            Assert.Equal(gold + 100, ContextMgr.Instance.UI.Gold);
            // One second runs before every GetButton is checked as hidden, and AchievementCurState
            // 11 must then be 2.
            Engine.Wait(1);
            foreach (int i in Enumerable.Range(0, ContextMgr.Instance.Achievement.Items.Count))
                Assert.Equal("hidden", Program.Show("Canvas/Achievement/Panel/List/Item" + i + "/GetButton"));
            Assert.Equal("2", DBMgr.Instance.GetPublicInfoDict("AchievementCurState")[11]);
            Play.NoErrors();
        }

        [Fact]
        public void TheSilverEggIsClaimedItsCountdownStartsAndDaysLaterItIsClaimedAgain()
        {
            string folder = Play.Start();
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/MainUI/Main/LeftPanel/EggButton");
            // The left button pays gold and saves a claim time other than 0; closing and reopening
            // still shows the egg window.
            Program.Run("click Canvas/UIManager/ActivityEggMono/GetButtonLeft");
            Assert.True(ContextMgr.Instance.UI.Gold > gold);
            Assert.NotEqual("0", DBMgr.Instance.GetGameInfo("ActivityEggLeftLastLingQuTime"));
            Program.Run("click Canvas/UIManager/ActivityEggMono/closeBtn");
            Program.Run("click Canvas/MainUI/Main/LeftPanel/EggButton");
            Assert.Equal("shown", Program.Show("Canvas/UIManager/ActivityEggMono"));
            // The claim time is moved three days back and LastRefreshTime one day back, then the
            // game is launched again, so the left button pays once more and
            // ActivityEggSilverLingQuTimes reaches 2.
            DBMgr.Instance.SaveGameInfo("ActivityEggLeftLastLingQuTime", System.DateTime.Now.AddDays(-3).Ticks.ToString());
            DBMgr.Instance.SaveGameInfo("LastRefreshTime", System.DateTime.Now.AddDays(-1).Ticks.ToString());
            Play.Start(folder);
            gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/MainUI/Main/LeftPanel/EggButton");
            Program.Run("click Canvas/UIManager/ActivityEggMono/GetButtonLeft");
            Assert.True(ContextMgr.Instance.UI.Gold > gold);
            Assert.Equal("2", DBMgr.Instance.GetGameInfo("ActivityEggSilverLingQuTimes"));
            Play.NoErrors();
        }

        [Fact]
        public void AQuickSecondTapOnAClaimedEggFallsOnItsMaskAndPaysNothing()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/LeftPanel/EggButton");
            Program.Run("click Canvas/UIManager/ActivityEggMono/GetButtonLeft");
            int gold = ContextMgr.Instance.UI.Gold;
            // A second tap straight after the first pays nothing and the claim count stays at 1.
            Program.Run("click Canvas/UIManager/ActivityEggMono/GetButtonLeft");
            Assert.Equal(gold, ContextMgr.Instance.UI.Gold);
            Assert.Equal("1", DBMgr.Instance.GetGameInfo("ActivityEggSilverLingQuTimes"));
            Play.NoErrors();
        }

        [Fact]
        public void AnAccountSkillIsUpgradedWithGold()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/AccountSkillButton");
            // The account skill panel opens from the level select; Tab1's upgrade spends gold and
            // sets AccountSkillLvl entry 1 to 1.
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/AccountSkill/Tab1");
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/AccountSkill/UpGradeButton");
            Assert.True(ContextMgr.Instance.UI.Gold < gold);
            Assert.Equal("1", DBMgr.Instance.GetPublicInfoDict("AccountSkillLvl")[1]);
            Play.NoErrors();
        }

        [Fact]
        public void OpenPropsAreBoughtToggledAndUsedByTheEndlessRun()
        {
            // Ten passed levels, role 5 saved at level 4 and made current, then a launch on the
            // same folder, set up the endless run that btnwujin opens.
            string folder = Play.Start(null, 10);
            DBMgr.Instance.SavePublicInfo("RoleLevel", 5, "4");
            DBMgr.Instance.SaveGameInfo("CurRoleId", "5");
            Play.Start(folder);
            Program.Run("click Canvas/MainUI/Main/RightPanel/btnwujin");
            Program.Run("click Canvas/GloryShopUI/GloryShop/ToGo");
            Assert.Equal("BuyPlayUI", ContextMgr.Instance.UI.Page);
            ContextMgr.Instance.UI.Gem = 100;
            // The first prop takes 20 gems, 100 down to 80, and sets MysteryToneUpUseId to
            // something other than -1; the second is checked as costing 500 gold from the starting
            // 1000.
            Program.Run("click Canvas/BuyPlayUI/OpenProp/Items/Item0/BuyButton");
            Assert.Equal(80, ContextMgr.Instance.UI.Gem);
            Assert.NotEqual("-1", DBMgr.Instance.GetGameInfo("MysteryToneUpUseId"));
            Program.Run("click Canvas/BuyPlayUI/OpenProp/Items/Item1/BuyButton");
            Assert.Equal(500, 1000 - ContextMgr.Instance.UI.Gold);
            Program.Run("click Canvas/BuyPlayUI/OpenProp/Items/Item1/UseButton");
            // Using prop 2 stores True as its selected state; entering the game stores lowercase
            // true as its using state, spends its count to 0 and makes the score prop add 1 + 1 =
            // 2.
            Assert.Equal("True", DBMgr.Instance.GetPublicInfoDict("OpenPropUISelectedState")[2]);
            Program.Run("click Canvas/BuyPlayUI/OpenProp/ToGame");
            // Five seconds let RunScene load before the scene name and FightType.overLess are
            // checked.
            Engine.Wait(5);
            Assert.Equal("RunScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(FightType.overLess, GlobalVarMgr.CurFightType);
            Assert.Equal("true", DBMgr.Instance.GetPublicInfoDict("OpenPropGameUsingState")[2]);
            Assert.Equal("0", DBMgr.Instance.GetPublicInfoDict("OpenPropCount")[2]);
            Assert.Equal(1 + 1, GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop));
            Play.NoErrors();
        }

        [Fact]
        public void ATreasureMapIsChosenAndItsRunStarts()
        {
            Play.Start(null, 10);
            Program.Run("click Canvas/MainUI/Main/RightPanel/btnfindgem");
            // Picking the first map leads to BuyPlayUI like the endless mode, and ToGame then
            // starts a run with FightType.findGem.
            Program.Run("click Canvas/FindGemUI/FindGem/Items/Item0");
            Assert.Equal("BuyPlayUI", ContextMgr.Instance.UI.Page);
            Program.Run("click Canvas/BuyPlayUI/OpenProp/ToGame");
            Engine.Wait(5);
            Assert.Equal(FightType.findGem, GlobalVarMgr.CurFightType);
            Assert.Equal("RunScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Play.NoErrors();
        }

        [Fact]
        public void TheLevelSelectTurnsOnlyToOpenedParts()
        {
            Play.Start();
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            // With no parts opened, moving down stays on part 1; after levels 1 to 20 are saved as
            // 3 and the select is reopened, it opens on part 2, whose first award has 40 items,
            // and up and down move between parts 1 and 2.
            Program.Run("command SelectLevel.SelectPartDown");
            Assert.Equal(1, ContextMgr.Instance.SelectLevel.CurPart.Id);
            for (int level = 1; level <= 20; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            Program.Run("command UI.SetPage MainUI");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Assert.Equal(2, ContextMgr.Instance.SelectLevel.CurPart.Id);
            Assert.Equal(40, ContextMgr.Instance.SelectLevel.CurPart.AwardItems[0].itemCount);
            Program.Run("command SelectLevel.SelectPartUp");
            Assert.Equal(1, ContextMgr.Instance.SelectLevel.CurPart.Id);
            Program.Run("command SelectLevel.SelectPartDown");
            Assert.Equal(2, ContextMgr.Instance.SelectLevel.CurPart.Id);
            Play.NoErrors();
        }

        [Fact]
        public void StaminaComesBackOverTime()
        {
            Play.Start();
            ContextMgr.Instance.UI.Power = 10;
            // Stamina at 10 with the last add twelve minutes back becomes 12 after a switch to
            // RoleUI and back, and the saved add time is rewritten to a tick still earlier than
            // now.
            DBMgr.Instance.SaveGameInfo("PowerLastAddTime", System.DateTime.Now.AddMinutes(-12).Ticks.ToString());
            Program.Run("command UI.SetPage RoleUI");
            Program.Run("command UI.SetPage MainUI");
            Assert.Equal(12, ContextMgr.Instance.UI.Power);
            Assert.True(long.Parse(DBMgr.Instance.GetGameInfo("PowerLastAddTime")) < System.DateTime.Now.Ticks);
        }

        [Fact]
        public void LevelUpRewardsComeGoldenThenPower()
        {
            Play.Start();
            // At level 2 the golden window pays 200 gold and opens the power window, which pays 5
            // stamina and opens the item window; after the overlay its GetButton pays 10 gems.
            ContextMgr.Instance.UI.Level = 2;
            int gold = ContextMgr.Instance.UI.Gold, power = ContextMgr.Instance.UI.Power;
            PopWinManager.Instance.Show(PopWinManager.Instance.AccountLevelUpGoldenAward, AccountLevelUpGoldenAwardModel.Instance.GetContext());
            ContextMgr.Instance.AccountLevelUpGoldenAward.ClickGetBtn();
            Assert.Equal(gold + 200, ContextMgr.Instance.UI.Gold);
            Assert.True(PopWinManager.Instance.AccountLevelUpPowerAward.isVisible);
            ContextMgr.Instance.AccountLevelUpPowerAward.ClickGetBtn();
            Assert.Equal(power + 5, ContextMgr.Instance.UI.Power);
            Assert.Equal("shown", Program.Show("Canvas/AccountLevelUpItemAward"));
            int gem = ContextMgr.Instance.UI.Gem;
            Play.AwardsGone();
            Program.Run("click Canvas/AccountLevelUpItemAward/GetButton");
            Assert.Equal(gem + 10, ContextMgr.Instance.UI.Gem);
            Play.NoErrors();
        }

        [Fact]
        public void ThePaidLevelUpItemAwardIsNotHandedOutByItsGetButton()
        {
            Play.Start();
            // At level 3 the item award window's GetButton is hidden and a click on it pays
            // nothing, while BuyButton ends with the failure text in Win0 and gems unchanged.
            ContextMgr.Instance.UI.Level = 3;
            PopWinManager.Instance.Show(PopWinManager.Instance.AccountLevelUpGoldenAward, AccountLevelUpGoldenAwardModel.Instance.GetContext());
            Program.Run("click Canvas/AccountLevelUpGoldenAward/GetButton");
            Play.AwardsGone();
            Program.Run("click Canvas/AccountLevelUpPowerAward/GetButton");
            Play.AwardsGone();
            Assert.Equal("shown", Program.Show("Canvas/AccountLevelUpItemAward"));
            int gem = ContextMgr.Instance.UI.Gem;
            Assert.Equal("hidden", Program.Show("Canvas/AccountLevelUpItemAward/GetButton"));
            Program.Run("click Canvas/AccountLevelUpItemAward/GetButton");
            Program.Run("click Canvas/AccountLevelUpItemAward/BuyButton");
            Assert.Equal(gem, ContextMgr.Instance.UI.Gem);
            Assert.Equal("购买失败", Program.Show("Canvas/Win0/Text"));
            Play.NoErrors();
        }

        [Fact]
        public void ANewDayRefreshesTheDailyTasks()
        {
            string folder = Play.Start();
            // A new player has four tasks in state 1; one is stored as 2, LastRefreshTime moved a
            // day back and the game launched again, after which four are in state 1 again and
            // LastRefreshTime is within a minute of now.
            var chosen = DBMgr.Instance.GetPublicInfoDict("EveryDayTaskCurState").Where(kv => kv.Value == "1").Select(kv => kv.Key).ToList();
            Assert.Equal(4, chosen.Count);
            DBMgr.Instance.SavePublicInfo("EveryDayTaskCurState", chosen[0], "2");
            DBMgr.Instance.SaveGameInfo("LastRefreshTime", System.DateTime.Now.AddDays(-1).Ticks.ToString());
            Play.Start(folder);
            Assert.Equal(4, DBMgr.Instance.GetPublicInfoDict("EveryDayTaskCurState").Count(kv => kv.Value == "1"));
            Assert.True(System.DateTime.Now.Ticks - long.Parse(DBMgr.Instance.GetGameInfo("LastRefreshTime")) < System.TimeSpan.TicksPerMinute);
        }

        [Fact]
        public void TheGuideLeadsANewPlayerFromTheMainPageToTheFirstLevel()
        {
            Play.Start();
            Assert.True(GuideControl.Instance.IsGuiding);
            // EventSystem.Tap sends a plain tap to btngo and guiding stops; the following click
            // then adds the GuideFirstGame component to GuideControl and guiding starts again.
            UnityEngine.EventSystems.EventSystem.Tap(Scenes.Find("Canvas/MainUI/Main/RightPanel/btngo"));
            Assert.False(GuideControl.Instance.IsGuiding);
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Assert.NotNull(GuideControl.Instance.GetComponent<GuideFirstGame>());
            Assert.True(GuideControl.Instance.IsGuiding);
            Play.NoErrors();
        }

        [Fact]
        public void TheDaysGloryItemsAreRefreshedForGems()
        {
            Play.Start();
            ContextMgr.Instance.UI.Gem = 10;
            Program.Run("command UI.SetPage GloryShopUI");
            // Refreshing the day items takes 3 of the 10 gems, leaving 7.
            Program.Run("click Canvas/GloryShopUI/GloryShop/RefreshButton");
            Assert.Equal(7, ContextMgr.Instance.UI.Gem);
            Play.NoErrors();
        }
    }
}
