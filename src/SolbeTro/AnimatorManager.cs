/*
 * The role model's animation front: each action sets a trigger of the model's Animator, each
 * state a bool parameter of the same name, and SetSpeed the playback speed. Init finds the
 * Animator on the model or below it.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// Every member goes through Anim, so calls made before Init still work: the first use searches
    /// for the Animator, and with none found each action does nothing and each state reads false.
    /// </summary>
    public class AnimatorManager : MonoBehaviour
    {
        /// <summary>
        /// The cached Animator; it stays null until a search finds one.
        /// </summary>
        private Animator anim;

        public void Init()
        {
            // The true argument makes the search include inactive objects, so the Animator of a
            // model that is hidden at that moment is still found; the object itself is searched
            // before its children.
            anim = GetComponentInChildren<Animator>(true);
        }

        private Animator Anim
        {
            get
            {
                // While nothing has been found, each access searches again, so a model placed
                // below this object later is still picked up.
                if (anim == null) Init();
                return anim;
            }
        }

        private void Trigger(string name)
        {
            if (Anim != null) Anim.SetTrigger(name);
        }

        private bool GetState(string name)
        {
            // With no Animator, a state reads false instead of failing.
            return Anim != null && Anim.GetBool(name);
        }

        private void SetState(string name, bool value)
        {
            if (Anim != null) Anim.SetBool(name, value);
        }

        /// <summary>
        /// Each state property maps to the Animator bool of the same name, and reading it returns
        /// the Animator's current value, not a cached copy.
        /// </summary>
        public bool IsMoveForward { get { return GetState("IsMoveForward"); } set { SetState("IsMoveForward", value); } }
        public bool IsDead { get { return GetState("IsDead"); } set { SetState("IsDead", value); } }
        public bool IsGround { get { return GetState("IsGround"); } set { SetState("IsGround", value); } }
        public bool IsBounce { get { return GetState("IsBounce"); } set { SetState("IsBounce", value); } }
        public bool IsClimb { get { return GetState("IsClimb"); } set { SetState("IsClimb", value); } }
        public bool IsStrop { get { return GetState("IsStrop"); } set { SetState("IsStrop", value); } }
        public bool IsSlide { get { return GetState("IsSlide"); } set { SetState("IsSlide", value); } }
        public bool IsRoll { get { return GetState("IsRoll"); } set { SetState("IsRoll", value); } }
        public bool IsFly { get { return GetState("IsFly"); } set { SetState("IsFly", value); } }
        public bool IsDrag { get { return GetState("IsDrag"); } set { SetState("IsDrag", value); } }

        public void Run() { Trigger("RunTrriger"); }
        public void Idle() { Trigger("IdleTrriger"); }
        public void Enter() { Trigger("EnterTrriger"); }
        public void Win() { Trigger("VictoryTrriger"); }
        public void Lose() { Trigger("LoseTrriger"); }
        /// <summary>The start animation ends in the forward run.</summary>
        public void StartGame()
        {
            // IsMoveForward is set in the same call, so callers need no second call to move on to
            // the run after the start trigger.
            Trigger("StartTrrigger");
            IsMoveForward = true;
        }
        public void Jump() { Trigger("JumpTrriger"); }
        public void JumpTwice() { Trigger("JumpTwiceTrriger"); }
        public void BounceJump() { Trigger("BounceJumpTrriger"); }
        public void Attack() { Trigger("AttackTrriger"); }
        public void Dash() { Trigger("DashTrriger"); }
        public void Behit() { Trigger("BehitTrriger"); }
        public void Drop() { Trigger("DropTrriger"); }
        public void Drop2() { Trigger("Drop2Trriger"); }
        public void LeidianActivate() { Trigger("LeidianTrriger"); }

        public void ResetAttackState()
        {
            // Clears an attack trigger that is still pending, so an attack requested earlier does
            // not play later.
            if (Anim != null) Anim.ResetTrigger("AttackTrriger");
        }

        public void ResetDrop()
        {
            if (Anim == null) return;
            // Both drop triggers are cleared together because Drop and Drop2 set different ones
            // and either may be pending.
            Anim.ResetTrigger("DropTrriger");
            Anim.ResetTrigger("Drop2Trriger");
        }

        public void SetSpeed(float speed)
        {
            // The speed scales all playback: 1 is normal, 0.5 plays at half speed and 0 freezes
            // the model.
            if (Anim != null) Anim.speed = speed;
        }

        /// <summary>
        /// IsSpring is a bool of its own, set here with no getter.
        /// </summary>
        public void SetSpringState(bool value) { SetState("IsSpring", value); }

        /// <summary>The spring actions take the time the jump lasts.</summary>
        public void SpringForward(float time) { Spring("SpringForwardTrriger", time); }
        public void SpringSide(float time) { Spring("SpringSideTrriger", time); }
        public void SpringPersistent(float time) { Spring("SpringPersistentTrriger", time); }

        private void Spring(string trigger, float time)
        {
            if (Anim == null) return;
            // SpringTime is written in the same call as the trigger, so the Animator has the
            // duration that belongs to this spring, e.g. SpringForward(0.8f) writes 0.8 and then
            // sets SpringForwardTrriger.
            Anim.SetFloat("SpringTime", time);
            Anim.SetTrigger(trigger);
        }
    }

    /// <summary>The partner model's animation front, like the role's.</summary>
    public class PartnerAnimManager : MonoBehaviour
    {
        private Animator anim;

        public void Init()
        {
            anim = GetComponentInChildren<Animator>(true);
        }

        private void Trigger(string name)
        {
            // There is no Anim property here, so each trigger repeats the lookup itself while
            // nothing has been found.
            if (anim == null) Init();
            if (anim != null) anim.SetTrigger(name);
        }

        public void Enter() { Trigger("EnterTrriger"); }
        public void Fly() { Trigger("FlyTrriger"); }
        public void Attack() { Trigger("AttackTrriger"); }
    }
}
