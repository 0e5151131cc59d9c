/*
 * Spring monster that, once sensed, hops in place. BounceIE steps a vertical speed down under
 * bounceGravity, clamps height at the resting y recorded when sensed, waits standTime, then
 * restarts. Pause handling follows MoveMonsObs and also records the state in isPuase.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SolbeTro
{

    /// <summary>
    /// 非正方向障碍始终存在，跳跃正方向可踩，就地弹跳
    /// </summary>
    public class StandMonsObs : SpringMonsObs
    {
        bool bouncing;
        bool isPuase;
        float bouncingDeltaY;
        Vector3 oriPos;
        public float bounceGravity = 9.8f;
        public float jumpSpeed = 1;
        public float standTime=0.1f;
        void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }
        public override void FindCollider()
        {
            if (!isActive)
            {
                return;
            }
            // Records the resting local position; the hop never drops below this y.
            oriPos = transform.localPosition;
            bouncing = true;
            StartBounce();
        }
        void StartBounce()
        {
            // Stopping the coroutine by name first keeps a single bounce loop running.
            StopCoroutine("BounceIE");
            StartCoroutine("BounceIE");
        }
        IEnumerator BounceIE()
        {
            var curSpeed = jumpSpeed;
            // Speed starts at jumpSpeed and falls by bounceGravity per second until it reaches
            // -jumpSpeed. One hop lasts about 2 * jumpSpeed / bounceGravity seconds: with the
            // defaults 1 and 9.8, about 0.2 s and a peak near 0.05 units.
            while (curSpeed > -jumpSpeed)
            {
                curSpeed -= bounceGravity * Time.deltaTime;
                transform.localPosition += new Vector3(0, curSpeed * Time.deltaTime, 0);
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Max(transform.localPosition.y, oriPos.y), transform.localPosition.z);
                // Advances one step per frame, scaled by Time.deltaTime.
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(standTime);
            if (bouncing)
            {
                StartBounce();
            }
        }
        public override void SetAnimPauseState(bool pause)
        {
            isPuase = pause;
            if (pause)
            {
                transform.DOPause();
            }
            else
            {
                transform.DOPlay();
            }
        }
        void PauseEvent(bool pause)
        {
            // While attacking, the Attack state's pause stays in force and global events are
            // ignored.
            if (isAttacking)
            {
                return;
            }
            isPuase = pause;
            if (pause)
            {
                transform.DOPause();
            }
            else
            {
                transform.DOPlay();
            }
        }
    }
}
