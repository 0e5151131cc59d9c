/*
 * Monster variant that plays its move animation in Init; its empty overrides drop the parry and
 * attack reactions of MonsterObs.
 */
using UnityEngine;
namespace SolbeTro
{
    public class StayMonsterObs : MonsterObs
    {
        public override void Init()
        {
            base.Init();
            monsterAnimator.Move();
        }
        public override void FindCollider()
        {
            
        }
        public override void AttackCollider()
        {
            
        }
    }
}
