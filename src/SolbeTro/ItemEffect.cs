/*
 * Spawns pooled particle effects from the pool named ItemEffectsPool and despawns them after a
 * delay, either at a fixed spot or while moving between two points. The component sets the static
 * Instance in Start. The pool is looked up there or in Init, and one of the two must run before
 * any play call.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;
using CustomET;

namespace SolbeTro
{
    public class ItemEffect : MonoBehaviour
    {
        public static ItemEffect Instance = null;

        private SpawnPool pool;
        
        /// <summary>
        /// Lets a caller fetch the pool before Start has run; Start repeats the same lookup.
        /// </summary>
        public void Init()
        {
            pool = PathologicalGames.PoolManager.Pools["ItemEffectsPool"];
        }

        void Start()
        {
            Instance = this;
            pool = PathologicalGames.PoolManager.Pools["ItemEffectsPool"];
        }

        public void PlayItemEffect(Vector3 pos, string prefabName, float delay = 0, bool noAddTime = false)
        {
            var parti = pool.Spawn(prefabName);
            if (parti == null)
            {
                return;
            }
            var qualityLevel = parti.GetComponent<ParticleQualityLevel>();
            // An effect whose ParticleQualityLevel asks for a higher level than the current
            // quality setting goes back to the pool at once and is never shown.
            if (qualityLevel != null && QualitySetting.QualityLevel < qualityLevel.QualityLevel)
            {
                pool.Despawn(parti);
                return;
            }

            parti.position = pos;

            StartCoroutine(DelayRecycle(parti, delay, noAddTime));
        }

        /// <summary>
        /// 延迟回收
        /// </summary>
        /// <param name="parti"></param>
        /// <param name="delay"></param>
        /// <returns></returns>
        private IEnumerator DelayRecycle(Transform parti, float delay, bool noAddTime)
        {
            yield return new WaitForSeconds(delay);
            if (parti.GetComponent<ParticleSystem>() != null)
            {
                parti.GetComponent<ParticleSystem>().Play();
            }
            
            // The delay is waited a second time after the particle starts. With delay 1 the effect
            // plays at 1 s and is despawned at 2 s when noAddTime is true, or at 8 s otherwise.
            if (noAddTime)
            {
                yield return new WaitForSeconds(delay);
            }
            else
            {
                yield return new WaitForSeconds(delay + 6f);
            }
           
            pool.Despawn(parti);
        }

        public void PlayeMoveEffect (Vector3 fromPos, Vector3 toPos, string prefabName, float time = 0.8f, Transform parent = null)
        {
            var particle = pool.Spawn(prefabName);
            if (particle == null)
            {
                return;
            }
            // The parent is set before the local position, so fromPos and toPos are read in the
            // parent's space, or in world space when parent is null.
            particle.parent = parent;
            particle.localPosition = fromPos;
            particle.GetComponent<ParticleSystem>().Play();
            particle.DOLocalMove(toPos, time);

            // Despawning after the same time as the move makes the effect vanish as it reaches
            // toPos.
            StartCoroutine(DelayRecycleMoveEffect(particle, time));
        }

        private IEnumerator DelayRecycleMoveEffect(Transform particleTran, float time)
        {
            yield return new WaitForSeconds(time);
            pool.Despawn(particleTran);
        }
    }
}
