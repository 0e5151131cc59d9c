/*
 * Drives one run: Awake sets up GameInfo and the data models, and Start initializes the scene
 * controllers in order, subscribes to HP and MP changes, and spawns the role. Keyboard input and
 * the public methods forward jump, attack and skill actions to RoleController. HP reaching zero
 * leads to death handling, a full MP bar opens the enlarge space, and the pause, win, lose and
 * space methods coordinate GameInfo flags, audio and UI panels.
 */
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class GameController : MonoBehaviour
    {
        //控制属性
        public static GameController Instance = null;

        //游戏初始化
        void Awake()
        {
            Instance = this;
            // GameInfo.Init runs in Awake so that Start methods can read the run state.
            MonoSingletonBase<GameInfo>.Instance.Init();
            Singleton<MonsterModel>.Instance.Init();
            Singleton<CollectionPropModel>.Instance.Init();
        }
        void Start()
        {
            EnvironmentControllor.Instance.Init();
            GameUIControl.Instance.Init();
            RoleController.Instance.Init();
            PartnerController.Instance.Init();
            // Any exception from the tutorial setup is caught and logged, so startup continues
            // without it.
            try
            {
                MonoSingletonBase<RunGuideController>.Instance.Init();
            }
            catch
            {
                Debug.Log("未初化新手教程");
            }
            SectionMgr.Instance.Init();
            // From here on, HPChange and MpChange react to every later change of the role's HP and
            // MP.
            MonoSingletonBase<GameInfo>.Instance.RoleInfo.RoleHpChangeEvent += HPChange;
            MonoSingletonBase<GameInfo>.Instance.RoleInfo.RoleMpChangeEvent += MpChange;
            StartGameFromLoading();
        }

        void Update()
        {
            // In this else-if chain at most one of jump, attack or skill is handled per frame, in
            // that priority.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                //跳跃
                Jump();
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                //攻击
                Attack();
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                //技能
                RoleController.Instance.roleSkill.CheckSkill(true);
            }
        }



        //玩家跳跃
        public void Jump()
        {
            RoleController.Instance.Jump();
        }

        //玩家攻击
        public void Attack()
        {
            RoleController.Instance.Attack();
        }

        //释放技能
        public void PlaySkill()
        {
            RoleController.Instance.roleSkill.CheckSkill(false);
        }

        #region GameMode
        /// <summary>
        /// 当获取焦点时
        /// </summary>
        /// <param name="focusStatus"></param>
        void OnApplicationFocus(bool focusStatus)
        {
            // Because && binds tighter than ||, this returns when the run has started and is
            // paused, or when the run is won; otherwise losing focus opens the menu and pauses.
            if (RoleController.Instance.isStartRun && MonoSingletonBase<GameInfo>.Instance.IsPause || MonoSingletonBase<GameInfo>.Instance.IsWin)
            {
                return;
            }
            if (focusStatus == false)
            {
                GameUIControl.Instance.showMenu(true);
                PauseGame();
            }
        }



        /// <summary>
        /// 从Loading之后开始赋值
        /// </summary>
        public void StartGameFromLoading()
        {
            RoleController.Instance.Born();
        }

        public void PauseGame(bool includeMusic = true)
        {
            // Music keeps playing when includeMusic is false; the pause flag and the role are
            // paused either way.
            if (includeMusic) AudioManger.Instance.PauseMusic();
            MonoSingletonBase<GameInfo>.Instance.IsPause = true;
            RoleController.Instance.PauseGame();
        }

        public void ResumeGame()
        {
            AudioManger.Instance.UnpauseMusic();
            MonoSingletonBase<GameInfo>.Instance.IsPause = false;
            RoleController.Instance.ResumeGame();
        }

        /// <summary>
        /// 重生玩家
        /// </summary>
        public void Reborn()
        {
            RoleController.Instance.roleSkill.PlayHongHuang(false);
            RoleController.Instance.Reborn(false);
        }

        public void Die()
        {
            //炸药和尚秒杀
            if (RoleController.Instance.roleSkill.CheckDeathBeikeng())
            {
                // When this check returns true, the role does not die and no death panel is shown.
                return;
            }

            RoleController.Instance.animatorManager.IsDead = true;
            RoleController.Instance.Die();

            //显示死亡界面
            GameUIControl.Instance.showDeathPanel(true);
        }

        void HPChange(float hp)
        {
            // Zero or below counts as death; the value is the combined total from
            // RoleRTInfo.CurHp, so extra HP must also be used up.
            if (hp <= 0)
            {
                Die();
            }
        }

        /// <summary>
        /// 游戏胜利。播放庆祝动画，动画播放完毕再展示胜利面板。
        /// </summary>
        public void Win()
        {
            MonoSingletonBase<GameInfo>.Instance.IsWin = true;

            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_Win);

            // Invoke finds the method by its name string, so renaming DelayShowWinUI breaks the
            // delayed panel.
            Invoke("DelayShowWinUI", 1.8f);
            ItemEffect.Instance.PlayItemEffect(CameraFollow.instace.transform.position - new Vector3(0f, 1.68f, -3.9f), "GuangKaWangCheng", 0, false);
        }

        void DelayShowWinUI()
        {
            GameUIControl.Instance.showResultWinPanel(true);
        }

        public void Lose()
        {
            GameUIControl.Instance.showResultLosePanel(true);
        }

        public void RestartGame()
        {
            Debug.Log("重新（重头）开始游戏");
        }



        #endregion

        #region EquipmentFunction

        //使用磁铁
        public void UseMagnet()
        {
            RoleController.Instance.Magnet(5, MagnetCheck.MagnetColliderType.Large);
        }

        //使用一次性盾牌
        public void UseShieldCheck()
        {
            // Uses a shield only when one is in stock and none is active; the decrement goes
            // through PropInfo.Shield, which stores the new stock and raises its event.
            if (MonoSingletonBase<GameInfo>.Instance.PropCheck.Shield > 0 && !RoleController.Instance.isOneceShield)
            {
                RoleController.Instance.OneceShield();
                MonoSingletonBase<GameInfo>.Instance.PropCheck.Shield--;
            }
        }

        #endregion

        #region SpaceFunction

        /// <summary>
        /// 进入boss空间
        /// </summary>
        public void EnterBossSpace()
        {
            BossSpace.Instance.EnterSpace();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_EnterSpace);
            GameUIControl.Instance.ShowGameUI(false);
        }

        public void ExitBossSpace()
        {
            BossSpace.Instance.ExitSpace();
            GameUIControl.Instance.ShowGameUI(true);
        }

        /// <summary>
        /// 进入变大空间
        /// </summary>
        public void EnterEnlargeSpace()
        {
            EnlargeSpace.Instance.EnterSpace();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_EnterSpace);
            GameUIControl.Instance.ShowGameUI(false);
        }

        public void ExitEnlargeSpace()
        {
            EnlargeSpace.Instance.ExitSpace();
            GameUIControl.Instance.ShowGameUI(true);
        }

        #endregion

        void MpChange(float mp)
        {
            // RoleRTInfo caps MP at maxMp, 3 by default, so reaching the cap opens the enlarge
            // space; resetting MP to 0 raises the event again, but 0 fails this test, so it does
            // not loop.
            if (mp >= 3)
            {
                EnterEnlargeSpace();
                MonoSingletonBase<GameInfo>.Instance.RoleInfo.CurMp = 0f;
            }
        }


    }
}
