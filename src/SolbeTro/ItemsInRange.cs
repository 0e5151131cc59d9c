/*
 * Base of the role's range checks: a trigger that keeps the items of one kind inside it (found from
 * the touched "Item" collider up), each once, until they leave.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public abstract class ItemsInRange<T, TItem> : MonoSingletonBase<T> where T : MonoBehaviour where TItem : Component
    {
        protected readonly List<TItem> inRange = new List<TItem>();

        /// <summary>Whether an item that enters is kept.</summary>
        protected virtual bool Keeps(TItem item)
        {
            return true;
        }

        void OnTriggerEnter(Collider col)
        {
            TItem item;
            if (col.CompareTag("Item") && (item = col.transform.FindComponentInParents<TItem>()) != null && Keeps(item) && !inRange.Contains(item))
            {
                inRange.Add(item);
            }
        }

        void OnTriggerExit(Collider col)
        {
            TItem item;
            if (col.CompareTag("Item") && (item = col.transform.FindComponentInParents<TItem>()) != null)
            {
                inRange.Remove(item);
            }
        }
    }
}
