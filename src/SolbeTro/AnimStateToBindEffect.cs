/*
 * Hides the bound effects whenever the animator leaves a state carrying this behaviour, using the
 * AnimBindEffect on the Animator's own object.
 */
using UnityEngine;

namespace SolbeTro
{
    public class AnimStateToBindEffect : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AnimBindEffect _animBindEffect = animator.GetComponent<AnimBindEffect>();
            if (_animBindEffect)
            {
                _animBindEffect.HideAnimEffect();
            }
        }
    }
}
