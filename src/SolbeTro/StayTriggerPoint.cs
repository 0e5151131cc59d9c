/*
 * On entry, this tells the role controller to stay. Leaving the trigger does nothing.
 */
using UnityEngine;

namespace SolbeTro
{
    public class StayTriggerPoint : RoadTriggerPointBase
    {

        public override void TriggerPointEnter(Collider col)
        {
            RoleController.Instance.Stay();
        }

    }
}
