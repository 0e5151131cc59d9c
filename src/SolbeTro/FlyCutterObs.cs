/*
 * A flying blade fired by other monsters, which set hurt before calling Launch. Launch plays its
 * particles, spins cutterTran a full turn every 0.2 s without end, and moves the blade 50 units
 * left over 9 seconds before it returns itself to ItemsPool. Contact costs the player hurt HP,
 * while a shield or BeKill knocks it away instead. The game pause event pauses and resumes only
 * the flight.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class FlyCutterObs : ObstacleBase
    {
        public Transform cutterTran;
        public ParticleSystem parti;
        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            if (!isActive)
            {
                return;
            }
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Role_Dub_BeHurt);

            int hurt = (base.hurt );
            GameInfo.Instance.RoleInfo.CurHp -= hurt;
            //角色统一受伤入口
            RoleController.Instance.TouchObstacle(true);
        }


        public override void TouchPlayerShield()
        {
            if (!isActive)
            {
                return;
            }
            if (RoleController.Instance.isOneceShield )
            {
                AttackAway();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield )
            {
                AttackAway();
            }
        }

        public void Launch()
        {
            parti.Play();

            // Killing tweens first lets a reused blade launch again without a leftover spin or
            // flight running beside the new one.
            transform.DOKill(false);
            cutterTran.DOKill(false);
            // One turn per 0.2 s is five turns a second, repeating until RecycleCutter kills it.
            cutterTran.DOBlendableLocalRotateBy(new Vector3(0, 0, 360), 0.2f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
            // 50 units over 9 s is about 5.6 units per second of travel.
            transform.DOBlendableMoveBy(new Vector3(-50, 0, 0), 9).SetEase(Ease.Linear).OnComplete(RecycleCutter);
        }

        void RecycleCutter()
        {
            if (pool == null)
            {
                pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
            }
            // Despawns only while the object is active, so a blade already returned is not
            // despawned twice.
            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
            cutterTran.DOKill(false);
            transform.DOKill(false);
        }

        /// <summary>
        /// Stops the particles and knocks the blade away, reporting KillType.None to the caller.
        /// </summary>
        public override KillType BeKill()
        {
            parti.Stop();
            AttackAway();
            return KillType.None;
        }

        void OnEnable()
        {
            GameInfo.Instance.IsPauseChangeEvent += PauseEvent;
        }

        void OnDisable()
        {
            GameInfo.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                // Only the flight on this transform pauses; the spin on cutterTran keeps going.
                transform.DOPause();
            }
            else
            {
                transform.DOPlay();
            }
        }
    }
}
