/*
 * On entry, this turns off both real-time camera follow modes: the general one and the on-road
 * one.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 普通Y轴摄像机触发点，也就是不是非常高跳动的时候摄像机是不实时改变的；
    /// </summary>
    public class NomalYAxisCameraTrriger : RoadTriggerPointBase
    {
        public override void TriggerPointEnter(Collider col)
        {
            CameraFollow.instace.isRealtimeFollowMode = false;

            CameraFollow.instace.isOnRoadRealtimeFollowMode = false;
        }
    }
}
