/*
 * While the role is inside this trigger, it runs at RunSpeedRatio times its normal speed (1.5 by
 * default). Leaving the trigger stops the fast run.
 */
using UnityEngine;

namespace SolbeTro
{
    public class FastRunTriggerPoint :RoadTriggerPointBase
    {

        /// <summary>
        /// 奔跑速度倍率;
        /// </summary>
        public float RunSpeedRatio = 1.5f;

        public override void TriggerPointEnter(Collider col)
        {
            base.TriggerPointEnter(col);

            RoleController.Instance.FastRun(RunSpeedRatio);
        }


        public override void TriggerPointExit(Collider col)
        {
            base.TriggerPointExit(col);

            RoleController.Instance.StopFastRun();
        }
    }
}
