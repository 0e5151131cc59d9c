/*
 * Builds the achievement list for the UI from the "Achievement" config table, the saved progress
 * per achievement type and the saved state per achievement id. GetContext groups the config rows
 * by type and sorts each group by Id. It then picks one row per type and turns each picked row
 * into an AchievementItemContext. The items are ordered by state, then progress, then Id, and
 * written into ContextMgr's Achievement.Items. Init only runs GetContext.
 */
using UnityEngine;
using CustomET;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using DG.Tweening;

namespace SolbeTro
{
    public class AchievementModel : Singleton<AchievementModel>
    {
        public AchievementModel()
        {
        }

        public void Init()
        {
            GetContext();
        }

        public void GetContext()
        {
            // Config rows keyed by achievement id, each row mapping column names to string values.
            Dictionary<int, Dictionary<string, string>> achievementContext = Singleton<DBMgr>.Instance.GetConfigDic("Achievement");
            Dictionary<int, List<Dictionary<string, string>>> achievementTypeSortedDict = new Dictionary<int, List<Dictionary<string, string>>>();
            // Progress is keyed by achievement type, not by id, so every achievement of one type
            // reads the same counter.
            Dictionary<int, string> achievementTypeCurNumContext = Singleton<DBMgr>.Instance.GetPublicInfoDict("AchievementTypeCurNum");
            // State is keyed by achievement id; the lookups below throw KeyNotFoundException for
            // any config id that has no saved state.
            Dictionary<int, string> achievementCurStateContext = Singleton<DBMgr>.Instance.GetPublicInfoDict("AchievementCurState");
            List<AchievementItemContext> orderList = new List<AchievementItemContext>();

            //相同类型按Id排序
            foreach (Dictionary<string, string> dic in achievementContext.Values)
            {
                int type = dic["type"].ToInt();
                if (!achievementTypeSortedDict.ContainsKey(type))
                {
                    achievementTypeSortedDict[type] = new List<Dictionary<string, string>>();
                }
                achievementTypeSortedDict[type].Add(dic);
            }
            foreach (List<Dictionary<string, string>> list in achievementTypeSortedDict.Values)
            {
                // Sorts ascending by Id and never returns 0: Ids 3 and 5 give 3 first, and equal
                // Ids return 1.
                list.Sort(delegate(Dictionary<string, string> o1, Dictionary<string, string> o2)
                {
                    if (o2["Id"].ToInt() > o1["Id"].ToInt())
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                });
            }

            //筛选
            Dictionary<int, Dictionary<string, string>> meetConditions = new Dictionary<int, Dictionary<string, string>>();
            foreach (List<Dictionary<string, string>> list in achievementTypeSortedDict.Values)
            {
                // Picks, per type, the first row by Id that is NotFinish or FinishNotGeted.
                // Example: Ids 1, 2, 3 in states got, got, NotFinish pick 3. If every row is
                // FinishAndGeted, the last row is picked so the type still shows. A row in any
                // other state is skipped.
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, string> dic = list[i];
                    int id = dic["Id"].ToInt();
                    AchievementState achievementState = (AchievementState)achievementCurStateContext[id].ToInt();
                    if (achievementState == AchievementState.NotFinish || achievementState == AchievementState.FinishNotGeted)
                    {
                        meetConditions[id] = dic;
                        break;
                    }
                    else if (achievementState == AchievementState.FinishAndGeted && i == list.Count - 1)
                    {
                        meetConditions[id] = dic;
                        break;
                    }
                }
            }

            foreach (Dictionary<string, string> dic in meetConditions.Values)
            {
                AchievementItemContext itemContext = new AchievementItemContext();
                itemContext.id = dic["Id"].ToInt();
                itemContext.missionDesc = dic["mission"];
                itemContext.award1 = EveryDayTaskModel.GetAchimentAwardContext(dic["rewar_1"]);
                itemContext.award2 = EveryDayTaskModel.GetAchimentAwardContext(dic["rewar_2"]);
                itemContext.tagetNum = dic["targetNum"].ToInt();
                // curNum comes from the shared per-type counter, so consecutive achievements of
                // one type compare the same count against their own targetNum.
                itemContext.curNum = achievementTypeCurNumContext[dic["type"].ToInt()].ToInt();
                itemContext.achievementState = (AchievementState)(achievementCurStateContext[itemContext.id].ToInt());
                itemContext.gotoPage = dic["gotoPage"];//使用成就表中的跳转界面
                itemContext.stage = dic["stage"].ToInt();
                // Float division, e.g. 3 / 10 gives 0.3; a targetNum of 0 gives Infinity or NaN
                // instead of throwing.
                itemContext.sliderPercent = (float)itemContext.curNum / itemContext.tagetNum;
                orderList.Add(itemContext);
            }

            //排续，已完成的成就放最前，未达成的成就按进度优先排序
            orderList.Sort(delegate(AchievementItemContext o1, AchievementItemContext o2)
            {
                // A lower AchievementState value sorts first; only items with equal states reach
                // the tie-breaks below.
                if (o2.achievementState > o1.achievementState)
                {
                    return -1;
                }
                else if (o2.achievementState < o1.achievementState)
                {
                    return 1;
                }
                else
                {
                    // Among NotFinish items, higher progress comes first: o1 at 5/10 and o2 at
                    // 2/10 return -1, so o1 leads.
                    if (o2.achievementState == AchievementState.NotFinish)
                    {
                        if ((float)o2.curNum / o2.tagetNum < (float)o1.curNum / o1.tagetNum)
                        {
                            return -1;
                        }
                        else if ((float)o2.curNum / o2.tagetNum > (float)o1.curNum / o1.tagetNum)
                        {
                            return 1;
                        }
                    }
                    //除了未达成的进行进度排序外，其余按Id排序
                    if (o2.id > o1.id)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            });

            //倒腾进context
            if (MonoSingletonBase<ContextMgr>.Instance.Achievement.Items.Count == 0)
            {
                MonoSingletonBase<ContextMgr>.Instance.Achievement.Items.Clear();
                foreach (var item in orderList)
                {
                    MonoSingletonBase<ContextMgr>.Instance.Achievement.Items.Add(item);
                }
            }
            else
            {
                for (int i = 0; i < orderList.Count; i++)
                {
                    AchievementItemContext order = orderList[i];
                    AchievementItemContext.Replace(MonoSingletonBase<ContextMgr>.Instance.Achievement.Items[i], order);
                }
            }
        }
    }
}
