/*
 * Collectible pickup that adds one to the CollectionCheck count for its PropType and shows a
 * pickup icon keyed by the enum's integer value.
 */
using System;
using UnityEngine;

namespace SolbeTro
{
    public class CollectionProp : PropsBase
    {
        /// <summary>
        /// Values also serve as icon ids through the (int) cast.
        /// </summary>
        public enum PropType
        {
            Basketball = 1010,
            Football = 1011,
            Bag = 1012,
            Donut1 = 1021,
            Donut2 = 1022,
            Cake = 1023,
            Egg = 7,
        }

        public PropType Type;

        public override void GetItem()
        {
            base.GetItem();
            Count();
            PickupItemMgr.Instance.PickupItem_Icon((int)Type, transform.position, new Vector3(2.5f, 0.5f, 3.9f), 0.5f);
        }

        void Count()
        {
            GameInfo.Instance.CollectionCheck.AddCollectionCount(Type, 1);
        }
    }
}
