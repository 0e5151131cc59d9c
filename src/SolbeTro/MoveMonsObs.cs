/*
 * Monster variant that starts its move animation in Init and, once sensed, slides left by tween.
 * The tween pauses during the Attack animation state and on global pause, but the global handler
 * ignores events while the monster is attacking.
 */
using DG.Tweening;
using UnityEngine;
namespace SolbeTro
{
    /// <summary>
    /// 非正方向障碍始终存在，跳跃正方向可踩，右侧垂直移动y轴移动范围2-3
    /// </summary>
    public class MoveMonsObs : MonsterObs
    {
        void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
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
            // DOKill first drops any running tween on this transform, such as the knock-back,
            // before the slide starts.
            transform.DOKill();
            // Moves 90 units left in local space over 65 s at a linear rate, about 1.38 units per
            // second.
            ShortcutExtensions.DOBlendableLocalMoveBy(transform, new Vector3(-90, 0, 0), 65).SetEase(Ease.Linear);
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
            // While attacking, SetAnimPauseState keeps the tween paused, so a global resume here
            // would restart it mid-attack.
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
