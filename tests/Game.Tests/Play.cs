using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolbeTro;

namespace Game.Tests
{
    /// <summary>Starts the game as the host does, in a new persistent folder, with the game's static state as at launch.</summary>
    public static class Play
    {
        static readonly Assembly game = typeof(ContextMgr).Assembly;
        static readonly List<KeyValuePair<FieldInfo, object>> launchState = StaticFields().Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
        public static readonly List<string> Log = new List<string>();

        static IEnumerable<FieldInfo> StaticFields()
        {
            return game.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
        }

        /// <summary>A launch (on a new persistent folder unless one is given): the frames run until the main page shows; with
        /// levels passed, those are saved as passed with three crowns and the game is launched again.</summary>
        public static string Start(string folder = null, int levelsPassed = 0)
        {
            var db = (DBMgr)typeof(Singleton<DBMgr>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (db != null) db.Close();
            DG.Tweening.DOTween.KillAll();
            Engine.Reset();
            foreach (var kv in launchState) kv.Key.SetValue(null, kv.Value);
            foreach (Type t in game.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
                t.BaseType.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            folder = folder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Log.Clear();
            Application.logMessageReceived += (text, trace, type) => Log.Add(type + ": " + text + " " + string.Join(" < ", trace.Split('\n').Where(l => l.Contains("/src/")).Take(3).Select(l => l.Trim())));
            Scenes.Register(FindRoot(), folder);
            SceneManager.Load("Loading");
            Engine.Wait(5);
            if (levelsPassed == 0) return folder;
            for (int level = 1; level <= levelsPassed; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            return Start(folder);
        }

        /// <summary>From the main page into the first level not passed (level 1 runs its tutorial), until the role runs.</summary>
        public static void StartRun(int levelsPassed = 0, bool start = true)
        {
            if (start) Start();
            for (int level = 1; level <= levelsPassed; level++) DBMgr.Instance.SavePublicInfo("AllLevelData", level, "3");
            Program.Run("click Canvas/MainUI/Main/RightPanel/btngo");
            Program.Run("click Canvas/SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo");
            UntilTheRoleRuns();
        }

        /// <summary>Lets the frames run until the run scene's role runs, unpaused.</summary>
        public static void UntilTheRoleRuns()
        {
            for (int i = 0; i < 2000 && (RoleController.Instance == null || !RoleController.Instance.isStartRun || GameInfo.Instance.IsPause); i++) Engine.Frames(1);
        }

        /// <summary>The first active object on the track whose name starts with the prefab's name.</summary>
        public static GameObject Spawned(string prefab)
        {
            return SectionMgr.Instance.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name.StartsWith(prefab));
        }

        /// <summary>The role meets the leave collider of the current section, once its roads are out.</summary>
        public static void PassSection()
        {
            var sections = SectionMgr.Instance.CurSectionList;
            for (int i = 0; i < 500 && sections.leaveColliderList.Count == 0; i++) Engine.Frames(1);
            Program.Touch(sections.leaveColliderList[0].gameObject);
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "Game.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>The errors and exceptions the game logged since the launch.</summary>
        public static string[] Errors { get { return Log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).ToArray(); } }

        /// <summary>Waits out a claim's award overlay, which takes every tap for the ~2 s it shows, as a player does.</summary>
        public static void AwardsGone() { Engine.Wait(3); }

        /// <summary>Fails with the logged errors, if any.</summary>
        public static void NoErrors() { Xunit.Assert.True(Errors.Length == 0, string.Join("\n", Errors)); }
    }
}
