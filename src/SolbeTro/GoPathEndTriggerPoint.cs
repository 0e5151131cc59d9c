/*
 * On entry, this resets the PathProp on the parent object, if one exists, and then tells the role
 * to stop following its path.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 空中跳跃的终点；
    /// </summary>
    public class GoPathEndTriggerPoint : RoadTriggerPointBase
    {
        private PathProp prop;

        public override void TriggerPointEnter(Collider col)
        {
            if((prop = transform.parent.GetComponent<PathProp>()) != null)
            {
                prop.Reset();
            }

            RoleController.Instance.StopGoPath();
        }

    }
}
