/*
 * A spike trap whose spikes sit 0.27 below their rest point until triggered, then pop up to it in
 * 0.3 s with an overshooting ease. Contact takes hurt from the player's HP. A shield drops the
 * spikes again and knocks the trap away, using up a one-time shield if one is active.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class DiciObs : ObstacleBase
    {
        public Transform ciTran;
        Vector3 origPos = new Vector3(0, -0.27f, 0);
        Vector3 targPos = Vector3.zero;

        public override void Init()
        {
            base.Init();
            // Resets the spikes to their lowered position, so a reused trap starts hidden again.
            ciTran.localPosition = origPos;
        }

        public override void FindCollider()
        {
            base.FindCollider();
            ciTran.DOLocalMove(targPos, 0.3f).SetEase(Ease.OutBack);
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
                // The spikes are lowered before the knock-away, so the trap flies off with them
                // retracted.
                ciTran.localPosition = origPos;
                AttackAway();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield )
            {
                ciTran.localPosition = origPos;
                AttackAway();
            }
        }
    }
}
