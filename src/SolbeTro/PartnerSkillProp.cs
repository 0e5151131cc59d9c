/*
 * Attaches pooled visuals to a skill weapon or prop. Init spawns the named item from ItemsPool and
 * the named particle from ParticlePool as children at the local origin, skipping any name left
 * empty. PropEnabled tells whether the item instance is still spawned; CreateProp uses it to end a
 * prop's flight early. Reset despawns whichever of the two is still out. The pools are looked up
 * in Start and again on demand if still unset.
 */
using UnityEngine;
using PathologicalGames;

namespace SolbeTro
{
    public class PartnerSkillProp : MonoBehaviour
    {
        public string PropPrefabName;
        public string ParticalPrefabName;
        private SpawnPool propSp;
        private SpawnPool particalSp;
        [HideInInspector]
        public Transform prop;
        private Transform partical;

        void Start()
        {
            propSp = PoolManager.Pools["ItemsPool"];
            particalSp = PoolManager.Pools["ParticlePool"];
        }

        public bool PropEnabled
        {
            get
            {
                if (propSp == null)
                {
                    propSp = PoolManager.Pools["ItemsPool"];
                }
                // False once the item has gone back to the pool, or if Init never spawned one.
                return propSp.IsSpawned(prop);
            }
        }

        public void Init()
        {
            if (!string.IsNullOrEmpty(PropPrefabName))
            {
                if (propSp == null)
                {
                    propSp = PoolManager.Pools["ItemsPool"];
                }
                prop = propSp.Spawn(PropPrefabName);
                prop.SetParent(transform);
                prop.transform.localPosition = Vector3.zero;
            }
            if (!string.IsNullOrEmpty(ParticalPrefabName))
            {
                if (particalSp == null)
                {
                    particalSp = PoolManager.Pools["ParticlePool"];
                }
                partical = particalSp.Spawn(ParticalPrefabName);
                partical.SetParent(transform);
                partical.transform.localPosition = Vector3.zero;
            }
        }

        public void Reset()
        {
            // The IsSpawned checks keep an instance that is already back in its pool from being
            // despawned again.
            if (propSp.IsSpawned(prop))
            {
                propSp.Despawn(prop);
            }
            if (particalSp.IsSpawned(partical))
            {
                particalSp.Despawn(partical);
            }
        }
    }
}
