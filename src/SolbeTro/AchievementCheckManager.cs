/*
 * Tracks the progress of daily tasks and achievements in stored public info. Each Check overload
 * takes a type and an amount and updates the stored count for that type. It then scans every
 * config row of that type and marks the rows whose target is reached as finished but not
 * collected. IsAddNum decides per type whether amounts are summed or kept as a best value. The two
 * halves use the same logic with separate storage keys and config tables.
 */
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using UnityEngine.UI;
using CustomET;

namespace SolbeTro
{
    public class AchievementCheckManager : MonoSingletonBase<AchievementCheckManager>
    {
        public static AchievementChangeHandler AchievementChange;

        public delegate void AchievementChangeHandler(int count);

        public AchievementCheckManager()
        {

        }
        public override void Init()
        {
        }
        void Start()
        {
            // Keeps this object from being destroyed when a new scene loads.
            DontDestroyOnLoad(this.transform.gameObject);
        }

      
        /// <summary>
        /// The listed types return false and are treated as best values: a new amount replaces the
        /// stored one only if it is larger. Every other type is summed.
        /// </summary>
        public bool IsAddNum(EveryDayTaskType type)
        {
            switch (type)
            {
                case EveryDayTaskType.DanJuJiFen:
                case EveryDayTaskType.DanJuJinBi:
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// The same rule applies to achievements: the four listed types keep the highest amount,
        /// and all others accumulate.
        /// </summary>
        public bool IsAddNum(AchievementType type)
        {
            switch (type)
            {
                case AchievementType.ZhangHaoShengJiDao:
                case AchievementType.DanJuJiFen:
                case AchievementType.DanJuJinBi:
                case AchievementType.JueSeShengJiDao:
                    return false;
                default:
                    return true;
            }
        }

        public void Check(EveryDayTaskType type, int num)
        {
            // 存储每日任务的进度
            Dictionary<int, string> everyDayTaskTypeInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskTypeCurNum");
            
            int intType = (int)type;

            // The stored dictionary must already hold an entry for this type, because the
            // Dictionary indexer throws on a missing key.
            int cur = everyDayTaskTypeInfo[intType].ToInt();
            bool isChange = true;
            // Example with a stored 3 and a num of 2: a summed type becomes 5. A best-value type
            // stays 3 and nothing is saved, while a num of 7 would save 7.
            if (IsAddNum(type))
            {
                cur += num;
                // A zero amount skips the save. A negative amount would still be added and saved.
                if (num == 0)
                {
                    isChange = false;
                }
            }
            else
            {
                if (num > cur)
                {
                    cur = num;
                }
                else
                {
                    isChange = false;
                }
            }

            if (isChange)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskTypeCurNum", intType, cur.ToString());
            }

            // States are re-evaluated even when nothing was saved, so calling Check with 0 simply
            // refreshes them.
            UpdateEveryDayTaskCurState(type);
        }
        public void UpdateEveryDayTaskCurState(EveryDayTaskType type)
        {
            Dictionary<int, string> everyDayTaskTypeInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskTypeCurNum");
            int intType = (int)type;
            // The count is re-read from storage rather than passed in, so this public method works
            // when called on its own.
            int cur = everyDayTaskTypeInfo[intType].ToInt();

            Dictionary<int, string> everyDayTaskCurStateInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskCurState");

            Dictionary<int, Dictionary<string, string>> configInfo = Singleton<DBMgr>.Instance.GetConfigDic("EveryDayTask");
            List<Dictionary<string, string>> targetTypes = new List<Dictionary<string, string>>();
            // Every config row is scanned and those whose type column matches are collected.
            // Several rows of one type act as successive thresholds.
            foreach (Dictionary<string, string> item in configInfo.Values)
            {
                int itemType = item["type"].ToInt();

                if (itemType == (int)type)
                {
                    targetTypes.Add(item);
                }
            }

            foreach (Dictionary<string, string> target in targetTypes)
            {
                int id = target["Id"].ToInt();
                // Only rows still in NotFinish are touched, so finished or collected rows are
                // never reset. Example: targets of 5, 10 and 20 with a count of 12 mark the first
                // two.
                if (everyDayTaskCurStateInfo[id].ToInt() == (int)EveryDayTaskState.NotFinish)
                {
                    int targetNum = configInfo[id]["targetNum"].ToInt();

                    if (cur >= targetNum)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", id, ((int)EveryDayTaskState.FinishNotGeted).ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the daily-task Check, using the achievement storage keys and the achievement
        /// overload of IsAddNum.
        /// </summary>
        public void Check(AchievementType type, int num)
        {
            // 存储成就的进度
            Dictionary<int, string> achievementTypeInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("AchievementTypeCurNum");

            int intType = (int)type;

            int cur = achievementTypeInfo[intType].ToInt();
            bool isChange = true;

            if (IsAddNum(type))
            {
                cur += num;
                if (num == 0)
                {
                    isChange = false;
                }
            }
            else
            {
                if (num > cur)
                {
                    cur = num;
                }
                else
                {
                    isChange = false;
                }
            }

            if (isChange)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("AchievementTypeCurNum", intType, cur.ToString());
            }

            UpdateAchievementCurState(type);
        }
        public void UpdateAchievementCurState(AchievementType type)
        {
            // 存储成就的进度
            Dictionary<int, string> achievementTypeInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("AchievementTypeCurNum");
            int intType = (int)type;
            int cur = achievementTypeInfo[intType].ToInt();

            Dictionary<int, string> achievementCurStateInfo = Singleton<DBMgr>.Instance.GetPublicInfoDict("AchievementCurState");

            Dictionary<int, Dictionary<string, string>> configInfo = Singleton<DBMgr>.Instance.GetConfigDic("Achievement");
            List<Dictionary<string, string>> targetTypes = new List<Dictionary<string, string>>();
            foreach (Dictionary<string, string> item in configInfo.Values)
            {
                int itemType = item["type"].ToInt();

                if (itemType == (int)type)
                {
                    targetTypes.Add(item);
                }
            }

            foreach (Dictionary<string, string> target in targetTypes)
            {
                int id = target["Id"].ToInt();
                // Same threshold rule: a NotFinish achievement whose targetNum is at most the
                // current count becomes FinishNotGeted. States never move back.
                if (achievementCurStateInfo[id].ToInt() == (int)AchievementState.NotFinish)
                {
                    int targetNum = configInfo[id]["targetNum"].ToInt();

                    if (cur >= targetNum)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("AchievementCurState", id, ((int)AchievementState.FinishNotGeted).ToString());
                    }
                }
            }
        }

    }
}
