/*
 * A spinning blade obstacle. Once triggered, it plays its particles, spins cutterTran a full turn
 * every 0.5 s without end, and slides 50 units left over 9 seconds before returning itself to
 * ItemsPool. Touching it costs the player hurt HP through GetItem. The game pause event pauses and
 * resumes the slide.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class CutterObs : ObstacleBase
    {
        public Transform cutterTran;
        public ParticleSystem parti;

        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            // base.GetItem runs before the active check, so the base behaviour still happens when
            // this obstacle is inactive.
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

        public override void FindCollider()
        {
            parti.Play();

            // Tweens on both transforms are killed first, so a repeat trigger does not stack a
            // second spin or slide.
            transform.DOKill(false);
            cutterTran.DOKill(false);
            cutterTran.DOBlendableLocalRotateBy(new Vector3(0, 0, 360), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
            transform.DOBlendableMoveBy(new Vector3(-50, 0, 0), 9).SetEase(Ease.Linear).OnComplete(RecycleCutter);
        }

        void RecycleCutter()
        {
            // The pool is looked up on first use, so a cutter without a pool reference still finds
            // ItemsPool when it is recycled.
            if(pool==null)
            {
                pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
            }
            // Despawn runs only while the object is active in the hierarchy, so a cutter already
            // despawned or disabled is not returned twice.
            if(transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
            // The spin loops forever, so it has to be killed here or it would keep running on the
            // pooled object.
            cutterTran.DOKill(false);
            transform.DOKill(false);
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
            // Only the slide on this transform pauses; the spin runs on cutterTran and keeps
            // turning.
            if(isPause)
            {
                transform.DOPause();
            }
            else
            {
                transform.DOPlay();
            }
        }
    }
}
