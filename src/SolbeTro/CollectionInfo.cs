/*
 * Counts collected treasures per PropType and passes the whole table to a listener after each
 * change.
 */
using System;
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// 玩家当前取得宝物信息
    /// </summary>
    public class CollectionInfo
    {
        public CollectionHandle CollectionChangeEvent;
        public delegate void CollectionHandle(Dictionary<int, int> item);

        Dictionary<int, int> _CollectionCount;

        public CollectionInfo Init()
        {
            // Seeds one zero entry per PropType value, so AddCollectionCount can use the indexer
            // without a missing-key check; Init must run before any add.
            _CollectionCount = new Dictionary<int, int>();
            var enumInfo = Enum.GetValues(typeof(CollectionProp.PropType));
            for (int i = 0; i < enumInfo.Length; i++)
            {
                _CollectionCount.Add((int)CustomET.ExtensionTool.ToEnum<CollectionProp.PropType>(enumInfo.GetValue(i).ToString()), 0);
            }
            return this;
        }
        //增加宝物
        public void AddCollectionCount(CollectionProp.PropType type, int count = 1)
        {
            _CollectionCount[(int)type] += count;
            if (CollectionChangeEvent != null) CollectionChangeEvent(_CollectionCount);
        }
        //获取宝物列表
        public Dictionary<int, int> GetCollectionCount()
        {
            // Returns the live dictionary, so callers see later changes and can alter the counts.
            return _CollectionCount;
        }


    }
}
