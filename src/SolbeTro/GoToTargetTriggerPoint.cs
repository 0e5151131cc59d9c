/*
 * On entry, this sends the role to the world position of targetPoint as a forward spring, using
 * curveValue and useTime, and plays the spring animation if one is assigned.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 开始人物空中跳跃的点；
    /// </summary>
    public class GoToTargetTriggerPoint : RoadTriggerPointBase
    {

        public Transform targetPoint;
        public Animation springAnim;
        public ParticleSystem tanParticle;
        public float curveValue = 0.1f;
        public float useTime = 1.0f;

        public override void TriggerPointEnter(Collider col)
        {
            // targetPoint is read without a null check, so it must be assigned.
            RoleController.Instance.GoToTarget(targetPoint.position, curveValue, useTime, RoleController.SpringType.Forward);
            if (springAnim != null)
            {
                springAnim.Play();
            }
        }
    }
}
