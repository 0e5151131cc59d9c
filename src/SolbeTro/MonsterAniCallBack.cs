/*
 * Animator state callback that, while an "Attack" state is active, flags the linked MonsterObs as
 * attacking and asks it to pause its movement, then undoes both when that state exits.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsterAniCallBack : StateMachineBehaviour
    {
        /// <summary>
        /// Set by MonsterObs.Init on every callback instance of its animator; both callbacks return
        /// early while it is null.
        /// </summary>
        [HideInInspector] public MonsterObs mons;

        // 动画播放时状态
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (mons == null)
            {
                return;
            }
            if (stateInfo.IsName("Attack"))
            {
                mons.isAttacking = true;
                mons.SetAnimPauseState(true);
            }
        }

        // 动画结束时状态
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (mons == null)
            {
                return;
            }
            if (stateInfo.IsName("Attack"))
            {
                mons.isAttacking = false;
                mons.SetAnimPauseState(false);
            }
        }
    }
}
