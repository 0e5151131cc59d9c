/*
 * Monster that, when trodden on, dies as a tread kill and launches the player toward
 * targetPosition.
 */
using UnityEngine;
namespace SolbeTro
{
    /// <summary>
    /// 非正方向障碍始终存在，跳跃正方向可踩，弹去指定位置
    /// </summary>
    public class SpringMonsObs : MonsterObs
    {
        public Transform targetPosition;
        public float curveValue = 0.6f;
        public float springTime = 0.2f;

        public override void BeTread()
        {
            base.BeTread();
            // Must be set before BeKill so the kill counts as Prefect and takes the tread recycle
            // path.
            isTreadMons = true;
            BeKill();
            RoleController.Instance.GoToTarget(targetPosition.position, curveValue,springTime,RoleController.SpringType.Persistent, true);
        }
    }
}
