/*
 * Pickup that plays the Role_BaoDian effect at the prop and enters the boss space through
 * GameController 0.2 later.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsterSpaceProp : PropsBase
    {
        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            ItemEffect.Instance.PlayItemEffect(transform.position, "Role_BaoDian");
            Invoke("EnterMonsSpace", 0.2f);
        }

        void EnterMonsSpace()
        {
            GameController.Instance.EnterBossSpace();
        }
    }
}
