/*
 * Puts the role into hanging on entry, passing hangJumpDelta, and ends the hang when the role
 * leaves. Both calls go to the RoleController singleton.
 */
using UnityEngine;

namespace SolbeTro
{
    public class HangTriggerPoint : RoadTriggerPointBase
    {

        /// <summary>
        /// 玩家离开悬挂曲面可能的偏移；
        /// </summary>
        public Vector3 hangJumpDelta;

        public override void TriggerPointEnter(Collider col)
        {
            RoleController.Instance.Hang(hangJumpDelta);
        }


        /// <summary>
        /// 离开悬挂曲面
        /// </summary>
        /// <param name="col"></param>
        public override void TriggerPointExit(Collider col)
        {
            RoleController.Instance.HangExit();
        }

    }
}
