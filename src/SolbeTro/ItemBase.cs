/*
 * Base of every item the run spawns on the track (obstacles, monsters, pickups). An item knows its
 * data id and the pool it came from; Init readies it after a spawn, GetItem and ExitItem answer the
 * role entering and leaving it, and ChangeTo swaps it for another prefab of the same pool.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

namespace SolbeTro
{
    public class ItemBase : MonoBehaviour
    {
        /// <summary>
        /// 数据表id
        /// </summary>
        public int id;
        [HideInInspector]
        public SpawnPool pool;
        /// <summary>
        /// 是否正在被吸向角色
        /// </summary>
        [HideInInspector]
        public bool isUseAbsorbing = false;

        public virtual void Init()
        {
            isUseAbsorbing = false;
            if (pool == null)
            {
                pool = PoolManager.Pools["ItemsPool"];
            }
        }

        /// <summary>
        /// 角色碰到道具
        /// </summary>
        public virtual void GetItem() { }

        /// <summary>
        /// 角色离开道具
        /// </summary>
        public virtual void ExitItem() { }

        /// <summary>
        /// 变成另一个道具：在同一位置生成prefabName，回收自己
        /// </summary>
        public Transform ChangeTo(string prefabName)
        {
            if (pool == null)
            {
                pool = PoolManager.Pools["ItemsPool"];
            }
            Transform newItem = pool.Spawn(prefabName);
            newItem.parent = transform.parent;
            newItem.position = transform.position;
            newItem.gameObject.SetActive(true);
            newItem.GetComponent<ItemBase>().Init();
            transform.DOKill();
            if (pool.IsSpawned(transform))
            {
                pool.Despawn(transform);
            }
            return newItem;
        }
    }
}
