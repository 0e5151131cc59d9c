/*
 * On entry, this plays the trigger clip of an Animation on this object, if one is present, and
 * then plays a named item effect at this object's position.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ToBattleSpaceTriggerPoint : RoadTriggerPointBase
    {

        public override void TriggerPointEnter(Collider col)
        {
            Animation anim = transform.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Play("trigger");
            }
            ItemEffect.Instance.PlayItemEffect(transform.position, "E_P_danchuang_0029");
        }
    }

}
