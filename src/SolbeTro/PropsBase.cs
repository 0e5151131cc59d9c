/*
 * Base of the pickups. Taking a pickup (base.GetItem) puts it back into its pool through Reset;
 * UseAbsorbAnim flies it to a target (the role) over the given time and then takes it.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class PropsBase : ItemBase
    {
        private Coroutine absorbCoroutine;

        public override void GetItem()
        {
            Reset();
        }

        /// <summary>
        /// 回收到对象池
        /// </summary>
        public virtual void Reset()
        {
            if (absorbCoroutine != null)
            {
                StopCoroutine(absorbCoroutine);
                absorbCoroutine = null;
            }
            transform.DOKill();
            isUseAbsorbing = false;
            if (pool != null && pool.IsSpawned(transform))
            {
                pool.Despawn(transform);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 吸向目标，到达后拾取
        /// </summary>
        public void UseAbsorbAnim(Transform target, float time)
        {
            if (isUseAbsorbing || !gameObject.activeInHierarchy)
            {
                return;
            }
            isUseAbsorbing = true;
            absorbCoroutine = StartCoroutine(AbsorbIE(target, time));
        }

        IEnumerator AbsorbIE(Transform target, float time)
        {
            Vector3 startPos = transform.position;
            float curTime = 0;
            while (curTime < time)
            {
                while (GameInfo.Instance.IsPause)
                {
                    yield return null;
                }
                curTime += Time.deltaTime;
                transform.position = Vector3.Lerp(startPos, target.position, curTime / time);
                yield return null;
            }
            isUseAbsorbing = false;
            absorbCoroutine = null;
            GetItem();
        }
    }
}
