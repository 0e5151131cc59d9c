/*
 * Tunnel door that reacts to collection only when the Playing_tunnel fixed bonus is enabled. It
 * then runs the base GetItem and removes itself, despawning to "ItemsPool" when spawned from it
 * and otherwise just deactivating. Init is empty, so no base setup runs.
 */
using PathologicalGames;
using UnityEngine;

namespace SolbeTro
{
    public class TunnelDoorObs : ObstacleBase
    {
        public override void Init()
        {
        }
        public override void GetItem()
        {
            if (!MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_tunnel))
            {
                return;
            }
            base.GetItem();
            if (gameObject.activeInHierarchy)
            {
                // The pool is fetched when none has been assigned.
                if (pool == null)
                {
                    pool = PoolManager.Pools["ItemsPool"];
                }
                // An instance not spawned from the pool cannot be despawned, so it is deactivated
                // instead.
                if (pool.IsSpawned(transform))
                {
                    pool.Despawn(transform);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
