/*
 * Wraps the boss monster's Animator so other code can drive it through triggers, a forward/back
 * bool and a playback speed without knowing any parameter names. Awake caches the Animator, so
 * every other method depends on Awake having run on an object that has an Animator component.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsBossAnim : MonoBehaviour
    {
        Animator anim;

        void Awake()
        {
            anim = GetComponent<Animator>();
        }

        public void StartMove()
        {
            anim.SetTrigger("RunTrriger");
        }

        public void MoveForward()
        {
            anim.SetBool("IsMoveForward", true);
        }

        public void MoveBack()
        {
            anim.SetBool("IsMoveForward", false);
        }

        public void Behit()
        {
            anim.SetTrigger("BehitTrriger");
        }

        public void Show(int index)
        {
            // Only index 1 fires the Show1 trigger; every other value, including 0 or a negative,
            // fires Show2.
            if (index == 1)
            {
                anim.SetTrigger("Show1Trriger");
            }
            else
            {
                anim.SetTrigger("Show2Trriger");
            }
        }

        public void Faint()
        {
            anim.SetTrigger("FaintTrriger");
        }

        public void SetSpeed(float speed)
        {
            anim.speed = speed;
        }
    }
}
