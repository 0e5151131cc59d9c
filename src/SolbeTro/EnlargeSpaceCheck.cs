/*
 * The role's attack range in the enlarge space: keeps the breakable items inside it, and
 * AttackSSItem hits each of them once.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class EnlargeSpaceCheck : MonoSingletonBase<EnlargeSpaceCheck>
    {
        private List<SpecialSpaceItem> itemList = new List<SpecialSpaceItem>();

        void OnTriggerEnter(Collider col)
        {
            SpecialSpaceItem item;
            if (col.CompareTag("Item") && (item = col.transform.FindComponentInParents<SpecialSpaceItem>()) != null && !itemList.Contains(item))
            {
                itemList.Add(item);
            }
        }

        void OnTriggerExit(Collider col)
        {
            SpecialSpaceItem item;
            if (col.CompareTag("Item") && (item = col.transform.FindComponentInParents<SpecialSpaceItem>()) != null)
            {
                itemList.Remove(item);
            }
        }

        public void AttackSSItem()
        {
            foreach (SpecialSpaceItem item in itemList.ToArray())
            {
                item.BeAttack();
            }
        }

        public void RemoveSSItemFromList(SpecialSpaceItem item)
        {
            itemList.Remove(item);
        }
    }
}
