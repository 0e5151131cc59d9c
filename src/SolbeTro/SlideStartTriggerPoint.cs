/*
 * A trigger point whose enter handler is empty and skips the base call.
 */
using UnityEngine;
namespace SolbeTro
{

    public class SlideStartTriggerPoint : RoadTriggerPointBase
    {

        public override void TriggerPointEnter(Collider col)
        {
        }
    }
}
