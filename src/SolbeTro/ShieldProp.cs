/*
 * Pickup that grants and shows the Playing_score_prop score bonus, then gives the role a one-time
 * shield through OneceShield.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ShieldProp : PropsBase
    {
        public override void GetItem()
        {
            base.GetItem();
            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
            RoleController.Instance.OneceShield();
        }
    }
}
