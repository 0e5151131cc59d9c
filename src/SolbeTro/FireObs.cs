/*
 * A fire obstacle whose flames stay off until it is triggered and burn until a shield knocks it
 * away. Contact takes hurt from the player's HP and reports the hit. A one-time shield is used up
 * by the knock-away; a lasting shield is not.
 */
using UnityEngine;

namespace SolbeTro
{
    public class FireObs : ObstacleBase
    {
        public ParticleSystem firePs;

        public override void Init()
        {
            base.Init();
            // Stopped on Init so a reused obstacle does not start out already burning.
            firePs.Stop();
        }

        public override void FindCollider()
        {
            base.FindCollider();
            firePs.Play();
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
                firePs.Stop();
                AttackAway();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield )
            {
                firePs.Stop();
                AttackAway();
            }
        }
    }
}
