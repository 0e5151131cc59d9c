/*
 * Checks the launch path through Play.Start: a fresh folder leads to the main page with a new
 * player's gold, stamina and database rows, a second launch on the same folder reads back what the
 * first one saved, and Escape quits. Each test launches again because Play.Start first restores
 * the game's static fields and clears every singleton.
 */
using UnityEngine;
using Xunit;
using SolbeTro;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void FirstStartShowsTheNoticeThenTheMainPageWithANewPlayersValues()
        {
            Play.Start();
            Assert.False(GlobalVarMgr.FirstEnter);
            Assert.Equal("MainUI", ContextMgr.Instance.UI.Page);
            Assert.Equal(1000, ContextMgr.Instance.UI.Gold);
            Assert.Equal(20, ContextMgr.Instance.UI.Power);
            Assert.Equal("UI", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Play.NoErrors();
        }

        [Fact]
        public void SecondStartReusesTheDatabasesTheFirstOneWrote()
        {
            string folder = Play.Start();
            ContextMgr.Instance.UI.Gold = 4321;
            DBMgr.Instance.SaveGameInfo("GameExp", "150");
            // Passing the folder back keeps the databases while static state and singletons are
            // reset, so the 4321 gold and the GameExp row of 150 can only come from what was
            // written to disk.
            Play.Start(folder);
            Assert.Equal(4321, ContextMgr.Instance.UI.Gold);
            Assert.Equal("150", DBMgr.Instance.GetGameInfo("GameExp"));
            Play.NoErrors();
        }

        [Fact]
        public void EscapeAsksToQuitAndTheDeviceAnswers()
        {
            Play.Start();
            Input.PressKey(KeyCode.Escape);
            // Two frames run so the key press is read and the quit request goes through before
            // hasQuit is checked.
            Engine.Frames(2);
            Assert.True(Application.hasQuit);
        }

        [Fact]
        public void FirstRunDatabasesAnswerWhatDBMgrAsksForANewPlayer()
        {
            Play.Start();
            Assert.Equal("True", DBMgr.Instance.GetGameInfo("IsFirstPlay"));
            Assert.Equal("1", DBMgr.Instance.GetConfigDic("Item")[1]["Type"]);
            Assert.Equal(new[] { "1", "0", "0", "0", "0" }, DBMgr.Instance.GetPublicInfo("RoleLevel"));
        }
    }
}
