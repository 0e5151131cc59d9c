/*
 * Tutorial trigger prop that, on pickup, calls the RunGuideController step for its GuideType: the
 * attack guide, the jump guide or the guide end. It does not call base.GetItem.
 */
using UnityEngine;

namespace SolbeTro
{
    public class NewPlayerGuideProp : PropsBase
    {
        public enum GuideType
        {
            Attack,
            Jump,
            GuideEnd
        }
        public GuideType Type;
        public override void GetItem()
        {
            if (Type == GuideType.Attack)
            {
                RunGuideController.Instance.AttackGuide();
            }
            else if(Type == GuideType.Jump)
            {
                RunGuideController.Instance.JumpGuide();
            }
            else if (Type == GuideType.GuideEnd)
            {
                RunGuideController.Instance.GuideEnd();
            }
        }
    }
}
