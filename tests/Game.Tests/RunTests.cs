/*
 * Drives the game's run scene end to end as xUnit facts. Every test begins with Play.Start or
 * Play.StartRun, sometimes after saving data through DBMgr. It then advances time with
 * Engine.Frames or Engine.Wait, feeds keys, clicks and collider touches through Program, and
 * asserts on the singleton state in GameInfo, RoleController and ContextMgr and on UI paths
 * reported as "shown" or "hidden". Pooled props and monsters appear only as the track grows, so
 * many tests poll a bounded number of frames for a named object before touching it. The static
 * helpers WinAndStopTheRoulette, Meet, StartEndless and GiveUp chain the steps that several tests
 * share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using SolbeTro;
using Slash.Unity.DataBind.Core.Presentation;

namespace Game.Tests
{
    public class RunTests
    {
        /// <summary>
        /// Path prefix of the in-run HUD. It ends in a slash because relative child paths are
        /// appended to it directly.
        /// </summary>
        const string Hud = "GameUICanvas/GameUI/Game/";

        [Fact]
        public void ALevelStartsForStaminaAndBuildsItsTrackAndHud()
        {
            // Called with no arguments, this starts a run with no levels passed. The tutorial test
            // relies on that same default.
            Play.StartRun();
            Assert.Equal("RunScene", SceneManager.GetActiveScene().name);
            // The UI power value must read 15 once the run has started, so a change to the
            // starting value or to the run's cost breaks this assertion.
            Assert.Equal(15, ContextMgr.Instance.UI.Power);
            Assert.NotNull(Play.Spawned("Road_Flat"));
            Assert.NotNull(Play.Spawned("SmallCoinProp"));
            // Only checks that the target panel's text has been filled in, not what it says.
            Assert.NotEqual("", Scenes.Find(Hud + "TopPanel/BGTarget/Panel1/Text").GetComponent<UnityEngine.UI.Text>().text);
            Play.NoErrors();
        }

        [Fact]
        public void JumpLeavesTheGroundAndThePauseMenuContinuesOrGoesBackToTheLevels()
        {
            Play.StartRun();
            // The jump counts as real only if the role is above y = 0 after five frames.
            Program.Run("key Space");
            Engine.Frames(5);
            Assert.True(RoleController.Instance.transform.position.y > 0);
            // Sending OnApplicationFocus(false) to every object imitates the app losing focus,
            // which must pause the game and open the menu.
            Engine.SendToAll("OnApplicationFocus", false, true);
            Assert.True(GameInfo.Instance.IsPause);
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/MenuPanel"));
            Program.Run("click GameUICanvas/GameUI/MenuPanel/Panel/ButtonContinue");
            Assert.False(GameInfo.Instance.IsPause);
            // Focus is lost a second time so that the menu is open again and its Back button can
            // be clicked.
            Engine.SendToAll("OnApplicationFocus", false, true);
            Program.Run("click GameUICanvas/GameUI/MenuPanel/Panel/ButtonBack");
            // Leaving the run changes scene, so the page is checked only after five seconds of
            // waiting.
            Engine.Wait(5);
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
        }

        [Fact]
        public void PickupsAddCoinsAndHealthAndTurnTheMagnetOn()
        {
            Play.StartRun();
            Program.Touch(Play.Spawned("SmallCoinProp"));
            Program.Touch(Play.Spawned("MiddleCoinProp"));
            // The expected total is written as 1 + 5: the small coin must be worth 1 and the
            // middle coin 5.
            Assert.Equal(1 + 5, GameInfo.Instance.AccountCheck.CurCoin);
            // One frame is needed before the HUD text reflects the new coin total of 6.
            Engine.Frames(1);
            Assert.Equal("6", Program.Show(Hud + "TopPanel/BGGold/Text"));
            Assert.Null(Play.Spawned("SmallCoinProp001"));
            Program.Touch(Play.Spawned("MagnetProp"));
            Assert.True(RoleController.Instance.isMagnet);
            // Health is set to a known value first so that the blood pickup's +1 can be checked as
            // exactly 2.
            GameInfo.Instance.RoleInfo.CurHp = 1;
            Program.Touch(Play.Spawned("BloodProp"));
            Assert.Equal(2, GameInfo.Instance.RoleInfo.CurHp);
            // The shield prop spawns later on the track, so the test polls for up to 500 frames.
            for (int i = 0; i < 500 && Play.Spawned("ShieldProp") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("ShieldProp"));
            // Either shield flag is accepted, because the test does not fix which kind of shield
            // the prop grants.
            Assert.True(RoleController.Instance.isOneceShield || RoleController.Instance.isShield);
        }

        [Fact]
        public void TouchingAMonsterCostsHealthAndAttackingOneInRangeKillsIt()
        {
            Play.StartRun();
            float hp = GameInfo.Instance.RoleInfo.CurHp;
            // Touches the leave collider at the end of Road_Flat002 in the first section, then
            // polls up to 2000 frames for a slime to appear.
            Program.Run("touch SectionMgr/MainSection/Section:1/RoadGroup:1/Road_Flat002/End/LeaveCollider");
            for (int i = 0; i < 2000 && Play.Spawned("Monster_slm") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("Monster_slm"));
            // Touching a monster must cost exactly one point of health.
            Assert.Equal(hp - 1, GameInfo.Instance.RoleInfo.CurHp);
            // The test prefers a Monster_xrz if one has spawned and falls back to the slime.
            var monster = Play.Spawned("Monster_xrz") ?? Play.Spawned("Monster_slm");
            int score = GameInfo.Instance.AccountCheck.CurScore;
            // Calling MonsterCheck's OnTriggerEnter directly with the monster's collider puts the
            // monster in attack range without relying on physics overlap.
            Engine.CallMessage(MonsterCheck.Instance, "OnTriggerEnter", monster.GetComponentInChildren<Collider>(), true);
            // Grounded is forced before the attack key so the attack is taken from the ground
            // state, whatever the role's height is.
            RoleController.Instance.character.isGrounded = true;
            Program.Run("key A");
            Engine.Frames(3);
            Play.NoErrors();
            Assert.False(monster.GetComponent<MonsterObs>().isActive);
            Assert.True(GameInfo.Instance.AccountCheck.CurScore > score);
        }

        [Fact]
        public void KillingAMonsterAndTakingTheGoalWinsThreeCrownsAndTheRouletteLeadsBackToTheLevelsWhereTheAccountLevelsUp()
        {
            // The session starts first so that DBMgr can take saved data. A GameExp of 90 is what
            // lets the account level up at the end of this test.
            Play.Start();
            DBMgr.Instance.SaveGameInfo("GameExp", "90");
            // start: false continues the session started above, so the saved experience is kept.
            Play.StartRun(start: false);
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Touch(Play.Spawned("SmallCoinProp"));
            // This passes one section; WinAndStopTheRoulette passes the other two, which reaches
            // the goal in Section:3.
            Play.PassSection();
            for (int i = 0; i < 2000 && Play.Spawned("Monster_slm") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("Monster_slm"));
            Program.Run("key A");
            WinAndStopTheRoulette();
            Assert.True(ContextMgr.Instance.UI.Gold > gold);
            // The first entry of AllLevelData must read "3", the crowns won on the first level.
            Assert.Equal("3", DBMgr.Instance.GetPublicInfo("AllLevelData")[0]);
            Program.Run("click GameUICanvas/GameUI/RewardPanel/Panel/ButtonSure");
            Engine.Wait(5);
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
            Engine.Wait(5);
            Assert.Equal("shown", Program.Show("Canvas/AccountLevelUpGoldenAward"));
            Program.Run("click Canvas/AccountLevelUpGoldenAward/GetButton");
            Assert.Equal("shown", Program.Show("Canvas/AccountLevelUpPowerAward"));
            Play.NoErrors();
        }

        [Fact]
        public void BuyingAllTheRouletteRewardsOnTheThirdLevelIsRefusedByTheDevice()
        {
            // With two levels passed, this run is the third level.
            Play.StartRun(levelsPassed: 2);
            WinAndStopTheRoulette();
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/RewardPanel/Panel/ButtonReceive"));
            Program.Run("click GameUICanvas/GameUI/RewardPanel/Panel/ButtonReceive");
            // The refusal is read from the text of the tip context held by GameUICanvas/Win0,
            // which must equal this fixed string.
            Assert.Equal("购买失败", ((TipContext)Scenes.Find("GameUICanvas/Win0").GetComponent<ContextHolder>().Context).Text);
            // Entry 2 of GiftBuyLevel must stay "0", because the purchase did not go through.
            Assert.Equal("0", DBMgr.Instance.GetPublicInfo("GiftBuyLevel")[2]);
        }

        [Fact]
        public void TheGiftBagOnTheSecondLevelOffersTheFreeLeishenPack()
        {
            // With one level passed, this run is the second level.
            Play.StartRun(levelsPassed: 1);
            for (int i = 0; i < 500 && Play.Spawned("GiftBagProp") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("GiftBagProp"));
            Assert.True(GameInfo.Instance.IsPause);
            Assert.Equal("True", DBMgr.Instance.GetPublicInfoDict("LeiShenFreeGetted")[2]);
            // Polls for up to ten seconds for the gift pack panel to show.
            for (int i = 0; i < 10 && Program.Show("GameUICanvas/GiftPack9") != "shown"; i++) Engine.Wait(1);
            Program.Run("click GameUICanvas/GiftPack9/Panel/BuyButton");
            Engine.Wait(4);
            Assert.Equal("hidden", Program.Show("GameUICanvas/GiftPack9"));
            // Closing the pack must both hide the panel and end the pause that the pickup started.
            Assert.False(GameInfo.Instance.IsPause);
            Play.NoErrors();
        }

        /// <summary>Through the sections left to the goal, the result and the roulette, which the player stops.</summary>
        static void WinAndStopTheRoulette(int sectionsLeft = 2)
        {
            // With the default of 2, this passes the two sections left after a caller's own
            // PassSection.
            for (int i = 0; i < sectionsLeft; i++) Play.PassSection();
            // The role is moved 30 units past the start of Section:3 so that the goal prop spawns
            // ahead of it.
            RoleController.Instance.transform.position = new Vector3(Play.Spawned("Section:3").transform.position.x + 30, 0, 0);
            for (int i = 0; i < 500 && Play.Spawned("WinProp") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("WinProp"));
            Engine.Wait(2);
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/ResultWinPanel"));
            // The reward panel follows the result panel after a delay, so this polls for up to 30
            // seconds. Three more seconds let the roulette spin before Stop is clicked.
            for (int i = 0; i < 30 && Program.Show("GameUICanvas/GameUI/RewardPanel") != "shown"; i++) Engine.Wait(1);
            Engine.Wait(3);
            Program.Run("click GameUICanvas/GameUI/RewardPanel/Panel/ButtonStop");
            // Waits for up to 60 seconds for the Stop button to hide, which marks the roulette as
            // stopped.
            for (int i = 0; i < 60 && Program.Show("GameUICanvas/GameUI/RewardPanel/Panel/ButtonStop") == "shown"; i++) Engine.Wait(1);
            Play.NoErrors();
        }

        [Fact]
        public void AnAttackOnAMonsterInItsAttackIsAPerfectKill()
        {
            // With five levels passed, this run is the sixth level, whose track has the
            // MoveMonster.
            Play.StartRun(levelsPassed: 5);
            Play.PassSection();
            for (int i = 0; i < 3000 && Play.Spawned("MoveMonster") == null; i++) Engine.Frames(1);
            var monster = Play.Spawned("MoveMonster").GetComponent<MonsterObs>();
            // Touching the monster's ItemPrefect child must start its attack, so the kill below
            // lands while it is attacking.
            Program.Touch(monster.transform.Find("ItemPrefect").gameObject);
            Assert.True(monster.isAttacking);
            Engine.CallMessage(MonsterCheck.Instance, "OnTriggerEnter", monster.GetComponentInChildren<Collider>(), true);
            RoleController.Instance.character.isGrounded = true;
            Program.Run("key A");
            // One kill during the monster's attack must add exactly one to the perfect defeat
            // count.
            Assert.Equal(1, GameInfo.Instance.MissionCheck.PerfectDefeatCounts);
            Play.NoErrors();
        }

        [Fact]
        public void LeavingARunByThePauseMenuRightAfterACoinLogsNoError()
        {
            // With one level passed, this run is the second level.
            Play.StartRun(levelsPassed: 1);
            Meet("SmallCoinProp");
            Program.Run("click GameUICanvas/GameUI/Game/TopPanel/ButtonMenu");
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/MenuPanel"));
            Program.Run("click GameUICanvas/GameUI/MenuPanel/Panel/ButtonBack");
            Engine.Wait(5);
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
            // Counts the "safe mode" log lines once the level page shows, then again two seconds
            // later. Leaving the run must not add any in between.
            int warnings = Play.Log.Count(l => l.Contains("safe mode"));
            Engine.Wait(2);
            Assert.Equal(warnings, Play.Log.Count(l => l.Contains("safe mode")));
            Play.NoErrors();
        }

        [Fact]
        public void TheFifthLevelsChangeWaveTurnsAnObstacleIntoCoinsAndItsCollectionIsCountedAndSaved()
        {
            // With four levels passed, this run is the fifth level.
            Play.StartRun(levelsPassed: 4);
            Play.PassSection();
            for (int i = 0; i < 2000 && Play.Spawned("ChangeProp") == null; i++) Engine.Frames(1);
            GameObject change = Play.Spawned("ChangeProp"), obstacle = null;
            // Engine.Frames runs in the loop's step section, so the check happens before each
            // frame. The loop stops at the first sibling under the change prop's parent whose name
            // starts with DiciObs, or after 2000 frames.
            for (int i = 0; i < 2000 && obstacle == null; i++, Engine.Frames(1))
                obstacle = change.transform.parent.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("DiciObs")).Select(t => t.gameObject).FirstOrDefault();
            // The change prop is touched first, so the following contact of ChangeToCheck with the
            // obstacle turns the obstacle into coins.
            Program.Touch(change);
            int coins = GameInfo.Instance.AccountCheck.CurCoin;
            Program.Touch(Scenes.Find("ChangeToCheck"), obstacle);
            Assert.False(obstacle.activeSelf);
            // The coins are counted one second after the obstacle is disabled, not at once.
            Engine.Wait(1);
            Assert.True(GameInfo.Instance.AccountCheck.CurCoin > coins);
            Meet("CollectionProp");
            // The HUD entry for collection 1010 must show 1 after the collection prop is met.
            Assert.Equal("1", Program.Show("GameUICanvas/GameUI/Game/RightPanel/LayoutCollect/1010/Text"));
            WinAndStopTheRoulette(1);
            // After the win, item 1010 must be saved with a count of 1.
            Assert.Equal(1, ItemUtil.Get(1010));
        }

        [Fact]
        public void PlatformsRiseAndMoveAndPathPropsFlyAndHang()
        {
            // With seven levels passed, this run is the eighth level.
            Play.StartRun(levelsPassed: 7);
            Play.PassSection();
            Meet("PlatformRiseTriggerPoint");
            Meet("LeftRightMoveTriggerPoint");
            Engine.Wait(1.5f);
            Transform road = Play.Spawned("PlatformRiseTriggerPoint").transform.parent;
            // After 1.5 seconds the rising road's z angle must be 0, to one decimal place.
            Assert.Equal(0f, road.Find("RiseRoad").localEulerAngles.z, 1);
            float x = road.Find("MovePlatform").localPosition.x;
            Engine.Wait(0.3f);
            // The moving platform's local x must change within 0.3 seconds.
            Assert.NotEqual(x, road.Find("MovePlatform").localPosition.x);
            // A second run is started in the same test, on the seventh level, for the path props.
            Play.StartRun(levelsPassed: 6);
            Play.PassSection();
            var role = RoleController.Instance;
            Meet("FlyPathProp");
            Transform fly = Play.Spawned("FlyPathProp").transform;
            Program.Touch(fly.Find("StartPathTriggerPoint").gameObject);
            Assert.True(role.isFly);
            Program.Touch(fly.Find("PathEndTriggerPoint").gameObject);
            Meet("HangPathProp");
            Program.Touch(Play.Spawned("HangPathProp").transform.Find("StartPathTriggerPoint").gameObject);
            Assert.True(role.animatorManager.IsStrop);
            Play.NoErrors();
        }

        [Fact]
        public void TheSpidersSilkGivesAThirdJump()
        {
            // Play.Start returns the save folder. Restarting with that folder loads role 3 at
            // level 5 as the current role before the run begins.
            string folder = Play.Start();
            DBMgr.Instance.SavePublicInfo("RoleLevel", 3, "5");
            DBMgr.Instance.SaveGameInfo("CurRoleId", "3");
            Play.Start(folder);
            Play.StartRun(levelsPassed: 4, start: false);
            Play.PassSection();
            Meet("SilkProp");
            var role = RoleController.Instance;
            // Three presses of Space must all count as jumps once the silk has been picked up.
            for (int jump = 0; jump < 3; jump++) Program.Run("key Space");
            Assert.Equal(3, role.curJumpCount);
            Play.NoErrors();
        }

        [Fact]
        public void TheFirstDeathsReviveIsFreeThenGivingUpLeadsToTheLosePanelAndBackToTheLevels()
        {
            Play.StartRun();
            const string ui = "GameUICanvas/GameUI/";
            // Setting health to 0 is enough to show the death panel.
            GameInfo.Instance.RoleInfo.CurHp = 0;
            Assert.Equal("shown", Program.Show(ui + "DeathPanel"));
            Program.Run("click " + ui + "DeathPanel/BGPanel/ButtonReborn");
            Assert.Equal("hidden", Program.Show(ui + "DeathPanel"));
            // The free revive must restore health to its maximum and record that the first free
            // revive has been used.
            Assert.Equal(GameInfo.Instance.RoleInfo.maxHp, GameInfo.Instance.RoleInfo.CurHp);
            Assert.Equal("False", DBMgr.Instance.GetGameInfo("IsFirstFreeReborn"));

            GameInfo.Instance.RoleInfo.CurHp = 0;
            // The death panel waits 4.5 seconds before its close button is clicked; GiveUp uses
            // the same wait.
            Engine.Wait(4.5f);
            Program.Run("click " + ui + "DeathPanel/BGPanel/ButtonClose");
            Assert.Equal("shown", Program.Show(ui + "ResultLosePanel"));
            Program.Run("click " + ui + "ResultLosePanel/Panel/Button");
            Engine.Wait(5);
            Assert.Equal("SelectLevelUI", ContextMgr.Instance.UI.Page);
        }

        [Fact]
        public void APaidReviveIsRefusedByTheDevice()
        {
            Play.StartRun(levelsPassed: 4);
            // Both values are saved so that the next revive is not free and has to be bought.
            DBMgr.Instance.SaveGameInfo("FreeRebornCount", "1");
            DBMgr.Instance.SaveGameInfo("IsFirstFreeReborn", "False");
            GameInfo.Instance.RoleInfo.CurHp = 0;
            Program.Run("click GameUICanvas/GameUI/DeathPanel/BGPanel/ButtonReborn");
            Engine.Frames(3);
            // A refused purchase must leave health at 0.
            Assert.Equal(0, GameInfo.Instance.RoleInfo.CurHp);
            Assert.Equal("购买失败", ((TipContext)Scenes.Find("GameUICanvas/Win0").GetComponent<ContextHolder>().Context).Text);
        }

        [Fact]
        public void TheBossSpaceIsEnteredFromItsDoorAndLeftWhenTheBossIsKilled()
        {
            Play.StartRun();
            for (int i = 0; i < 500 && Play.Spawned("MonsterSpaceProp") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("MonsterSpaceProp"));
            Engine.Wait(2);
            Assert.True(GameInfo.Instance.isBossSpace);
            Play.NoErrors();
            var boss = Object.FindObjectOfType<MonsterBossObs>();
            Assert.NotNull(boss);
            // curHp is a private instance field read by reflection, so renaming it breaks this
            // test at run time.
            var field = typeof(MonsterBossObs).GetField("curHp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            float hp = (float)field.GetValue(boss);
            for (int i = 0; i < 500 && Play.Spawned("Monster_slm") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("Monster_slm"));
            Program.Run("key A");
            // The monster killed above is the first inactive MonsterObs. Touching the boss with it
            // must damage the boss.
            Program.Touch(Object.FindObjectsOfType<MonsterObs>().First(m => !m.isActive).gameObject, boss.gameObject);
            Assert.True((float)field.GetValue(boss) < hp);
            Assert.False(boss.gameObject.activeSelf);
            // Killing the boss must add exactly one to the boss kill count.
            Assert.Equal(1, GameInfo.Instance.MissionCheck.KillBossCounts);
            Engine.Wait(2.45f); // the longest drop has fallen (2.4 s), and the role has not left yet
            Transform drops = Scenes.Find("DropItemMgr/BossDropListContainer").transform;
            // Each drop still active must rest at a local y of -5, to two decimal places.
            foreach (Transform drop in Enumerable.Range(0, drops.childCount).Select(drops.GetChild).Where(d => d.gameObject.activeSelf))
                Assert.Equal(-5f, drop.localPosition.y, 2);
            // Polls for up to 150 seconds for the role to leave the boss space.
            for (int i = 0; i < 150 && GameInfo.Instance.isBossSpace; i++) Engine.Wait(1);
            Assert.False(GameInfo.Instance.isBossSpace);
            Play.NoErrors();
        }

        [Fact]
        public void EnergyFromTheTrackEntersTheEnlargeSpaceWhereIceBreaksIntoCoins()
        {
            Play.StartRun(levelsPassed: 4);
            Play.PassSection();
            // Three energy pickups are taken, and each one is polled for up to 2000 frames, before
            // the enlarge space is checked.
            for (int i = 0; i < 3; i++)
            {
                for (int f = 0; f < 2000 && Play.Spawned("BiggerProp") == null; f++) Engine.Frames(1);
                Program.Touch(Play.Spawned("BiggerProp"));
            }
            Engine.Wait(2);
            Assert.True(GameInfo.Instance.isEnlargeSpace);
            for (int i = 0; i < 500 && Play.Spawned("IceItem") == null; i++) Engine.Frames(1);
            var ice = Play.Spawned("IceItem");
            int coins = GameInfo.Instance.AccountCheck.CurCoin;
            // The ice is registered with EnlargeSpaceCheck through OnTriggerEnter, then
            // AttackSSItem is called directly so that it breaks the ice.
            Engine.CallMessage(EnlargeSpaceCheck.Instance, "OnTriggerEnter", ice.GetComponentInChildren<Collider>(), true);
            EnlargeSpaceCheck.Instance.AttackSSItem();
            Assert.True(GameInfo.Instance.AccountCheck.CurCoin > coins);
            Play.NoErrors();
        }

        [Fact]
        public void TheFirstLevelRunsItsTutorial()
        {
            Play.StartRun();
            Assert.True(GameUIControl.Instance.IsGuide);
            for (int i = 0; i < 2000 && Play.Spawned("GuideJumpProp") == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned("GuideJumpProp"));
            Assert.True(GameInfo.Instance.IsPause);
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/Game/GuideMask"));
        }

        [Fact]
        public void APartnersSpearKillsAMonsterInItsRangeAfterTheCoolingTime()
        {
            Play.Start();
            // The partner must be set on the UI context before StartRun(start: false) so that the
            // run spawns with it.
            ContextMgr.Instance.UI.Partner = 21001;
            Play.StartRun(start: false);
            Assert.True(RoleController.Instance.WithPartner);
            // Waits 23 seconds so that the partner's skill has cooled down.
            Engine.Wait(23);
            // A slime is taken straight from the ItemsPool, placed 4 units ahead of the role on x
            // and initialised, so that it does not depend on the track.
            var monster = PathologicalGames.PoolManager.Pools["ItemsPool"].Spawn("Monster_slm").GetComponent<MonsterObs>();
            monster.transform.position = RoleController.Instance.transform.position + new Vector3(4, 0, 0);
            monster.Init();
            // Touching the partner's skill check with the monster puts it in range; one second
            // later the monster must be gone.
            Program.Touch(Scenes.Find("Partner/PartnerSkillCheck"), monster.gameObject);
            Engine.Wait(1);
            Assert.False(monster.gameObject.activeSelf);
            Play.NoErrors();
        }

        /// <summary>The role meets the first trigger point of that name on the track, once its road is out.</summary>
        static void Meet(string point)
        {
            // Polls for up to 3000 frames, the longest wait in these tests. A point that never
            // spawns makes the Touch that follows receive null.
            for (int i = 0; i < 3000 && Play.Spawned(point) == null; i++) Engine.Frames(1);
            Program.Touch(Play.Spawned(point));
        }

        [Fact]
        public void TheEighthLevelsRoadsHangSlingRopeSpeedUpLeadAlongAPathMoveTheCameraAndDropIntoAPit()
        {
            Play.StartRun(levelsPassed: 7);
            Play.PassSection();
            var role = RoleController.Instance;
            Meet("SlingTriggerPoint");
            Assert.True(role.isSling);
            Meet("HangTriggerPoint");
            Assert.True(role.isHanging);
            Meet("StropTriggerPoint");
            Assert.True(role.isStrop);
            float speed = GameInfo.Instance.curRunSpeed;
            Meet("FastRunTriggerPoint");
            // The fast-run trigger must multiply the run speed by exactly 1.5, and leaving it must
            // restore the earlier speed.
            Assert.Equal(speed * 1.5f, GameInfo.Instance.curRunSpeed);
            Program.Touch(Play.Spawned("FastRunTriggerPoint"), "OnTriggerExit");
            Assert.Equal(speed, GameInfo.Instance.curRunSpeed);
            // The path and camera points lie in the next section, so a second section is passed
            // here.
            Play.PassSection();
            Meet("StartPathTriggerPoint");
            Assert.True(role.isGoingPath);
            Meet("PathEndTriggerPoint");
            Assert.False(role.isGoingPath);
            Meet("RealtimeYAxisCameraTrriger");
            Assert.True(CameraFollow.instace.isOnRoadRealtimeFollowMode);
            Meet("RoadPitSign");
            Assert.True(role.RoleIsOverPit);
            float hp = GameInfo.Instance.RoleInfo.CurHp;
            Meet("RoadDeadLine");
            Engine.Frames(10);
            // Falling past the dead line must cost exactly one point of health within ten frames.
            Assert.Equal(hp - 1, GameInfo.Instance.RoleInfo.CurHp);
            Engine.Wait(2);
            // Two seconds later the role must be alive and above y = -0.5, that is, back on the
            // track.
            Assert.False(role.isDead);
            Assert.True(role.transform.position.y > -0.5f);
            Play.NoErrors();
        }

        [Fact]
        public void ARunInAFullSuitShowsTheSuitsPropSkillButtonThatPlaysTheSkill()
        {
            Play.Start();
            Program.Run("command UI.SetPage DressUI");
            for (int part = 1; part <= 3; part++)
            {
                // Adds items 11002, 12002 and 13002 for parts 1 to 3, and selects each one as the
                // first item of its part.
                ItemUtil.Add(part * 1000 + 10002, 1);
                Program.Run("click Canvas/DressUI/Dress/Part" + part);
                Program.Run("click Canvas/DressUI/Dress/Items/Item1");
            }
            // Wearing the three parts must give suit type 25 and this suit text.
            Assert.Equal(25, ContextMgr.Instance.Dress.SuitType);
            Assert.Equal("套装技能：雷电", ContextMgr.Instance.Dress.SuitText);
            Program.Run("command UI.SetPage MainUI");
            Play.StartRun(start: false);
            // The suit's skill button in the bottom HUD panel must show during the run, and
            // clicking it must start the skill.
            Assert.Equal("shown", Program.Show(Hud + "BottomPanel/imgld"));
            Program.Run("click " + Hud + "BottomPanel/imgld");
            Assert.True(GameInfo.Instance.RoleInfo.IsLeidianFuti);
            Play.NoErrors();
        }

        [Fact]
        public void TheSkillShieldAndMagnetButtonsWork()
        {
            Play.StartRun(levelsPassed: 1);
            // Gems are set to 100 so that the paid buttons can be afforded and the spending can be
            // seen as a drop below 100.
            ContextMgr.Instance.UI.Gem = 100;
            Program.Run("key X");
            Assert.True(KillHelperCheck.Instance.KillHelperState);
            Program.Run("click " + Hud + "LeftPanel/ButtonShield");
            Assert.True(RoleController.Instance.isOneceShield);
            Program.Run("click " + Hud + "LeftPanel/ButtonMagnet");
            Assert.True(RoleController.Instance.isMagnet);
            Assert.True(ContextMgr.Instance.UI.Gem < 100);
            Engine.Wait(2);
            // A second click on the magnet button two seconds after the first must leave the
            // magnet on four seconds later.
            Program.Run("click " + Hud + "LeftPanel/ButtonMagnet");
            Engine.Wait(4);
            Assert.True(RoleController.Instance.isMagnet);
            Play.NoErrors();
        }

        /// <summary>From the main page into an endless run, until the role runs.</summary>
        static void StartEndless()
        {
            // Goes from the main page through the glory shop and the buy page into an endless run,
            // then waits until the role runs.
            Program.Run("click Canvas/MainUI/Main/RightPanel/btnwujin");
            Program.Run("click Canvas/GloryShopUI/GloryShop/ToGo");
            Program.Run("click Canvas/BuyPlayUI/OpenProp/ToGame");
            Play.UntilTheRoleRuns();
        }

        /// <summary>The role dies and the player gives up, which shows the run's result.</summary>
        static void GiveUp()
        {
            // Health set to 0 shows the death panel. After the 4.5 second wait, closing it gives
            // up and shows the result.
            GameInfo.Instance.RoleInfo.CurHp = 0;
            Engine.Wait(4.5f);
            Program.Run("click GameUICanvas/GameUI/DeathPanel/BGPanel/ButtonClose");
        }

        [Fact]
        public void AnEndlessRunEndsInItsResultWithRecordAndGlory()
        {
            Play.Start(null, 10);
            StartEndless();
            Program.Touch(Play.Spawned("SmallCoinProp"));
            Engine.Wait(2);
            GiveUp();
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/ResultEndlessPanel"));
            // The endless result must add at least 10 glory and save a highest distance other than
            // "0".
            Assert.True(ContextMgr.Instance.UI.Glory >= 10);
            Assert.NotEqual("0", DBMgr.Instance.GetGameInfo("HighestWuJinDistance"));
            // Waits six seconds before the experience text is read; that text must be non-zero and
            // equal to the saved GameExp.
            Engine.Wait(6);
            string exp = Program.Show("GameUICanvas/GameUI/ResultEndlessPanel/Panel/LayoutItem/ItemExp/Text");
            Assert.NotEqual("0", exp);
            Assert.Equal(exp, DBMgr.Instance.GetGameInfo("GameExp"));
            Play.NoErrors();
        }

        [Fact]
        public void TheEndlessResultCountsTheWornDressesExperienceBonusRanksAHighScoreAndKeepsItsExperienceWhenLeftAtOnce()
        {
            Play.Start(null, 10);
            Program.Run("command UI.SetPage DressUI");
            // Item 13001 is worn as the first item of part 3; its bonus is what makes the result
            // show 2% experience.
            ItemUtil.Add(13001, 1);
            Program.Run("click Canvas/DressUI/Dress/Part3");
            Program.Run("click Canvas/DressUI/Dress/Items/Item0");
            Program.Run("command UI.SetPage MainUI");
            StartEndless();
            // Setting a pickup score of 20000 must make the result show that 36% of players are
            // beaten.
            GameInfo.Instance.AccountCheck.PickupScore = 20000;
            GiveUp();
            const string result = "GameUICanvas/GameUI/ResultEndlessPanel/Panel/";
            Assert.Equal("2%", Program.Show(result + "LayoutItem/ItemExp/TextPercent"));
            Assert.Equal("36%", Program.Show(result + "ImageChaoYue/TextTranscend"));
            // Clicking the result's button at once must lead to BuyPlayUI and still leave GameExp
            // saved as non-zero.
            Program.Run("click " + result + "Button");
            Engine.Wait(5);
            Assert.Equal("BuyPlayUI", ContextMgr.Instance.UI.Page);
            Assert.NotEqual("0", DBMgr.Instance.GetGameInfo("GameExp"));
            Play.NoErrors();
        }

        [Fact]
        public void TheRolesSkillInAnEndlessRunDropsSilverCoins()
        {
            string folder = Play.Start(null, 10);
            // Saves role 1 at level 2, then restarts from the same folder so that the endless run
            // uses that level.
            DBMgr.Instance.SavePublicInfo("RoleLevel", 1, "2");
            Play.Start(folder);
            StartEndless();
            Engine.Wait(1.5f);
            Program.Run("key X");
            Engine.Wait(1);
            // After the skill key and one second of waiting, the drop container clone must be
            // shown.
            Assert.Equal("shown", Program.Show("DropItemMgr/ItemsListContainer(Clone)"));
            Play.NoErrors();
        }

        [Fact]
        public void ATreasureHuntEndsInItsResultAndLeadsBackToTheMaps()
        {
            Play.Start(null, 10);
            // Seeds Unity's random generator with 1 so that the hunt's track, and the coin path
            // below, are the same on every run.
            Random.InitState(1);
            int gold = ContextMgr.Instance.UI.Gold;
            Program.Run("click Canvas/MainUI/Main/RightPanel/btnfindgem");
            Program.Run("click Canvas/FindGemUI/FindGem/Items/Item0");
            Program.Run("click Canvas/BuyPlayUI/OpenProp/ToGame");
            Play.UntilTheRoleRuns();
            Play.PassSection();
            // The coin is found by its full scene path, so the section name with #2 and the group
            // index must match the generated track.
            string coin = "SectionMgr/MainSection/Section:1#2/ItemGruopGO:1/SmallCoinProp001";
            for (int i = 0; i < 2000 && Scenes.Find(coin) == null; i++) Engine.Frames(1);
            Program.Run("touch " + coin);
            GiveUp();
            Assert.Equal("shown", Program.Show("GameUICanvas/GameUI/ResultXunBaoPanel"));
            // The single coin touched must show as 1 gold in the result and add exactly 1 to the
            // UI gold.
            Assert.Equal("1", Program.Show("GameUICanvas/GameUI/ResultXunBaoPanel/Panel/TextGold"));
            Assert.Equal(gold + 1, ContextMgr.Instance.UI.Gold);
            Program.Run("click GameUICanvas/GameUI/ResultXunBaoPanel/Panel/Button");
            Engine.Wait(5);
            Assert.Equal("FindGemUI", ContextMgr.Instance.UI.Page);
            Play.NoErrors();
        }

        [Fact]
        public void ATroddenSlimeSpringsTheRoleForward()
        {
            Play.StartRun(levelsPassed: 1);
            Play.PassSection();
            for (int i = 0; i < 2000 && Play.Spawned("Monster_slm") == null; i++) Engine.Frames(1);
            var role = RoleController.Instance;
            Program.Run("key Space");
            // Polls for up to 200 frames until the role's vertical move turns negative, meaning it
            // is falling.
            for (int i = 0; i < 200 && role.moveDelta.y >= 0; i++) Engine.Frames(1);
            GameObject monster = Play.Spawned("Monster_slm");
            // The slime is placed four units under the falling role, so that the touch counts as
            // treading on it.
            monster.transform.position = role.transform.position + new Vector3(0, -4, 0);
            float x = monster.transform.position.x;
            Program.Touch(monster);
            Engine.Wait(0.5f);
            // Within half a second the role must be at least 7 units past the slime's x. The
            // message reports both values on failure.
            Assert.True(role.transform.position.x >= x + 7, role.transform.position.x + " < " + x);
            Play.NoErrors();
        }

        [Fact]
        public void AMonsterTakenAgainFromThePoolIsNoLongerTrodden()
        {
            Play.StartRun(levelsPassed: 1);
            Play.PassSection();
            for (int i = 0; i < 2000 && Play.Spawned("Monster_slm") == null; i++) Engine.Frames(1);
            var monster = Play.Spawned("Monster_slm").GetComponent<SpringMonsObs>();
            // The monster's own transform is set as its target before BeTread, and treading must
            // disable it.
            monster.targetPosition = monster.transform;
            monster.BeTread();
            Assert.False(monster.gameObject.activeSelf);
            // Spawning a slime again from the ItemsPool must return the same instance, and Init
            // must clear its trodden flag.
            var again = PathologicalGames.PoolManager.Pools["ItemsPool"].Spawn("Monster_slm").GetComponent<MonsterObs>();
            again.Init();
            Assert.Same(monster, again);
            Assert.False(again.isTreadMons);
        }
    }
}
