/*
 * Pickup that switches the role to roleName for 120 × (1 + Addition_prop_time percent); a percent
 * of 0.25 gives 120 × 1.25 = 150.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ChangeRoleProp : PropsBase
    {
        public RoleSkill.ChangeRoleName roleName;

        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            RoleController.Instance.roleSkill.ChangeToOtherRole(roleName, 120f * (1 + GameInfo.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Addition_prop_time)));
        }
    }
}
