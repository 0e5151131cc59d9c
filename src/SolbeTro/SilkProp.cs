/*
 * Silk pickup that triggers the role's silk skill only while Playing_silk is enabled, and resets
 * that trigger when the role leaves the item.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SilkProp : PropsBase
    {
        public override void GetItem()
        {
            if (!GameInfo.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_silk))
                return;
            // * do silk skill.
            RoleController.Instance.SilkSkillTrriger();

        }

        public override void ExitItem()
        {
            base.ExitItem();
            RoleController.Instance.ResetSilkSkillTrriger();
        }
    }
}
