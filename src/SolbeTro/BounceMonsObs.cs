/*
 * A monster that, once triggered, slides 90 units left over 65 seconds while hopping up and down
 * from the height it had when triggered. FindCollider saves that start position and starts both
 * the slide tween and the BounceIE loop. When the slide finishes, bouncing stops and the monster
 * snaps back to the saved position. Pausing, through either the game pause event or
 * SetAnimPauseState, sets isPuase to hold the hop loop and pauses the transform's tweens.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace SolbeTro
{
    public class BounceMonsObs : SpringMonsObs
    {
        public float bounceGravity = 9.8f;
        public float jumpSpeed = 2;
        [HideInInspector]
        public float standTime = 0.1f;

        /// <summary>
        /// True while the slide runs; checked at the end of each hop to decide whether to hop
        /// again.
        /// </summary>
        bool bouncing;
        bool isPuase;

        float bouncingDeltaY;

        Vector3 oriPos;


        void OnEnable()
        {
            GameInfo.Instance.IsPauseChangeEvent += PauseEvent;
        }

        void OnDisable()
        {
            GameInfo.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        public override void Init()
        {
            base.Init();
            monsterAnimator.Move();
        }

        public override void FindCollider()
        {
            if (!isActive)
            {
                return;
            }
            
            // Saved before the first slide starts, not again mid-hop; it is both the floor for every
            // hop and the position restored when the slide ends.
            if (!bouncing)
            {
                oriPos = transform.localPosition;
            }

            // Killing earlier tweens means a repeated trigger restarts the 65-second slide instead
            // of stacking a second one.
            transform.DOKill();
            transform.DOBlendableLocalMoveBy(new Vector3(-90, 0, 0), 65).SetEase(Ease.Linear).OnComplete(() => {
                bouncing = false;

                StopCoroutine("BounceIE");
                transform.localPosition = oriPos;
            });

            bouncing = true;
            StartBounce();

            
        }

        void StartBounce()
        {
            StopCoroutine("BounceIE");
            StartCoroutine("BounceIE");
        }

        /// <summary>
        /// Runs one hop: vertical speed starts at jumpSpeed and drops by bounceGravity per second
        /// until it reaches -jumpSpeed, then the monster stands for standTime. With the defaults 2
        /// and 9.8, a hop lasts about 4/9.8 ≈ 0.41 s and rises about 2²/(2·9.8) ≈ 0.2 units.
        /// </summary>
        IEnumerator BounceIE()
        {
            float curSpeed = jumpSpeed;
            
            while (curSpeed > -jumpSpeed)
            {
                curSpeed -= bounceGravity * Time.deltaTime;
                transform.localPosition += new Vector3(0, curSpeed * Time.deltaTime, 0);
                // Clamps y at the saved height, so frame-step rounding on the way down never
                // leaves the monster below its start.
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Max(transform.localPosition.y, oriPos.y), transform.localPosition.z);
                
                yield return new WaitForEndOfFrame();

                // While paused, the hop waits here, so speed and position resume unchanged.
                while (isPuase)
                {
                    yield return new WaitForEndOfFrame();
                }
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

        public override void AttackCollider()
        {
            if (!isActive)
            {
                return;
            }
            base.AttackCollider();
        }

        void PauseEvent(bool pause)
        {
            // While attacking, game pause changes are ignored here, and only SetAnimPauseState
            // pauses or resumes the slide and hop.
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
