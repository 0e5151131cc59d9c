/*
 * Pickup that grants the score bonus, then turns on a large magnet for a time scaled by two
 * percent bonuses.
 */
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class MagnetProp : PropsBase
    {
        public override void GetItem()
        {
            base.GetItem();
            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);

            // Both percents are added before scaling: 0.2 and 0.3 give 10 × 1.5 = 15, not 10 × 1.2
            // × 1.3.
            float value = 10f * (1 + GameInfo.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Addition_prop_time) + GameInfo.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Occultbuff_magnet_time));
            RoleController.Instance.Magnet(value, MagnetCheck.MagnetColliderType.Large);
        }
    }
}
