/*
 * Boss that trails the player along x, takes hits from "Item"-tagged monsters that touch it, and
 * loops random forward, back and show animations. Init links the animator's MonsBossAnimCallBack
 * behaviours to this boss, starts the animation loop and reads the starting HP. Each BeAttack
 * lowers HP by the role's current attack and refreshes the UI bar. At zero or below, BossDie hides
 * the bar, despawns the boss to "ItemsPool" and credits the kill count and the score for monster
 * id 5. Global pause sets the animator speed through IsPauseChangeEvent.
 */
using System.Collections;
using CustomET;
using PathologicalGames;
using UnityEngine;
namespace SolbeTro
{
    public class MonsterBossObs : MonoBehaviour
    {
        public int Show2AnimPlayTimes;
        public MonsBossAnim monsBossAnimator;
        MonsBossAnimCallBack[] states;

        float curHp;
        Vector3 curPos;
        /// <summary>
        /// Target offset from the player: 5.8 units ahead on x.
        /// </summary>
        Vector3 posDelta= new Vector3(5.8f,0,0);
        Vector3 followSpeed = new Vector3(6, 0, 0);

        void FixedUpdate()
        {
            // The boss holds position while the player has stopped or stays, and while the game is
            // paused.
            if (RoleController.Instance.isStopRun || MonoSingletonBase<GameInfo>.Instance.IsPause || RoleController.Instance.isStay)
            {
                return;
            }
            var followPos = RoleController.Instance.transform.position + posDelta;
            curPos = transform.position;
            // The lerp factor is 6 * fixedDeltaTime, for example 0.12 at a 0.02 s step, so each
            // physics tick closes about 12% of the remaining x gap; y and z are left unchanged.
            curPos.x = Mathf.Lerp(curPos.x, followPos.x, (followSpeed.x) * Time.fixedDeltaTime);
            transform.position = curPos;
        }
        void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Item")
            {
                // Only a monster whose isActive is false counts. Setting it to true afterwards
                // keeps the same monster from hitting the boss again.
                MonsterObs mobsScript = other.transform.FindComponentInParents<MonsterObs>();
                if (mobsScript != null && !mobsScript.isActive)
                {
                    BeAttack();
                    mobsScript.isActive = true;
                }
            }
        }
        public void Init()
        {
            gameObject.SetActive(true);
            transform.localScale = Vector3.one;
            states = monsBossAnimator.GetComponent<Animator>().GetBehaviours<MonsBossAnimCallBack>();
            for (int i = 0; i < states.Length; i++)
            {
                states[i].monsBoss = this;
            }
            ChangeAnim();
            // Common fights use the first '|'-separated value of the level's Monster3 entry; other
            // fight types use 1000. The bar's third argument is 1.5% of HP, for example 15 for
            // 1000.
            curHp = GlobalVarMgr.CurFightType ==FightType.common? MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurLevel.Monster3.ToArray<float>('|')[0]:1000;
            GameUIControl.Instance.ShowBossHp(true,(int)curHp,(int) ((curHp/100)*1.5f));
            GameUIControl.Instance.SetBossHp((int)curHp);
        }
        void ChangeAnim()
        {
            // Stopping the coroutine by name first keeps a single ChangeAnimIE loop running when
            // Init is called again.
            StopCoroutine("ChangeAnimIE");
            StartCoroutine("ChangeAnimIE");
        }
        /// <summary>
        /// One cycle: move forward, wait 1–2 s, move back with a one-in-two chance (Random.Range(1,
        /// 3) yields 1 or 2), show type 1 or 2, wait 3–5 s, then restart through ChangeAnim.
        /// </summary>
        IEnumerator ChangeAnimIE()
        {
            MoveForward();
            float duration = Random.Range(1f, 2f);
            yield return new WaitForSeconds(duration);
            if (Random.Range(1, 3) == 2)
            {
                MoveBack();
            }
            Show(Random.Range(1, 3));
            duration = Random.Range(3f, 5f);
            yield return new WaitForSeconds(duration);
            ChangeAnim();
        }
        public void BeAttack()
        {
            monsBossAnimator.Behit();
            
            curHp -= MonoSingletonBase<GameInfo>.Instance.RoleInfo.CurAtk;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Mons_Boss_BeHurt);
            if (curHp <= 0)
            {
                BossDie();
            }
            GameUIControl.Instance.SetBossHp((int)curHp);
        }
        void BossDie()
        {
            GameUIControl.Instance.ShowBossHp(false,0,0);
            var pool = PoolManager.Pools["ItemsPool"];
            if (pool != null)
            {
                pool.Despawn(transform);
            }
            // Boss rewards use the configured score for id 5, which is MonsterType.Boss.
            MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts++;
            MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurScore +=Singleton<MonsterModel>.Instance.GetMonsScore(5);
            MonoSingletonBase<GameInfo>.Instance.AccountCheck.KillMonsScore += Singleton<MonsterModel>.Instance.GetMonsScore(5);
            BossSpace.Instance.BossBeKilled();
        }
        public void MoveForward()
        {
            monsBossAnimator.MoveForward();
        }
        public void MoveBack()
        {
            monsBossAnimator.MoveBack();
        }
        public void Show(int type)
        {
            monsBossAnimator.Show(type);
        }
        void PauseEvent(bool isPause)
        {
            monsBossAnimator.SetSpeed(isPause?0:1);
        }

    }
}
