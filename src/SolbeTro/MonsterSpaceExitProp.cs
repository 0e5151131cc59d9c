/*
 * Exit prop that sends the role toward a point 5 below holeTran, plays the hole's particles and
 * leaves the boss space when the 0.8 move ends.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class MonsterSpaceExitProp : PropsBase
    {
        public Transform holeTran;
        public override void GetItem()
        {
            RoleController.Instance.GoToTarget(holeTran.position + new Vector3(-0.6f,-5f,0), 1f, 0.8f, RoleController.SpringType.Forward);
            holeTran.GetComponent<ParticleSystem>().Play();
            // The delay matches the 0.8 GoToTarget time, so the exit follows the move.
            Invoke("EndMonsterSpace", 0.8f);
        }

        void EndMonsterSpace()
        {
            GameController.Instance.ExitBossSpace();
        }
    }
}
