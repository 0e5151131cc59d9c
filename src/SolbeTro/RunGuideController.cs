/*
 * Shows jump and attack prompts during a run until level 1 has been passed; the first prompt of
 * each kind uses the move variant and later ones the plain variant.
 */
using UnityEngine;

namespace SolbeTro {
    // 跑酷场景引导
    public class RunGuideController : MonoSingletonBase<RunGuideController> {


        private bool passedGuide;
        private bool firstJump = true;
        private bool firstAttack = true;
        /// <summary>
        /// Resets the first-prompt flags for each run.
        /// </summary>
        public override void Init() {
            firstJump = true;
            firstAttack = true;
            passedGuide = Singleton<SelectLevelModel>.Instance.IsPassLevel(1);
            // The guide UI flag is set only in common fights, but the prompts below check only
            // passedGuide.
            GameUIControl.Instance.IsGuide = !passedGuide && GlobalVarMgr.CurFightType == FightType.common;
        }

        public void AttackGuide() {
            if(passedGuide) {
                return;
            }
            if (firstAttack) {
                GameUIControl.Instance.ShowGuide(GuideType.Type_AttMove);
                firstAttack = false;
            } else {
                GameUIControl.Instance.ShowGuide(GuideType.Type_Att);
            }
        }

        public void JumpGuide() {
            if(passedGuide) {
                return;
            }
            if (firstJump) {
                GameUIControl.Instance.ShowGuide(GuideType.Type_JumpMove);
                firstJump = false;
            } else {
                GameUIControl.Instance.ShowGuide(GuideType.Type_Jump);
            }
        }

        public void GuideEnd() {
            GameUIControl.Instance.IsGuide = false;
        }
    }
}
