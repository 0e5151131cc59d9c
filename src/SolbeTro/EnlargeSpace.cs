/*
 * Runs the timed enlarged fast-run area. EnterSpace pulls the camera back and raises its follow
 * speed. IEEnter saves shields, position and run speed, swaps in the enlarged sections and
 * background, and after 1.4 s starts the hero at four times the original run speed. When the
 * countdown ends it calls GameController.ExitEnlargeSpace. ExitSpace and IEExitEffect restore the
 * camera, position, main sections, music, saved speed and shields. isEnlargeSpace marks the whole
 * visit and isEnlargeSpaceDisappear marks the transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace SolbeTro
{
    public class EnlargeSpace : MonoBehaviour
    {
        public static EnlargeSpace Instance = null;

        void Awake()
        {
            Instance = this;
        }

        public GameObject backgroundGO = null;  //场景背景
        public ParticleSystem beginEnd = null;  //臭屁效果
        public float EnlargeSpaceTime = 80;  //持续时间

        Vector3 originalPlayerPos;
        Vector3 holeAboveVec = new Vector3(0, (float)10f, 0);  //将洞穴隐藏至地图顶部或上方的向量
        Vector3 playerAboveVec = new Vector3(0, (float)5f, 0); //将玩家隐藏至地图顶部或上方的向量

        /// <summary>
        /// Scales the run speed (origRunSpeed × 4), the animation speed (4 × 0.35 = 1.4) and the
        /// camera's x follow speed (2 × 4 = 8).
        /// </summary>
        float speedRatio = 4f;//速度的比率
        bool isShield; //记录原先有无护盾
        bool isOneceShield;

        RoleController RoleCtrl;
        float count = 3;

        //进入秘洞
        public void EnterSpace()
        {
            RoleCtrl = RoleController.Instance;
            // A dead or flying hero cannot enter, and nothing is changed in that case.
            if (RoleCtrl.isDead || RoleCtrl.isFly)
                return;

            GameInfo.Instance.isEnlargeSpace = true;

            beginEnd.gameObject.SetActive(true);
            beginEnd.Play();

            StopCoroutine("IEEnter");
            StartCoroutine("IEEnter");

            CameraFollow.instace.cameraPosOffset = new Vector3(1, 2.5f, -7); //将镜头拉远，即抬高并远离主人公的视野
            // The faster follow lets the camera keep up with the fourfold run; RecoverFollowSpeed
            // in ExitSpace undoes it.
            CameraFollow.instace.ChangeFollowSpeed(new Vector3(2f * speedRatio, 12, 4));

            PartnerController.Instance.HidePartner();
        }

        IEnumerator IEEnter()
        {
            GameInfo.Instance.isEnlargeSpaceDisappear = true;

            AudioManger.Instance.StopMusic();

            if (RoleCtrl.isShield)
            {
                isShield = true;
                RoleCtrl.isShield = false;
                RoleCtrl.ShieldParticle(false);
            }
            else
                isShield = false;
            if (RoleCtrl.isOneceShield)
            {
                isOneceShield = true;
                RoleCtrl.isOneceShield = false;
                RoleCtrl.ShieldParticle(false);
            }
            else
                isOneceShield = false;

            RoleCtrl.SetActorSkin(false);

            originalPlayerPos = RoleCtrl.transform.position;     //记录进入之前的位置
            RoleCtrl.transform.localPosition = new Vector3(0.0f, 0.84f, 0);
            // Passing the new far offset makes the snap use the pulled-back view right away.
            CameraFollow.instace.FocusOnPlayer(RoleCtrl.transform.position, CameraFollow.instace.cameraPosOffset);    //镜头设定在人位置观察

            SectionMgr.Instance.InitEnlargeSpaceSectionList();
            yield return new WaitForSeconds(0.3f);

            gameObject.SetActive(true);
            backgroundGO.SetActive(true);
            EnvironmentControllor.Instance.Hide();      //隐藏原先的背景和云
            BackgroundControllor.Instance.gameObject.SetActive(false);

            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game_Enlarge);//播放音乐

            yield return new WaitForSeconds(0.3f);

            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;
            RoleCtrl.isStopRun = true; //停留在空间里
            RoleCtrl.animatorManager.Idle();

            // The speed from before entry is kept for the exit; the in-area speed comes from
            // origRunSpeed, not from it.
            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.curRunSpeed;
            GameInfo.Instance.curRunSpeed = GameInfo.Instance.origRunSpeed * 0f;

            RoleCtrl.SetActorSkin(true);
            RoleCtrl.EnlargeSpaceBorn();

            // Countdown expiry leaves through GameController, not by calling ExitSpace here.
            GameUIControl.Instance.ShowBossUI(true, EnlargeSpaceTime, 0.8f, () =>
            {
                GameController.Instance.ExitEnlargeSpace();
            });

            yield return new WaitForSeconds(0.8f);

            GameInfo.Instance.isEnlargeSpaceDisappear = false;
            RoleCtrl.isStopRun = false; //继续运行
            RoleCtrl.animatorManager.Run();
            // For example, origRunSpeed 5 gives 20 in the area.
            GameInfo.Instance.curRunSpeed = GameInfo.Instance.origRunSpeed * speedRatio;
            RoleCtrl.StartRun();
            RoleCtrl.animatorManager.SetSpeed(speedRatio * 0.35f);

            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;

            beginEnd.gameObject.SetActive(false);
        }

        /// <summary>
        /// 退出放大空间
        /// </summary>
        public void ExitSpace()
        {
            beginEnd.gameObject.SetActive(true);
            beginEnd.Play();
            GameInfo.Instance.curRunSpeed = 0;
            GameInfo.Instance.isEnlargeSpaceDisappear = true;

            RoleCtrl.SetActorSkin(false);
            RoleCtrl.transform.position = originalPlayerPos;

            StopCoroutine("IEExitEffect");
            StartCoroutine("IEExitEffect");

            CameraFollow.instace.RecoverFollowSpeed();
            CameraFollow.instace.cameraPosOffset = new Vector3(0, 0, 0);//原先视野镜头更改
            CameraFollow.instace.isCanMove = false;
        }

        /// <summary>
        /// Music stops before the 0.5 s wait. Sections, background and the main music come back
        /// after it.
        /// </summary>
        IEnumerator IEExitEffect()
        {
            AudioManger.Instance.StopMusic();

            yield return new WaitForSeconds(0.5f);//臭屁动画50%匹配

            backgroundGO.SetActive(false);
            SectionMgr.Instance.EnlargeSectionList.RecycleSectionList();
            SectionMgr.Instance.CurSectionList = SectionMgr.Instance.MainSectionList;//将课程设定为主场景
            EnvironmentControllor.Instance.Show();
            BackgroundControllor.Instance.gameObject.SetActive(true);//将洞穴变为最小，主场景变长正常
            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game);//播放音乐

            RoleCtrl.ExitEnlargeSpace();
            RoleCtrl.transform.parent = null;

            GameInfo.Instance.isEnlargeSpaceDisappear = false;
            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;
            RoleCtrl.animatorManager.SetSpeed(1f);

            RoleCtrl.SetActorSkin(true);
            RoleCtrl.animatorManager.Drop2();

            // Holds the hero 5 units above his saved spot for four frames so he drops back onto
            // the run.
            for (int i = 0; i < 4; i++)
            {
                RoleCtrl.transform.position = originalPlayerPos + playerAboveVec;
                yield return 0;
            }
            PartnerController.Instance.ReshowPartner();
            RoleCtrl.animatorManager.Drop2();

            yield return new WaitForSeconds(0.2f);

            CameraFollow.instace.isCanMove = true;

            // Focuses on the saved spot, not on the hero's raised position.
            CameraFollow.instace.FocusOnPlayer(originalPlayerPos);
            // Returns the speed saved on entry.
            GameInfo.Instance.curRunSpeed = GameInfo.Instance.tmpRunSpeed;
            GameInfo.Instance.isEnlargeSpace = false;

            RoleCtrl.ChangeWave(ChangeToCheck.ChangeType.ToSliver);
            RoleCtrl.moveDelta.y = 0;
            RoleCtrl.curJumpCount = RoleCtrl.maxJumpTimes;

            // Gives back whichever shields IEEnter took away.
            if (isShield)
            {
                RoleCtrl.isShield = true;
                RoleCtrl.ShieldParticle(true);
            }
            if (isOneceShield)
            {
                RoleCtrl.isOneceShield = true;
                RoleCtrl.ShieldParticle(true);
            }
        }
    }
}
