/*
 * Starts the role's strop on entry and stops it on exit, both through the RoleController
 * singleton.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 翻滚触发点；
    /// </summary>
    public class StropTriggerPoint : RoadTriggerPointBase
    {

        public override void TriggerPointEnter(Collider col)
        {
            RoleController.Instance.GoStrop();
        }


        public override void TriggerPointExit(Collider col)
        {
            RoleController.Instance.StopStrop();
        }
    }
}
