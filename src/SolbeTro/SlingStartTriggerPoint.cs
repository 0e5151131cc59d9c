/*
 * On entry, this finds the first SlingTriggerPoint on the parent or its children and starts that
 * sling swinging.
 */
using UnityEngine;

namespace SolbeTro
{

    public class SlingStartTriggerPoint : RoadTriggerPointBase
    {

        private SlingTriggerPoint sling;

        public override void TriggerPointEnter(Collider col)
        {
            if ((sling = transform.parent.GetComponentInChildren<SlingTriggerPoint>()) != null)
            {
                sling.StartRotate();
            }
        }
    }
}
