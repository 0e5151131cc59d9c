/*
 * Manages daily tasks stored through DBMgr: the EveryDayTask config, the per-task state table,
 * per-type progress counters, the activity total and four activity-award states.
 * RefreshEveryDayTask picks the live tasks by random draw within per-activity quotas and writes
 * their states. AddActivity raises the total and unlocks awards at thresholds. GetContext is the
 * only method here that copies this data into the ContextMgr EveryDayTask view model, so it has to
 * run again after the others for the view model to show their changes. Static helpers parse award
 * strings from the config into award contexts.
 */
using System;
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    public class EveryDayTaskModel : Singleton<EveryDayTaskModel>
    {
        public void Init()
        {
            // Init only builds the view model from stored data and does not refresh or redraw
            // tasks.
            GetContext();
        }

        public void GetContext()
        {
            // 数据库基础数据
            var everyDayTaskData = Singleton<DBMgr>.Instance.GetConfigDic("EveryDayTask");
            // curActivity is set first because activityPercent at the end is derived from it.
            ContextMgr.Instance.EveryDayTask.curActivity = Singleton<DBMgr>.Instance.GetGameInfo("EveryDayTaskActivity").ToInt();

            // 更新MVVM结构
            var itemList = new List<EveryDayTaskItemContext>();
            // The state table is keyed by task Id, and the progress table is keyed by task type.
            var dayTaskState = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskCurState");
            var dayTaskTypeCurNum = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskTypeCurNum");

            var exsitDayTaskState = new List<int>();
            foreach (var key in dayTaskState.Keys)
            {
                // A state of -1 keeps a task out of the view, and every other state is shown.
                if (dayTaskState[key].ToInt() != -1)
                {
                    exsitDayTaskState.Add(key);
                }
            }

            foreach (var key in exsitDayTaskState)
            {
                // Each listed id must exist in the EveryDayTask config, and each task type must
                // have a counter entry, or the indexers throw.
                var data = everyDayTaskData[key];

                var item = new EveryDayTaskItemContext();

                item.id = data["Id"].ToInt();
                item.missionDesc = data["mission"];
                // Reward columns hold a single "id|count" award parsed by GetAchimentAwardContext.
                item.award1 = GetAchimentAwardContext(data["rewar_1"]);
                item.award2 = GetAchimentAwardContext(data["rewar_2"]);
                item.activity = data["activity"].ToInt();
                item.tagetNum = data["targetNum"].ToInt();
                // Progress comes from the shared per-type counter, so two tasks of the same type
                // show the same curNum.
                item.curNum = dayTaskTypeCurNum[data["type"].ToInt()].ToInt();
                item.eveyDayTaskState = (EveryDayTaskState)dayTaskState[item.id].ToInt();
                item.gotoPage = data["gotoPage"];

                itemList.Add(item);
            }

            // Orders by state ascending, then by activity descending: two tasks with equal state
            // and activity 20 and 10 put the 20 first.
            itemList.Sort(delegate (EveryDayTaskItemContext o1, EveryDayTaskItemContext o2)
            {
                if (o2.eveyDayTaskState > o1.eveyDayTaskState)
                {
                    return -1;

                }
                else if (o2.eveyDayTaskState < o1.eveyDayTaskState)
                {
                    return 1;
                }
                else
                {
                    if (o2.activity < o1.activity)
                    {
                        return -1;
                    }
                    else if (o2.activity > o1.activity)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            });
            // An empty collection is filled directly. Otherwise existing entries are overwritten
            // in place through Replace, extra items are appended and surplus entries are removed,
            // which leaves the same count and order as itemList.
            if (ContextMgr.Instance.EveryDayTask.Items.Count == 0)
            {
                ContextMgr.Instance.EveryDayTask.Items.Clear();
                foreach (var item in itemList)
                {
                    ContextMgr.Instance.EveryDayTask.Items.Add(item);
                }
            }
            else
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    var item = itemList[i];
                    if (i < ContextMgr.Instance.EveryDayTask.Items.Count)
                        EveryDayTaskItemContext.Replace(ContextMgr.Instance.EveryDayTask.Items[i], item);
                    else
                        ContextMgr.Instance.EveryDayTask.Items.Add(item);
                }
                while (ContextMgr.Instance.EveryDayTask.Items.Count > itemList.Count)
                {
                    // Removing at index itemList.Count repeatedly trims the tail: with 6 entries
                    // and 4 items, index 4 is removed twice.
                    ContextMgr.Instance.EveryDayTask.Items.RemoveAt(itemList.Count);
                }
            }

            var activityStatePublicInfoDict = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskActivityAwardStates");
            var activityItemsPublicInfoDict = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskActivityAwards");
            // Award slots 1 to 4 must exist in both public-info tables; each slot pairs a state
            // string with an award-list string.
            ContextMgr.Instance.EveryDayTask.activityAward1 = GetEveryDayTaskActivityAwardContext(activityStatePublicInfoDict[1], activityItemsPublicInfoDict[1]);
            ContextMgr.Instance.EveryDayTask.activityAward2 = GetEveryDayTaskActivityAwardContext(activityStatePublicInfoDict[2], activityItemsPublicInfoDict[2]);
            ContextMgr.Instance.EveryDayTask.activityAward3 = GetEveryDayTaskActivityAwardContext(activityStatePublicInfoDict[3], activityItemsPublicInfoDict[3]);
            ContextMgr.Instance.EveryDayTask.activityAward4 = GetEveryDayTaskActivityAwardContext(activityStatePublicInfoDict[4], activityItemsPublicInfoDict[4]);

            // Fraction of a 100-point bar, so 45 activity gives 0.45; AddActivity caps the stored
            // total at 100.
            ContextMgr.Instance.EveryDayTask.activityPercent = ContextMgr.Instance.EveryDayTask.curActivity / 100f;

            // The button stays active when any of the four awards is finished but not yet taken.
            if (ContextMgr.Instance.EveryDayTask.activityAward1.state == AchievementState.FinishNotGeted ||
                ContextMgr.Instance.EveryDayTask.activityAward2.state == AchievementState.FinishNotGeted ||
                ContextMgr.Instance.EveryDayTask.activityAward3.state == AchievementState.FinishNotGeted ||
                ContextMgr.Instance.EveryDayTask.activityAward4.state == AchievementState.FinishNotGeted)
            {
                ContextMgr.Instance.EveryDayTask.isNotGray = true;
            }
            else
            {
                ContextMgr.Instance.EveryDayTask.isNotGray = false;
            }

        }

        /// <summary>
        /// Parses "id,count" pairs separated by split: "1001,5|1002,2" gives two entries described
        /// as the item Name plus "x5" and "x2". The icon id equals the item id, and an entry
        /// without a comma throws on itemInfo[1].
        /// </summary>
        public static List<AwardsInfo> GetAwardsInfoList(string content, char split = '|')
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            string[] configContent = content.Split(new char[] { split });

            List<AwardsInfo> awardsInfos = new List<AwardsInfo>();

            foreach (var item in configContent)
            {
                var itemInfo = item.Split(new char[] { ',' });
                AwardsInfo awardsInfo = new AwardsInfo();

                awardsInfo.itemId = itemInfo[0].ToInt();
                awardsInfo.itemIconId = itemInfo[0].ToInt();
                awardsInfo.itemCount = itemInfo[1].ToInt();
                awardsInfo.itemDesc = itemConfig[awardsInfo.itemId]["Name"] + "x" + awardsInfo.itemCount;
                awardsInfos.Add(awardsInfo);
            }
            return awardsInfos;
        }

        /// <summary>
        /// Reads a single award in which split separates the id from the count, as in "1001|5", and
        /// only the first two fields are used. The icon comes from ConfigData's ItemConfig, not
        /// DBMgr's Item table.
        /// </summary>
        public static AchievementAwardContext GetAchimentAwardContext(string content, char split = '|')
        {
            var itemConfig = Singleton<ConfigData>.Instance.ItemConfig;
            string[] configContent = content.Split(new char[] { split });
            AchievementAwardContext context = new AchievementAwardContext();

            context.id = configContent[0];
            context.icon = ImageLoad.Instance.NewSprite(itemConfig[context.id.ToInt()]["Icon"]);
            context.count = configContent[1].ToInt();
            return context;
        }

        public EveryDayTaskActivityAwardContext GetEveryDayTaskActivityAwardContext(string state, string content)
        {
            // The state string is cast to AchievementState, and the award list uses
            // GetAwardsInfoList's default '|' and ',' format.
            return new EveryDayTaskActivityAwardContext
            {
                state = (AchievementState)state.ToInt(),
                awards = GetAwardsInfoList(content)
            };
        }

        /// <summary>
        /// 每日任务刷新
        /// </summary>
        /// <param name="isClearAll">是否会重置所有的任务状态</param>
        public void RefreshEveryDayTask(bool isClearAll = true)
        {
            //刷新规则
            string refreshRule = Singleton<DBMgr>.Instance.GetGameInfo("EveryDayTaskRefreshRule");
            // Rule text holds "activity,count" pairs separated by '|': "10,2|20,1" asks for two
            // tasks worth 10 activity and one worth 20. A repeated activity keeps the last count.
            var refreshRuleSplit = refreshRule.Split(new char[] { '|' });
            Dictionary<int, int> dayTaskCountByActivity = new Dictionary<int, int>();
            foreach (var rule in refreshRuleSplit)
            {
                var ruleSplit = rule.Split(new char[] { ',' });
                dayTaskCountByActivity[ruleSplit[0].ToInt()] = ruleSplit[1].ToInt();
            }
            //更换任务
            var everyDayTaskData = Singleton<DBMgr>.Instance.GetConfigDic("EveryDayTask");
            var dayTaskState = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskCurState");
            Dictionary<int, List<Dictionary<string, string>>> dayTasksByActivity = new Dictionary<int, List<Dictionary<string, string>>>();
            Dictionary<int, List<Dictionary<string, string>>> exsitDayTasksByActivity = new Dictionary<int, List<Dictionary<string, string>>>();
            // 1.遍历所有的任务,将所有的任务按活跃值分类
            foreach (var dayTask in everyDayTaskData.Values)
            {
                var id = dayTask["Id"];
                var activity = dayTask["activity"].ToInt();

                // Every activity found in the config gets a candidate list, even an empty one.
                // Each activity named in the rule must appear on at least one config task, or the
                // draw in step 2 throws.
                if (!dayTasksByActivity.ContainsKey(activity))
                {
                    dayTasksByActivity[activity] = new List<Dictionary<string, string>>();
                }

                // When clearing all, every task is a candidate whatever its state.
                if (isClearAll)
                {
                    dayTasksByActivity[activity].Add(dayTask);
                }
                else
                {
                    // Without clearing, the state table must hold every config Id. NotFinish and
                    // NotSelected tasks go back into the draw, so an unfinished live task may be
                    // swapped out. Any other state is kept and uses up one slot of its activity's
                    // quota.
                    int state = dayTaskState[id.ToInt()].ToInt();
                    if (state == (int)EveryDayTaskState.NotFinish || state == (int)EveryDayTaskState.NotSelected)
                    {
                        dayTasksByActivity[activity].Add(dayTask);
                    }
                    else
                    {
                        // The activity must be named in the rule or this decrement throws; a quota
                        // of 2 with one kept task leaves one draw.
                        dayTaskCountByActivity[activity]--;
                        if (!exsitDayTasksByActivity.ContainsKey(activity))
                        {
                            exsitDayTasksByActivity[activity] = new List<Dictionary<string, string>>();
                        }
                        exsitDayTasksByActivity[activity].Add(dayTask);
                    }
                }
            }
            // 2. 遍历所有的活跃值 随机
            foreach (var activity in dayTaskCountByActivity.Keys)
            {
                var RandomCount = dayTaskCountByActivity[activity];
                // Quotas used up by kept tasks, or set to 0 or below in the rule, skip the draw.
                if (RandomCount <= 0)
                    continue;

                var datas = new List<Dictionary<string, string>>();
                foreach (var data in dayTasksByActivity[activity])
                {
                    datas.Add(data);
                }

                if (!exsitDayTasksByActivity.ContainsKey(activity))
                {
                    exsitDayTasksByActivity[activity] = new List<Dictionary<string, string>>();
                }
                // RandomTs receives the remaining quota and a copy of the candidates, and its
                // results join the kept tasks of that activity.
                exsitDayTasksByActivity[activity].AddRange(RandomUtil.RandomTs(dayTaskCountByActivity[activity], datas));
            }
            // 3. 把之前的没过时的存到新的表里
            Dictionary<int, Dictionary<string, string>> exsitDayTasks = new Dictionary<int, Dictionary<string, string>>();
            foreach (var datas in exsitDayTasksByActivity.Values)
            {
                foreach (var data in datas)
                {
                    // Kept and drawn tasks go into one map keyed by Id, and step 4 checks
                    // membership against that map.
                    exsitDayTasks[data["Id"].ToInt()] = data;
                }
            }

            // 4. 对数据库记录的状态表 - 将过时的设置为-1（即不存在），刷新的设置为1（能完成状态）
            foreach (var key in dayTaskState.Keys)
            {
                // Clear-all sets every chosen task to NotFinish and every other task not already
                // -1 to NotSelected. A write is skipped when the stored value already matches.
                if (isClearAll)
                {
                    if (exsitDayTasks.ContainsKey(key))
                    {
                        if (dayTaskState[key].ToInt() != (int)EveryDayTaskState.NotFinish)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", key, ((int)EveryDayTaskState.NotFinish).ToString());
                        }
                    }
                    else
                    {
                        if (dayTaskState[key].ToInt() != -1)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", key, ((int)EveryDayTaskState.NotSelected).ToString());
                        }
                    }
                }
                else
                {
                    // A partial refresh turns newly drawn NotSelected tasks into NotFinish and
                    // leaves kept tasks' states alone. Every chosen task's type is passed to
                    // AchievementCheckManager, and dropped tasks become NotSelected unless they
                    // are -1.
                    if (exsitDayTasks.ContainsKey(key))
                    {
                        if (dayTaskState[key].ToInt() == (int)EveryDayTaskState.NotSelected)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", key, ((int)EveryDayTaskState.NotFinish).ToString());
                        }
                        AchievementCheckManager.Instance.UpdateEveryDayTaskCurState(
                            (EveryDayTaskType)exsitDayTasks[key]["type"].ToInt()
                        );
                    }
                    else
                    {
                        if (dayTaskState[key].ToInt() != -1)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", key, ((int)EveryDayTaskState.NotSelected).ToString());
                        }
                    }
                }
            }


            // Only a full reset sets every per-type counter to "0", sets each activity award not
            // in NotFinish to cannotLing, and zeroes the activity total.
            if (isClearAll)
            {
                var dayTaskTypeCurNum = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskTypeCurNum");
                foreach (var key in dayTaskTypeCurNum.Keys)
                {
                    Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskTypeCurNum", key, "0");
                }

                var activityAwardStatePublicInfoDict = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskActivityAwardStates");

                foreach (var key in activityAwardStatePublicInfoDict.Keys)
                {
                    var state = activityAwardStatePublicInfoDict[key];
                    if (state.ToInt() != (int)AchievementState.NotFinish)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", key, ((int)EveryDayTaskActivityAwardState.cannotLing).ToString());
                    }
                }

                Singleton<DBMgr>.Instance.SaveGameInfo("EveryDayTaskActivity", "0");
            }
        }

        public int AddActivity(int activity)
        {
            // Adds to the stored total, caps it at 100 and saves it; a negative amount is not
            // floored, so the total can drop below earlier thresholds.
            int curActivity = Singleton<DBMgr>.Instance.GetGameInfo("EveryDayTaskActivity").ToInt() + activity;
            curActivity = curActivity > 100 ? 100 : curActivity;
            Singleton<DBMgr>.Instance.SaveGameInfo("EveryDayTaskActivity", curActivity.ToString());

            var activityAwardStatePublicInfoDict = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskActivityAwardStates");

            // Thresholds 10, 40, 80 and 100 unlock awards 1 to 4, but only awards still cannotLing
            // move to canLing, so claimed ones stay as they are. For example, 35 + 10 = 45 unlocks
            // awards 1 and 2, and 95 + 20 stores 100 and can unlock all four.
            if (curActivity >= 10 && activityAwardStatePublicInfoDict[1].ToInt() == (int)EveryDayTaskActivityAwardState.cannotLing)
            {
                activityAwardStatePublicInfoDict[1] = ((int)EveryDayTaskActivityAwardState.canLing).ToString();
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 1, ((int)EveryDayTaskActivityAwardState.canLing).ToString());
            }
            if (curActivity >= 40 && activityAwardStatePublicInfoDict[2].ToInt() == (int)EveryDayTaskActivityAwardState.cannotLing)
            {
                activityAwardStatePublicInfoDict[2] = ((int)EveryDayTaskActivityAwardState.canLing).ToString();
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 2, ((int)EveryDayTaskActivityAwardState.canLing).ToString());
            }
            if (curActivity >= 80 && activityAwardStatePublicInfoDict[3].ToInt() == (int)EveryDayTaskActivityAwardState.cannotLing)
            {
                activityAwardStatePublicInfoDict[3] = ((int)EveryDayTaskActivityAwardState.canLing).ToString();
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 3, ((int)EveryDayTaskActivityAwardState.canLing).ToString());
            }
            if (curActivity >= 100 && activityAwardStatePublicInfoDict[4].ToInt() == (int)EveryDayTaskActivityAwardState.cannotLing)
            {
                activityAwardStatePublicInfoDict[4] = ((int)EveryDayTaskActivityAwardState.canLing).ToString();
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 4, ((int)EveryDayTaskActivityAwardState.canLing).ToString());
            }

            // Returns the capped total that was saved.
            return curActivity;
        }

    }
}
