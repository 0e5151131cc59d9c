/*
 * Pickup that starts a ChangeToCheck wave of its configured type through RoleController; silver
 * and love waves also grant the Playing_score_prop score bonus.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ChangeProp : PropsBase
    {
        public ChangeToCheck.ChangeType changeType;


        public override void Init()
        {
            base.Init();
            // With the Occultbuff_silver2coin fixed bonus on, a silver-type prop calls ChangeTo
            // with ChangeToCoinProp as soon as it is initialised; other types are left as they
            // are.
            if (GameInfo.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Occultbuff_silver2coin) && changeType == ChangeToCheck.ChangeType.ToSliver)
                ChangeTo("ChangeToCoinProp");
        }

        public override void GetItem()
        {
            base.GetItem();
            RoleController.Instance.ChangeWave(changeType);
            if(changeType == ChangeToCheck.ChangeType.ToSliver || changeType == ChangeToCheck.ChangeType.ToLove)
            {
                int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
                GameInfo.Instance.AccountCheck.CurScore += coinAdd;
                GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
            }
        }
    }
}
