/*
 * Thin wrapper over a monster's Animator that fires triggers for parry, attack, death and
 * movement, sets the IsMoving flag, and freezes playback by zeroing speed, later restoring the
 * speed it saved.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsterAnimator : MonoBehaviour
    {
        Animator anim;
        /// <summary>
        /// Holds the speed saved on pause until the unpause restores it, so pause and unpause must
        /// alternate: a second pause in a row would save the zero speed set by the first.
        /// </summary>
        float tempSpeed;

        void Awake()
        {
            anim = GetComponent<Animator>();
        }

        public void SetAnimPuaseState(bool pause)
        {
            if (pause)
            {
                tempSpeed = anim.speed;
                anim.speed = 0;
            }
            else
            {
                anim.speed = tempSpeed;
            }
        }

        public bool IsMoving
        {
            set
            {
                anim.SetBool("IsMoving", value);
            }
        }

        public void ParryAction()
        {
            anim.SetTrigger("ParryTrriger");
        }

        public void Attack()
        {
            anim.SetTrigger("AttackTrriger");
        }

        public void Dead()
        {
            anim.SetTrigger("DieTrriger");
        }

        public void Move()
        {
            // Sets the IsMoving bool and fires MoveTrriger together; nothing in this class clears
            // IsMoving, so callers reset it through the setter.
            IsMoving = true;
            anim.SetTrigger("MoveTrriger");
        }

    }
}
