/*
 * Scene singleton for the UI. It loads ConfigData on Awake, takes the UIContext from its
 * ContextHolder in Start, and, when OpenMusic is set, opens the back UI and plays the UI
 * background music. It also forwards page changes, shows tips in WinManager window 0, sends Escape
 * to the Android exit, and closes DBMgr and saves role info when the app pauses or quits.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Presentation;
using System;

namespace SolbeTro
{
    public class UIManager :MonoSingletonBase<UIManager>
    {
        public ContextHolder ContextHolder;

        
        public bool OpenMusic;

        UIContext Context;
        private static bool fristStartMusic = true;

        void Awake()
        {
      
            // Runs in Awake, so ConfigData is initialised before any Start reads it.
            Init();
        }
        void Start()
        {

            // A context that is not a UIContext leaves Context null, and then SetPage throws;
            // SetPage called before Start hits the same null.
            Context = ContextHolder.Context as UIContext;
       
            if (OpenMusic)
            {              
                MonoSingletonBase<SceneInMgr>.Instance.OpenBackUI();
            }
            if (OpenMusic)
            {
                AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_UI);
            }

        }

        private void startBgMusic()
        {

            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_UI);
        }

        public override void Init()
        {
            Singleton<ConfigData>.Instance.Init();
        }

        

        public void SetPage(String page)
        {
            Context.SetPage(page);
        }

        public static void Tip(string text, System.Action finishCallBack = null)
        {

            // Replaces any callback still pending on WinManager; it runs when that window is
            // closed through CloseWin.
            MonoSingletonBase<WinManager>.Instance.finishCallBack = finishCallBack;

            MonoSingletonBase<WinManager>.Instance.OpenWin(0, text);
        }

        void Update()
        {
            //导航返回键
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AndroidIFConnecter.Instance.ExitGame();
            }
        }

        public void Quit()
        {
            Debug.LogError("Quit");
            Application.Quit();
        }

        void OnApplicationPause(bool Status)
        {
            // Saves only when the app goes into pause, not when it resumes.
            if (Status)
            {
                Singleton<DBMgr>.Instance.Close();
                Singleton<RoleModel>.Instance.SaveInfoWhenOut();
            }
        }

        void OnApplicationQuit()
        {
            Singleton<DBMgr>.Instance.Close();
            Singleton<RoleModel>.Instance.SaveInfoWhenOut();
        }
    }
}
