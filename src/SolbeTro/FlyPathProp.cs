/*
 * Path prop that, on pickup, hides its model and starts the ChangeToCheck volume at TriggerPos
 * relative to the role for the path's useTime plus 0.5, then grants the score bonus without
 * calling base.GetItem.
 */
using UnityEngine;

namespace SolbeTro
{
    public class FlyPathProp : PathProp
    {
        public ChangeToCheck.ChangeType Type;
        public Vector3 TriggerPos = Vector3.zero;
       
        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            model.gameObject.SetActive(false);
            ChangeToCheck.Instance.StartChange(TriggerPos, Type, useTime + 0.5f);

            int coinAdd = (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_prop);
            GameInfo.Instance.AccountCheck.CurScore += coinAdd;
            GameUIControl.Instance.ShowScoreAndCoin(coinAdd, 0);
        }
    }
}
