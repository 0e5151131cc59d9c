/*
 * A trigger point that runs the base enter handling and then passes the role's entry to a
 * DynamicRoadPlatform on its parent object, if the parent has one.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    /// <summary>
    /// 动态路面的触发点
    /// </summary>
    public class DynamicRoadPoint : RoadTriggerPointBase
    {
        private DynamicRoadPlatform drp;
        /// <summary>
        /// 触发点进入一瞬间
        /// </summary>
        /// <param name="col"></param>
        public override void TriggerPointEnter(Collider col)
        {
            base.TriggerPointEnter(col);

            if((drp = transform.parent.GetComponent<DynamicRoadPlatform>()) != null)
            {
                drp.TriggerPointEnter();
            }
        }
    }
}
