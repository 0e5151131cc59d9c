/*
 * On entry, this switches the camera to real-time follow. It uses the on-road mode when
 * OnRoadRealTime is set (the default) and the general mode otherwise. Neither branch clears the
 * other flag.
 */
using UnityEngine;

namespace SolbeTro
{
    public class RealtimeYAxisCameraTrriger : RoadTriggerPointBase
    {

        public bool OnRoadRealTime = true;

        public override void TriggerPointEnter(Collider col)
        {
            if (OnRoadRealTime)
            {
                CameraFollow.instace.isOnRoadRealtimeFollowMode = true;
            }
            else
            {
                CameraFollow.instace.isRealtimeFollowMode = true;
            }
        }
    }
}
