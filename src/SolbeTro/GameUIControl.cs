/*
 * Caches the in-game UI panels found under fixed child paths, hides them, and then serves as one
 * static entry point that forwards show/hide and HUD calls to the right panel. Awake only
 * publishes the static Instance. Init must run after Awake and before any other method, because
 * the private panel fields stay null until Init looks them up. Most methods pass their arguments
 * straight to one panel. The game panel receives every HUD, boss, countdown, skill and guide call.
 * The IsGuide property keeps a flag and sends its inverse to the game panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    /// <summary>
    /// 控制游戏内ui的显示隐藏
    /// </summary>
    public class GameUIControl:MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awakened instance; other code reaches the panels
        /// through it.
        /// </summary>
        public static GameUIControl Instance;

        /// <summary>
        /// 游戏UI
        /// </summary>
        private GameObject gameGO;
        /// <summary>
        /// Shares the "GameUI/Game" node with gameGO. It is the only panel that Init initialises
        /// directly, and it receives every HUD call below.
        /// </summary>
        private PanelGameControl scPanelGameControl;


        /// <summary>
        /// 菜单UI
        /// </summary>
        private PanelMenuControl scPanelMenuControl;

        /// <summary>
        /// 死亡UI
        /// </summary>
        public PanelDeathControl scPanelDeathControl;

        /// <summary>
        /// 结算场景战败UI
        /// </summary>
        private PanelResultLoseControl scPanelResultLoseControl;

        /// <summary>
        /// 结算场景胜利UI
        /// </summary>
        private PanelResultWinControl scPanelResultWinControl;

        /// <summary>
        /// 结算场景无尽UI
        /// </summary>
        private PanelEndlessControl scPanelEndlessControl;

        /// <summary>
        /// 结算场景寻宝UI
        /// </summary>
        private PanelFindGemControl scPanelFindGemControl;

        /// <summary>
        /// 奖励UI
        /// </summary>
        public PanelRewardControl scPanelRewardControl;

        /// <summary>
        /// 礼包
        /// </summary>
        public GameUIGiftControl scGameUIGiftControl;

        public GameUIInfo info = new GameUIInfo();

        public TipMono tipMono;

        void Awake()
        {
            GameUIControl.Instance = this;
        }

        public void Init()
        {
            // Each Find path must exist under this transform: Transform.Find returns null for a
            // missing child, the chained call then throws, and Init stops before the later panels
            // are cached.
            gameGO = transform.Find("GameUI/Game").gameObject;
            scPanelGameControl = transform.Find("GameUI/Game").GetComponent<PanelGameControl>();
            scPanelMenuControl = transform.Find("GameUI/MenuPanel").GetComponent<PanelMenuControl>();
            scPanelDeathControl = transform.Find("GameUI/DeathPanel").GetComponent<PanelDeathControl>();
            scPanelResultLoseControl = transform.Find("GameUI/ResultLosePanel").GetComponent<PanelResultLoseControl>();
            scPanelResultWinControl = transform.Find("GameUI/ResultWinPanel").GetComponent<PanelResultWinControl>();
            scPanelEndlessControl = transform.Find("GameUI/ResultEndlessPanel").GetComponent<PanelEndlessControl>();
            scPanelFindGemControl = transform.Find("GameUI/ResultXunBaoPanel").GetComponent<PanelFindGemControl>();
            scPanelRewardControl = transform.Find("GameUI/RewardPanel").GetComponent<PanelRewardControl>();
            tipMono = transform.Find("GameUI/TipMono").GetComponent<TipMono>();
            scGameUIGiftControl = transform.Find("GiftPack").GetComponent<GameUIGiftControl>();
          
            // GetComponent returns null when GiftPack has no GameUIGiftControl, so one is added at
            // runtime; the other panels have no such fallback and must already carry their
            // component.
            if (scGameUIGiftControl == null)
            {
                scGameUIGiftControl = transform.Find("GiftPack").gameObject.AddComponent<GameUIGiftControl>();
            }

            // Only the game panel gets an explicit Init call, and it runs before the other panels
            // are hidden.
            scPanelGameControl.Init();

            CreateAllPanel();

            // Resets GlobalVarMgr.IsWinBack to false on every Init.
            GlobalVarMgr.IsWinBack = false;
        }

        /// <summary>
        /// 隐藏所有的UI
        /// </summary>
        void CreateAllPanel()
        {
            scPanelMenuControl.gameObject.SetActive(false);
            scPanelDeathControl.gameObject.SetActive(false);
            scPanelResultLoseControl.gameObject.SetActive(false);
            scPanelResultWinControl.gameObject.SetActive(false);
            scPanelEndlessControl.gameObject.SetActive(false);
            scPanelFindGemControl.gameObject.SetActive(false);
            scPanelRewardControl.gameObject.SetActive(false);
        }

        /// <summary>
        /// pauseGame defaults to false; the id and the flag go unchanged to the gift control set up
        /// in Init.
        /// </summary>
        public void ShowGift(int giftId,bool pauseGame=false)
        {
            scGameUIGiftControl.Show(giftId,pauseGame);
        }
        /// <summary>
        /// Waits three seconds, then shows gift 6 with pauseGame set to true.
        /// </summary>
        IEnumerator AA()
        {
            yield return new WaitForSeconds(3);
            ShowGift(6,true);
        }



        /// <summary>
        /// 显示菜单ui
        /// </summary>
        /// <param name="isShow"></param>
        public void showMenu(bool isShow)
        {
            // Like the other show methods below, this only forwards isShow. Showing one panel does
            // not hide any other, so callers such as the death panel hide one panel before showing
            // the next.
            scPanelMenuControl.Show(isShow);
        }

        /// <summary>
        /// 显示死亡ui
        /// </summary>
        /// <param name="isShow"></param>
        public void showDeathPanel(bool isShow)
        {
            scPanelDeathControl.Show(isShow);
        }

        /// <summary>
        /// 显示失败界面
        /// </summary>
        /// <param name="isShow"></param>
        public void showResultLosePanel(bool isShow)
        {
            scPanelResultLoseControl.Show(isShow);
        }

        /// <summary>
        /// 显示胜利界面
        /// </summary>
        /// <param name="isShow"></param>
        public void showResultWinPanel(bool isShow)
        {
            scPanelResultWinControl.Show(isShow);
        }

        /// <summary>
        /// 显示无尽界面
        /// </summary>
        /// <param name="isShow"></param>
        public void showResultWuJingPanel(bool isShow)
        {
            scPanelEndlessControl.Show(isShow);
        }

        /// <summary>
        /// 显示寻宝界面
        /// </summary>
        /// <param name="isShow"></param>
        public void showResultXunBaoPanel(bool isShow)
        {
            scPanelFindGemControl.Show(isShow);
        }


        /// <summary>
        /// 显示奖励界面
        /// </summary>
        /// <param name="isShow"></param>
        public void showRewardPanel(bool isShow)
        {
            scPanelRewardControl.Show(isShow);
        }
        /// <summary>
        /// 说话
        /// </summary>
        public void Speak(int attNum)
        {
            scPanelGameControl.Speak(attNum);
        }
        public void ShowPerfect(int num, int score)
        {
            scPanelGameControl.ShowPerfect(num, score);
        }
        /// <summary>
        /// 显示分数金钱等
        /// </summary>
        public void ShowScoreAndCoin(int numScore, int numCoin)
        {
            scPanelGameControl.ShowScoreAndCoin(numScore, numCoin);
        }
        /// <summary>
        /// 显示任务提示
        /// </summary>
        public void ShowMissionTips()
        {
            scPanelGameControl.ShowMissionTips();
        }
        public void ShowGameUI(bool isShow)
        {
            scPanelGameControl.ShowGameUI(isShow);
        }
        /// <summary>
        /// The defaults of zero time, zero delay and no callback are passed through unchanged; the
        /// game panel decides what they mean.
        /// </summary>
        public void ShowBossUI(bool isShow, float time = 0, float delayTime = 0, Action action = null)
        {
            scPanelGameControl.ShowBossUI(isShow, time, delayTime, action);
        }
        public void ShowBossHp(bool isShow, int hp, int life)
        {
            scPanelGameControl.ShowBossHp(isShow, hp, life);
        }
        public void SetBossHp(int nowHp)
        {
            scPanelGameControl.SetBossHp(nowHp);
        }
        public void StopBossCountDown(bool isStop)
        {
            scPanelGameControl.StopBossCountDown(isStop);
        }
        /// <summary>
        /// 显示倒计时
        /// </summary>
        /// <param name="countTime">倒计时时间</param>
        /// <param name="waitTime">进度条延迟时间</param>
        /// <param name="isShow"></param>
        /// <param name="node">隐藏节点</param>
        /// <param name="action"></param>
        public void ShowCountDown(float countTime, float waitTime, bool isShow = true, GameObject node = null, Action action = null)
        {
            scPanelGameControl.ShowCountDown(countTime, waitTime, isShow, node, action);
        }

        public void UpdateRoleSkillCD(float pre)
        {
            scPanelGameControl.UpdateRoleSkillCD(pre);
        }
        /// <summary>
        /// 新手引导界面是否显示
        /// </summary>
        private bool isGuide=false;
        /// <summary>
        /// Setting IsGuide stores the value and sends its inverse to GuideActive, so turning the
        /// guide on passes false. The call happens on every set, even when the value does not
        /// change.
        /// </summary>
        public bool IsGuide
        {
            get { return isGuide; }
            set
            {
                isGuide = value;
                scPanelGameControl.GuideActive(!IsGuide);
            }
        }
        public void ShowGuide(GuideType type)
        {
            scPanelGameControl.ShowGuide(type);
        }
    }
}
