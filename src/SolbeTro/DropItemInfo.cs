/*
 * Tallies dropped items by id and hands the full tally to DropItemChangeEvent after each change.
 */
using System.Collections.Generic;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 玩家当前取得随机道具信息
    /// </summary>
    public class DropItemInfo : MonoBehaviour
    {
        public DropItemHandle DropItemChangeEvent;
        public delegate void DropItemHandle(Dictionary<int, int> item);
        Dictionary<int, int> _DropItemCount;

        public DropItemInfo Init()
        {
            // The dictionary is created only here, so SetDropItemCount needs Init to have run
            // first.
            _DropItemCount = new Dictionary<int, int>();
            return this;
        }

        /// <summary>
        /// Adds count to the id's total, creating the entry the first time an id appears.
        /// </summary>
        public void SetDropItemCount(int id, int count = 1)
        {
            if (_DropItemCount.ContainsKey(id))
            {
                _DropItemCount[id] += count; 
            }
            else
            {
                _DropItemCount.Add(id, count);
            }

            if (DropItemChangeEvent != null) DropItemChangeEvent(_DropItemCount);
        }

        public Dictionary<int, int> GetDropItemCount()
        {
            return _DropItemCount;
        }
    }
}
