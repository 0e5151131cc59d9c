/*
 * Pickup that starts the role's HongHuang skill with true and adds the Playing_score_prop bonus,
 * truncated to an int, to the score and the UI.
 */
using UnityEngine;

//** 红荒道具 
namespace SolbeTro
{
    public class HongHuangProp : PropsBase
    {
        public override void GetItem()
        {
            base.GetItem();
            RoleController.Instance.roleSkill.PlayHongHuang(true);

            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
        }
    }
}
