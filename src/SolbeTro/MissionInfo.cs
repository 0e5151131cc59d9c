/*
 * Keeps per-run mission counters, each behind a property whose setter stores the value and raises
 * a matching event with it. Listeners follow progress only through these events, and nothing here
 * checks goals. The perfect defeat counter also keeps a running maximum, and AccountInfo.CurCoin
 * also writes the coin counter.
 */
using UnityEngine;

namespace SolbeTro
{
    public class MissionInfo
    {
        public event MissionHandle<int> KillCactusEvent;
        public event MissionHandle<int> KillBossEvent;
        public event MissionHandle<int> TreadSLMEvent;
        public event MissionHandle<int> CollectPenguinEvent;
        public event MissionHandle<int> CollectStarEvent;
        public event MissionHandle<int> CollectCubeEvent;
        public event MissionHandle<int> CollectCoinEvent;
        public event MissionHandle<int> CollectColorfulStarEvent;
        public event MissionHandle<int> PerfectDefeatEvent;
        public event MissionHandle<int> BreakSnowmanEvent;
        public event MissionHandle<int> MaxPerfectDefeatEvent;
        public event MissionHandle<int> skillUseEvent;

        /// <summary>
        /// Shared signature for every counter event: it receives the counter's new value, not the
        /// change.
        /// </summary>
        public delegate void MissionHandle<T>(T count);

        int killCactusCounts;
        int killBossCounts;
        int treadSLMCounts;
        int collectPenguinCounts;
        int collectStarCounts;
        int collectCubeCounts;
        int collectCoinCounts;
        int collectColorfulStarCounts;
        int perfectDefeatCounts;
        int breakSnowmanCounts;
        int maxPerfectDefeatCounts;
        int skillUseCounts;

        /// <summary>
        /// Returns this so GameInfo.Init can create and assign in one expression.
        /// </summary>
        public MissionInfo Init()
        {
            return this;
        }

        public int KillCactusCounts
        {
            get
            {
                return killCactusCounts;
            }
            set
            {
                killCactusCounts = value;
                // Setters fire on every assignment, so an increment such as KillCactusCounts++
                // raises the event once with the new total, and assigning the same value still
                // raises it.
                if (KillCactusEvent != null) KillCactusEvent(killCactusCounts);
            }
        }

        public int KillBossCounts
        {
            get
            {
                return killBossCounts;
            }
            set
            {
                killBossCounts = value;
                if (KillBossEvent != null) KillBossEvent(killBossCounts);
            }
        }

        public int TreadSLMCounts
        {
            get
            {
                return treadSLMCounts;
            }
            set
            {
                treadSLMCounts = value;
                if (TreadSLMEvent != null) TreadSLMEvent(treadSLMCounts);
            }
        }

        /// <summary>
        /// The property name differs from its field and event; it stores into collectPenguinCounts
        /// and raises CollectPenguinEvent.
        /// </summary>
        public int Collect_L_PenguinCounts
        {
            get
            {
                return collectPenguinCounts;
            }
            set
            {
                collectPenguinCounts = value;
                if (CollectPenguinEvent != null) CollectPenguinEvent(collectPenguinCounts);
            }
        }

        public int Collect_S_StarCounts
        {
            get
            {
                return collectStarCounts;
            }
            set
            {
                collectStarCounts = value;
                if (CollectStarEvent != null) CollectStarEvent(collectStarCounts);
            }
        }

        public int Collect_M_CubeCounts
        {
            get
            {
                return collectCubeCounts;
            }
            set
            {
                collectCubeCounts = value;
                if (CollectCubeEvent != null) CollectCubeEvent(collectCubeCounts);
            }
        }

        public int CollectCoinCounts
        {
            get
            {
                return collectCoinCounts;
            }
            set
            {
                // AccountInfo.CurCoin assigns its coin total here, so this counter follows the
                // held coins, and any lower value assigned to CurCoin lowers it too.
                collectCoinCounts = value;
                if (CollectCoinEvent != null) CollectCoinEvent(collectCoinCounts);
            }
        }

        public int Collect_L_ColorfulStarCounts
        {
            get
            {
                return collectColorfulStarCounts;
            }
            set
            {
                collectColorfulStarCounts = value;
                if (CollectColorfulStarEvent != null) CollectColorfulStarEvent(collectColorfulStarCounts);
            }
        }

        public int PerfectDefeatCounts
        {
            get
            {
                return perfectDefeatCounts;
            }
            set
            {
                // Resetting the streak to 0 leaves the maximum unchanged.
                perfectDefeatCounts = value;
                // The maximum is updated before PerfectDefeatEvent fires, so those listeners see
                // the new maximum first; with a stored maximum of 5, assigning 3 keeps 5 but still
                // raises MaxPerfectDefeatEvent with 5, and assigning 7 raises it with 7.
                MaxPerfectDefeatCounts = Mathf.Max(value, maxPerfectDefeatCounts);
                if (PerfectDefeatEvent != null) PerfectDefeatEvent(perfectDefeatCounts);
            }
        }

        public int BreakSnowmanCounts
        {
            get
            {
                return breakSnowmanCounts;
            }
            set
            {
                breakSnowmanCounts = value;
                if (BreakSnowmanEvent != null) BreakSnowmanEvent(value);
            }
        }

        public int MaxPerfectDefeatCounts
        {
            get
            {
                return maxPerfectDefeatCounts;
            }
            set
            {
                // A lower value set here stands until a later PerfectDefeatCounts assignment
                // exceeds it.
                maxPerfectDefeatCounts = value;
                if (MaxPerfectDefeatEvent != null)
                {
                    MaxPerfectDefeatEvent(value);
                }
            }
        }

        public int SkillUseCounts
        {
            get
            {
                return skillUseCounts;
            }
            set
            {
                skillUseCounts = value;
                // Raised with the new total on each assignment, including when the counter is set
                // back to zero.
                if (skillUseEvent != null)
                {
                    skillUseEvent(skillUseCounts);
                }
            }
        }
    }
}
