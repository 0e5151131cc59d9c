/*
 * On entry, this rotates each listed road back to zero local rotation over one second each,
 * staggered so that road i starts after i seconds.
 */
using UnityEngine;
using DG.Tweening;
namespace SolbeTro
{
    public class PlatformRiseTriggerPoint : RoadTriggerPointBase
    {

        public Transform[] rotateRoads;


        public override void TriggerPointEnter(Collider col)
        {

            float delayTime = 1.0f;
            for (int i = 0; i < rotateRoads.Length; i++)
            {
                Transform r = rotateRoads[i];
                // For example, the third road (i = 2) starts at 2 s and finishes at 3 s.
                r.DOLocalRotate(Vector3.zero, 1f).SetDelay(i * delayTime);
            }
        }

    }
}
