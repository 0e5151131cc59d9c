/*
 * The role's attack range: a trigger in front of the role that keeps the monsters inside it.
 * AttackMonster kills them (a kill while the monster attacks is perfect), TreadMonster counts the
 * monsters the role has trodden on; perfect kills in a row raise prefectTime, which the perfect
 * score grows with. ResetNormalKillColCheck resizes the range (zero sizes restore it).
 */
using UnityEngine;

namespace SolbeTro
{
    public class MonsterCheck : ItemsInRange<MonsterCheck, MonsterObs>
    {
        /// <summary>
        /// 连续完美击杀次数
        /// </summary>
        [HideInInspector]
        public int prefectTime = 0;
        private BoxCollider checkCol;
        private Vector3 orgCenter;
        private Vector3 orgSize;

        void Awake()
        {
            checkCol = GetComponent<BoxCollider>();
            if (checkCol != null)
            {
                orgCenter = checkCol.center;
                orgSize = checkCol.size;
            }
        }

        public void RemoveMonsterFromList(MonsterObs mons)
        {
            inRange.Remove(mons);
        }

        /// <summary>
        /// 攻击范围内的怪物
        /// </summary>
        public void AttackMonster()
        {
            foreach (MonsterObs mons in inRange.ToArray())
            {
                inRange.Remove(mons);
                if (mons == null || !mons.isActive)
                {
                    continue;
                }
                mons.killType = mons.isAttacking ? KillType.Prefect : KillType.Normal;
                AddKill(mons.BeKill(), mons);
            }
        }

        /// <summary>
        /// 踩死的怪物
        /// </summary>
        public void TreadMonster()
        {
            foreach (MonsterObs mons in inRange.ToArray())
            {
                if (mons != null && mons.isTreadMons && mons.isActive)
                {
                    inRange.Remove(mons);
                    AddKill(mons.killType, mons);
                }
            }
        }

        private void AddKill(KillType type, MonsterObs mons)
        {
            if (type == KillType.Prefect)
            {
                prefectTime++;
                GameInfo.Instance.MissionCheck.PerfectDefeatCounts++;
            }
            else
            {
                prefectTime = 0;
            }
            mons.SuccessKillAddValue();
        }

        public void ResetNormalKillColCheck(Vector3 center, Vector3 size)
        {
            if (checkCol == null)
            {
                return;
            }
            checkCol.center = size == Vector3.zero ? orgCenter : center;
            checkCol.size = size == Vector3.zero ? orgSize : size;
        }
    }
}
