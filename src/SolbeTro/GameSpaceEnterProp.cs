/*
 * Effect-only prop that plays its child particle system on Init and despawns itself to ItemsPool
 * once the system's duration has passed.
 */
using UnityEngine;
using PathologicalGames;

namespace SolbeTro
{
    public class GameSpaceEnterProp : PropsBase
    {
        public override void Init()
        {
            base.Init();
            ParticleSystem tempPs = GetComponentInChildren<ParticleSystem>();
            float time = tempPs.duration;
            tempPs.Play();
            Invoke("Recycle", time);
        }

        private void Recycle()
        {
            if (pool == null)
            {
                pool = PoolManager.Pools["ItemsPool"];
            }

            // An object that is already inactive when the timer fires is left alone rather than
            // despawned.
            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
    }
}
