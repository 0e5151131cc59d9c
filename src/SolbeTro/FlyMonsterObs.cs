/*
 * A monster that starts its move animation on Init and, once triggered, flies 90 units left over
 * 65 seconds. Both the game pause event and SetAnimPauseState pause and resume that flight tween,
 * but the pause event is ignored while the monster is attacking.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class FlyMonsterObs : MonsterObs
    {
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
            // An inactive monster ignores the trigger and stays where it was placed.
            if (!isActive)
            {
                return;
            }
            // Killing earlier tweens makes a repeat trigger restart the flight instead of stacking
            // a second one; 90 units in 65 s is about 1.4 units per second.
            transform.DOKill(false);
            transform.DOBlendableLocalMoveBy(new Vector3(-90, 0, 0), 65).SetEase(Ease.Linear);
        }

        public override void SetAnimPauseState(bool pause)
        {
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

        void PauseEvent(bool isPause)
        {
            // While attacking, only SetAnimPauseState controls the flight tween.
            if (isAttacking)
            {
                return;
            }
            if (isPause)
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
