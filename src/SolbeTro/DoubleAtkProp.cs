/*
 * Pickup that turns on double attack for 10 × (1 + Addition_prop_time percent), then grants the
 * Playing_score_prop score bonus.
 */
using UnityEngine;

namespace SolbeTro
{
    public class DoubleAtkProp : PropsBase
    {
        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            // With a percent of 0.5 the duration is 10 × 1.5 = 15.
            GameInfo.Instance.RoleInfo.SetDoubleAtk(10f * (1 + GameInfo.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Addition_prop_time)));

            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
        }
    }
}
