/*
 * Path prop that on pickup hides its model and shows the role's HangPathBalloon.
 */
using UnityEngine;

namespace SolbeTro
{
    public class HangPathProp : PathProp
    {

        public override void GetItem()
        {
            model.gameObject.SetActive(false);
            RoleController.Instance.HangPathBalloon.SetActive(true);
        }
    }
}
