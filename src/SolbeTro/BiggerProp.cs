/*
 * Pickup that runs the base pickup step, then raises the role's CurMp by one.
 */
using UnityEngine;

namespace SolbeTro
{
    public class BiggerProp : PropsBase
    {
        public override void  Init()
        {
 	        base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            GameInfo.Instance.RoleInfo.CurMp++;
        }
    }
}
