/*
 * Pickup that calls GameController's Win, skipping base.GetItem.
 */
using UnityEngine;

namespace SolbeTro
{
    public class WinProp : PropsBase
    {
        public override void GetItem()
        {
            GameController.Instance.Win();
        }
    }
}
