/*
 * While the role is inside this trigger, the assigned road collider object is deactivated, and
 * leaving reactivates it. With no object assigned, both handlers do nothing.
 */
using UnityEngine;
namespace SolbeTro
{
    public class StropHelperPoint : RoadTriggerPointBase
    {

        public GameObject roadBoxCollider;

        public override void TriggerPointEnter(Collider col)
        {
            if (roadBoxCollider != null)
            {
                roadBoxCollider.SetActive(false);
            }
        }

        public override void TriggerPointExit(Collider col)
        {
            if (roadBoxCollider != null)
            {
                roadBoxCollider.SetActive(true);
            }
        }
    }
}
