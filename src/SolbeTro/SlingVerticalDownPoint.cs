/*
 * Unless the role is flying, this sends the role to targetPosition, with a travel time scaled by
 * how much of the start-to-target distance remains.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SlingVerticalDownPoint : RoadTriggerPointBase
    {

        public Transform startPosition;

        public Transform targetPosition;

        public float curveValue;
        public float useTime = 1.0f;

        public override void TriggerPointEnter(Collider col)
        {
            if (RoleController.Instance.isFly)
            {
                return;
            }

            float dis = Vector3.Distance(RoleController.Instance.transform.position, targetPosition.position);
            float disAll = Vector3.Distance(startPosition.position, targetPosition.position);
            // For example, with the role 5 units from the target, the start 10 units away and
            // useTime 1, the travel time is 0.5 s.
            float time = dis / disAll * useTime;

            RoleController.Instance.GoToDistantPlace(targetPosition.position, curveValue, time);
        }

    }
}
