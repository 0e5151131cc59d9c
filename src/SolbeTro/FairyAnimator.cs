/*
 * Finds the first Animator on this object or its children in Awake, and fires its victory trigger
 * when asked.
 */
using CustomET;
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class FairyAnimator : MonoBehaviour
    {
        private Animator anim;
        // Use this for initialization
        void Awake()
        {
            anim = GetComponentInChildren<Animator>();
        }
        public void Victory()
        {
            anim.SetTrigger("VictoryTrriger");
        }

    }
}
