/*
 * Pickup that calls the role's WinStopRun, skipping base.GetItem.
 */
using UnityEngine;

namespace SolbeTro
{
    public class WinStopRunProp : PropsBase
    {
        public override void GetItem()
        {
            RoleController.Instance.WinStopRun();
        }
    }
}
