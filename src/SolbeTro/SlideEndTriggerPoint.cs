/*
 * A trigger point whose enter handler does nothing, not even the base call.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SlideEndTriggerPoint : RoadTriggerPointBase
    {

        public override void TriggerPointEnter(Collider col)
        {
        }
    }

}
