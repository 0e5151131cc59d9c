/*
 * An obstacle that damages the player on contact and can be knocked away by a shield. Init can
 * start a named animator state with root motion. GetItem subtracts hurt from the player's HP and
 * reports the hit. TouchPlayerShield knocks the ship away, using up a one-time shield but leaving
 * a lasting shield in place.
 */
using UnityEngine;

namespace SolbeTro
{
    public class AirShipObs : ObstacleBase
    {
        Animator animator;
        public string spilyAnimationState;

        public override void Init()
        {
            base.Init();
            animator = GetComponent<Animator>();
            // With no state name set, the ship keeps the Animator's default state and root-motion
            // setting.
            if (spilyAnimationState != string.Empty)
            {
                animator.applyRootMotion = true;
                animator.Play(spilyAnimationState);
            }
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
            // The one-time shield is checked first, so when both shield flags are set, the
            // one-time shield is the one consumed.
            if (RoleController.Instance.isOneceShield)
            {
                animator.applyRootMotion = true;
                AttackAway();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield )
            {
                animator.applyRootMotion = true;
                AttackAway();
            }
        }
    }
}
