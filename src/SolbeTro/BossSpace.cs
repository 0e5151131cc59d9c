/*
 * Runs the timed boss area. EnterSpace and its IEEnter coroutine save the hero's shields, position
 * and run speed, swap the main sections for the boss sections, spawn a pooled boss and start a
 * countdown. The hero leaves when the boss dies (BossBeKilled, then CheckRolePos) or when the
 * countdown runs out (SpaceTimeOut), and exitLock lets only the first of these reach ExitSpace.
 * IEExitEffect then restores position, sections, music, speed and shields. The GameInfo flags
 * isBossSpace, isBossSpaceDisappear and isBossSpaceRewardTime tell other code which phase is
 * active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

namespace SolbeTro
{
    public class BossSpace : MonoBehaviour
    {
        /// <summary>
        /// Awake points this at the latest instance, and other code reaches the area through it.
        /// </summary>
        public static BossSpace Instance = null;

        void Awake()
        {
            Instance = this;
        }

        public GameObject backgroundGO = null;  //场景背景
        public ParticleSystem beginEnd = null;  //臭屁效果
        public float BossSpaceTime = 80;  //持续时间
        /// <summary>
        /// Invoked once per exit near the end of IEExitEffect, after the hero has been put back
        /// above his saved spot; if it is null, nothing is notified.
        /// </summary>
        public Action ExitSpaceGetDropItemsAction; //退出boss空间后获得物品的事件

        /// <summary>
        /// World position recorded on entry and put back on exit; the next entry overwrites it.
        /// </summary>
        Vector3 originalPlayerPos;
        Vector3 holeAboveVec = new Vector3(0, (float)10f, 0);  //将洞穴隐藏至地图顶部或上方的向量
        /// <summary>
        /// On exit the hero is held this far above his saved spot for four frames before dropping
        /// back onto the run.
        /// </summary>
        Vector3 playerAboveVec = new Vector3(0, (float)5f, 0); //将玩家隐藏至地图顶部或上方的向量

        bool isShield; //记录原先有无护盾
        /// <summary>
        /// Like isShield but for the one-time shield. Both shields are turned off on the hero for
        /// the visit and given back at the end of IEExitEffect.
        /// </summary>
        bool isOneceShield;
        Transform boss;
        RoleController RoleCtrl;
        /// <summary>
        /// EnterSpace clears it. BossBeKilled or SpaceTimeOut sets it, whichever comes first.
        /// </summary>
        bool exitLock = false;    //退出的锁,以防boss死了之后，又触发超时退出

        //进入秘洞
        public void EnterSpace()
        {
            RoleCtrl = RoleController.Instance;
            // A dead or flying hero cannot enter, and no flag is touched in that case.
            if (RoleCtrl.isDead || RoleCtrl.isFly)
                return;

            GameInfo.Instance.isBossSpace = true;
            exitLock = false;

            beginEnd.gameObject.SetActive(true);
            beginEnd.Play();

            // Stopping by the same name first means a repeated entry restarts the sequence instead
            // of running two at once.
            StopCoroutine("IEEnter");
            StartCoroutine("IEEnter");

            CameraFollow.instace.cameraPosOffset = new Vector3(0.5f, 0, 0); //将镜头后移0.5个unit，即抬高主人公的视野

            PartnerController.Instance.HidePartner();
        }

        /// <summary>
        /// Timeline: at 0 s the hero is hidden and his state saved; at 0.3 s the area and boss
        /// music appear; at 0.6 s the boss spawns and the countdown starts; at 1.4 s he runs at 80%
        /// of his saved speed.
        /// </summary>
        IEnumerator IEEnter()
        {
            GameInfo.Instance.isBossSpaceDisappear = true;

            AudioManger.Instance.StopMusic();

            // The shield is remembered before being switched off so that IEExitEffect can give it
            // back.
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

            originalPlayerPos = RoleCtrl.transform.position;     //记录进入boss之前的位置
            RoleCtrl.transform.localPosition = new Vector3((float)0.13, (float)0.2, 0);
            CameraFollow.instace.FocusOnPlayer(RoleCtrl.transform.position);    //镜头设定在人位置观察

            SectionMgr.Instance.InitBossSpaceSectionList();
            yield return new WaitForSeconds(0.3f);

            gameObject.SetActive(true);
            backgroundGO.SetActive(true);
            EnvironmentControllor.Instance.Hide();      //隐藏原先的背景和云
            BackgroundControllor.Instance.gameObject.SetActive(false);

            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game_Boss);//播放音乐

            yield return new WaitForSeconds(0.3f);

            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;
            RoleCtrl.isStopRun = true; //停留在boss空间里
            // The speed is saved before zeroing because both the in-area speed and the exit speed
            // come from it. For example, a saved 10 gives 8 in the area and 10 again after exit.
            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.curRunSpeed;

            GameInfo.Instance.curRunSpeed = GameInfo.Instance.origRunSpeed * 0f;

            RoleCtrl.SetActorSkin(true);
            RoleCtrl.MonsterSpaceBorn();
            MonsterBossBorn();    //怪物出现人物出现

            // Shows the countdown of BossSpaceTime seconds (80 by default), with SpaceTimeOut as
            // the expiry callback.
            GameUIControl.Instance.ShowBossUI(true, BossSpaceTime, 0.8f, SpaceTimeOut);

            yield return new WaitForSeconds(0.8f);

            GameInfo.Instance.isBossSpaceDisappear = false;
            RoleCtrl.isStopRun = false; //继续运行

            GameInfo.Instance.curRunSpeed = GameInfo.Instance.tmpRunSpeed * 0.8f;
            RoleCtrl.StartRun();
            RoleCtrl.animatorManager.SetSpeed(1.2f);

            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;

            // With the unbeatable bonus the hero gets the fly effect and a persistent kill trigger
            // for the fight. Both BossBeKilled and ExitSpace turn them off again.
            if (GameInfo.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_unbeatable))
            {
                RoleCtrl.FlyParticle(true);
                KillHelperCheck.Instance.PersistentKillTrriger(1.5f);
            }

            beginEnd.gameObject.SetActive(false);
        }

        void MonsterBossBorn()
        {
            // The boss comes from the ItemsPool pool and is parented without keeping its world
            // position, so local x 5.2 places it ahead of the hero in area space.
            boss = PoolManager.Pools["ItemsPool"].Spawn("Monster_big_boss");
            boss.GetComponent<MonsterBossObs>().Init();
            boss.SetParent(transform, false);
            boss.localPosition = new Vector3(5.2f, 0, 0);
        }

        void RecycleBoss()
        {
            SpawnPool cur = PoolManager.Pools["ItemsPool"];
            // Despawning only while it is still spawned keeps a boss already returned to the pool
            // from being despawned twice.
            if (cur.IsSpawned(boss))
            {
                cur.Despawn(boss);
            }
        }

        /// <summary>
        /// boss死亡
        /// </summary>
        public void BossBeKilled()
        {
            if (exitLock == true)  //已退出则不再处理
                return;

            // Locking here stops a countdown that expires during the victory walk from starting a
            // second exit.
            exitLock = true;

            if (GameInfo.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_unbeatable))
            {
                RoleCtrl.FlyParticle(false);
                KillHelperCheck.Instance.Reset();
            }

            ChangeToCheck.Instance.StartWave(ChangeToCheck.ChangeType.ToSliver);
            DropItemMgr.Instance.DropItem_boss(boss.position);//掉落蛋糕
            GameUIControl.Instance.StopBossCountDown(true);

            GameInfo.Instance.isBossSpaceRewardTime = true;
            // The exit is not immediate: the hero first has to reach the boss's position.
            StopCoroutine("CheckRolePos");
            StartCoroutine("CheckRolePos");
        }

        /// <summary>
        /// Waits in fixed steps until the hero has passed the boss's x and the game is unpaused,
        /// plays the win pose for about 0.2 s of unpaused fixed time, then exits.
        /// </summary>
        IEnumerator CheckRolePos()
        {
            float waitTime = 0.2f;
            float curTime = 0;
            while (RoleCtrl.transform.position.x < boss.position.x || GameInfo.Instance.IsPause) //在暂停之前不动
                yield return new WaitForFixedUpdate();

            RoleCtrl.isStopRun = true;  //停止跑动
            RoleCtrl.animatorManager.Win();//设定获胜动作 
            while (curTime < waitTime)//等动作产生
            {
                curTime += Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
                // Paused time does not count toward the 0.2 s.
                while (GameInfo.Instance.IsPause) //在暂停之前不动
                    yield return new WaitForFixedUpdate();
            }
            ExitSpace();
        }

        /// <summary>
        /// Countdown expiry callback. It exits at once, wherever the hero stands.
        /// </summary>
        void SpaceTimeOut()
        {
            if (exitLock == true)  //超时之前加锁
                return;

            exitLock = true;

            ExitSpace();
        }

        /// <summary>
        /// 退出boss空间
        /// </summary>
        public void ExitSpace()
        {
            if (GameInfo.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_unbeatable))
            {
                RoleCtrl.FlyParticle(false);
                KillHelperCheck.Instance.Reset();
            }

            GameUIControl.Instance.ShowBossHp(false, 0, 0);
            beginEnd.gameObject.SetActive(true);
            beginEnd.Play();
            GameInfo.Instance.isBossSpaceRewardTime = false;
            GameInfo.Instance.curRunSpeed = 0;
            GameInfo.Instance.isBossSpaceDisappear = true;

            StopCoroutine("IEExitEffect");
            StartCoroutine("IEExitEffect");

            CameraFollow.instace.cameraPosOffset = new Vector3(0, 0, 0);//原先视野镜头更改

            GameUIControl.Instance.ShowBossUI(false, 0, 0);
        }

        /// <summary>
        /// After 0.5 s the hero is moved back to his saved spot and the boss and boss sections are
        /// recycled. The main section list becomes current again before the environment is shown.
        /// </summary>
        IEnumerator IEExitEffect()
        {
            yield return new WaitForSeconds(0.5f);//臭屁动画50%匹配

            AudioManger.Instance.StopMusic();

            RoleCtrl.SetActorSkin(false);
            RoleCtrl.transform.parent = null;
            RoleCtrl.isTouchJump = false;
            RoleCtrl.isStopRun = false;
            RoleCtrl.transform.position = originalPlayerPos;

            backgroundGO.SetActive(false);
            RecycleBoss();////回收
            SectionMgr.Instance.BossSpaceSectionList.RecycleSectionList();
            SectionMgr.Instance.CurSectionList = SectionMgr.Instance.MainSectionList;//将课程设定为主场景
            EnvironmentControllor.Instance.Show();
            BackgroundControllor.Instance.gameObject.SetActive(true);//将洞穴变为最小，主场景变长正常
            RoleCtrl.ExitMonsterSpace();

            GameInfo.Instance.isBossSpaceDisappear = false;
            RoleCtrl.isTouchJump = false;
            RoleCtrl.isTouchAttack = false;
            RoleCtrl.animatorManager.SetSpeed(1f);

            RoleCtrl.SetActorSkin(true);
            beginEnd.gameObject.SetActive(false);

            // The camera is frozen while the hero is held above his saved spot, snapped to him
            // afterwards, and allowed to follow again 0.2 s later.
            CameraFollow.instace.isCanMove = false;
            // Setting the position on four successive frames keeps him at that spot until the
            // camera refocuses.
            for (int i = 0; i < 4; i++)
            {
                RoleCtrl.transform.position = originalPlayerPos + playerAboveVec;
                yield return 0;
            }

            CameraFollow.instace.FocusOnPlayer(RoleCtrl.transform.position);//镜头重置

            PartnerController.Instance.ReshowPartner();

            RoleCtrl.animatorManager.Drop2();

            if (ExitSpaceGetDropItemsAction != null)
                ExitSpaceGetDropItemsAction();

            yield return new WaitForSeconds(0.2f);

            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game);//播放音乐

            CameraFollow.instace.isCanMove = true;
            // Returns the speed saved on entry, undoing the 80% boss-run speed.
            GameInfo.Instance.curRunSpeed = GameInfo.Instance.tmpRunSpeed;
            GameInfo.Instance.isBossSpace = false;

            RoleCtrl.ChangeWave(ChangeToCheck.ChangeType.ToSliver);
            RoleCtrl.moveDelta.y = 0;
            // Jumps are refilled so the hero can jump right after landing.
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
