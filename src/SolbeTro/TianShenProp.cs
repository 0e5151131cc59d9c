/*
 * Pickup that plays the TianShen skill for 10 × (1 + Addition_prop_time percent) and adds the
 * truncated Playing_score_prop bonus to the score and the UI.
 */
using UnityEngine;

//** 天神道具
namespace SolbeTro
{
    public class TianShenProp : PropsBase
    {
        public override void GetItem()
        {
            base.GetItem();
            RoleController.Instance.roleSkill.PlayTianshen(10f * (1 + GameInfo.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Addition_prop_time)));

            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
        }
    }
}
