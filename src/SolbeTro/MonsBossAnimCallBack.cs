/*
 * Animator state callback that counts how many times the boss enters Show2 or Show2Temp and writes
 * that count to the Show2Times parameter; entering Run_forward or Run_back resets it to 0.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsBossAnimCallBack : StateMachineBehaviour
    {
        [HideInInspector]
        public MonsterBossObs monsBoss;


        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

            if (stateInfo.IsName("Show2") || stateInfo.IsName("Show2Temp"))
            {
                monsBoss.Show2AnimPlayTimes++;
                animator.SetInteger("Show2Times", monsBoss.Show2AnimPlayTimes);
            }
             else if (stateInfo.IsName("Run_forward") || stateInfo.IsName("Run_back") )
            {
                monsBoss.Show2AnimPlayTimes = 0;
                animator.SetInteger("Show2Times", monsBoss.Show2AnimPlayTimes);
            }
        }
    }
}
