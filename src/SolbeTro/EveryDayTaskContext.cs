/*
 * View model for the daily-task panel: it holds the task rows, four activity reward tiers, the
 * activity total, the activity percent and a gray flag. It registers itself in ContextMgr when
 * constructed. Showing the panel and every claim or refresh action reload it through
 * EveryDayTaskModel.GetContext. Claiming a tier grants its items through GetActivityAward, which
 * returns the tier's new state. SaveActivityAwardState stores that state in slots 1–4 of
 * "EveryDayTaskActivityAwardStates". Claim-all merges the claimable tiers into one popup and then
 * grants each tier without its own popup.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using CustomET;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Presentation;

namespace SolbeTro
{
    public class EveryDayTaskContext : Context
    {

        private readonly Property<int> curActivityProperty = new Property<int>();
        private readonly Collection<EveryDayTaskItemContext> ItemList = new Collection<EveryDayTaskItemContext>();
        private readonly Property<EveryDayTaskActivityAwardContext> activityAward1Property = new Property<EveryDayTaskActivityAwardContext>();
        private readonly Property<EveryDayTaskActivityAwardContext> activityAward2Property = new Property<EveryDayTaskActivityAwardContext>();
        private readonly Property<EveryDayTaskActivityAwardContext> activityAward3Property = new Property<EveryDayTaskActivityAwardContext>();
        private readonly Property<EveryDayTaskActivityAwardContext> activityAward4Property = new Property<EveryDayTaskActivityAwardContext>();
        private readonly Property<float> activityPercentProperty = new Property<float>();
        private readonly Property<bool> isNotGrayProperty = new Property<bool>();

        public EveryDayTaskContext()
        {
            // Each construction overwrites ContextMgr.EveryDayTask, so it points at the most
            // recently created instance.
            MonoSingletonBase<ContextMgr>.Instance.EveryDayTask = this;
        }

        public int curActivity
        {
            get
            {
                return curActivityProperty.Value;
            }
            set
            {
                curActivityProperty.Value = value;
            }
        }

        public Collection<EveryDayTaskItemContext> Items
        {
            get
            {
                return ItemList;
            }
        }

        public EveryDayTaskActivityAwardContext activityAward1
        {
            get
            {
                return activityAward1Property.Value;
            }
            set
            {
                activityAward1Property.Value = value;
            }
        }

        public EveryDayTaskActivityAwardContext activityAward2
        {
            get
            {
                return activityAward2Property.Value;
            }
            set
            {
                activityAward2Property.Value = value;
            }
        }

        public EveryDayTaskActivityAwardContext activityAward3
        {
            get
            {
                return activityAward3Property.Value;
            }
            set
            {
                activityAward3Property.Value = value;
            }
        }

        public EveryDayTaskActivityAwardContext activityAward4
        {
            get
            {
                return activityAward4Property.Value;
            }
            set
            {
                activityAward4Property.Value = value;
            }
        }

        public float activityPercent
        {
            get
            {
                return activityPercentProperty.Value;
            }
            set
            {
                activityPercentProperty.Value = value;
            }
        }

        public bool isNotGray
        {
            get
            {
                return isNotGrayProperty.Value;
            }
            set
            {
                isNotGrayProperty.Value = value;
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            // Data is reloaded from the model on every show, not only the first.
            Singleton<EveryDayTaskModel>.Instance.GetContext();
        }

        /// <summary>
        /// Example: tier 1 gives item 5 x10 and tier 3 gives item 5 x20, both FinishNotGeted; the
        /// popup then lists one entry for item 5 with count 30. Nothing is shown when no tier is
        /// claimable.
        /// </summary>
        public void ClickGetAllActivityBtn()
        {
            //itemid-count
            Dictionary<int, Dictionary<string, string>> itemDic = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            Dictionary<int, int> awards = new Dictionary<int, int>();
            List<int> awardItemId = new List<int>();
            List<string> awardItemDesc = new List<string>();
            GetCombineActivityAwards(activityAward1, awards);
            GetCombineActivityAwards(activityAward2, awards);
            GetCombineActivityAwards(activityAward3, awards);
            GetCombineActivityAwards(activityAward4, awards);
            foreach (var id in awards.Keys)
            {
                awardItemId.Add(id);
                awardItemDesc.Add(itemDic[id]["Name"] + "x" + awards[id]);
            }
            if (awardItemId.Count > 0)
            {
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(awardItemId, awardItemId, awardItemDesc, Vector2.zero, Vector2.zero, true, 2f, "AchievementFinishEffect", true);
            }

            // Passing false grants each claimable tier without a second popup. Tiers that are not
            // claimable return their current state, so saving them writes nothing.
            AchievementState state1 = GetActivityAward(activityAward1, false);
            AchievementState state2 = GetActivityAward(activityAward2, false);
            AchievementState state3 = GetActivityAward(activityAward3, false);
            AchievementState state4 = GetActivityAward(activityAward4, false);
            SaveActivityAwardState(activityAward1, state1);
            SaveActivityAwardState(activityAward2, state2);
            SaveActivityAwardState(activityAward3, state3);
            SaveActivityAwardState(activityAward4, state4);

            // Reload so the tiers pick up the saved states.
            Singleton<EveryDayTaskModel>.Instance.GetContext();
        }

        /// <summary>
        /// Adds the items of a FinishNotGeted tier into the caller's dictionary, summing counts per
        /// item id; other tiers leave it untouched.
        /// </summary>
        public void GetCombineActivityAwards(EveryDayTaskActivityAwardContext activityAward, Dictionary<int, int> awards)
        {
            if (activityAward.state == AchievementState.FinishNotGeted)
            {
                foreach (var award in activityAward.awards)
                {
                    if (!awards.ContainsKey(award.itemId))
                    {
                        awards[award.itemId] = award.itemCount;
                    }
                    else
                    {
                        awards[award.itemId] += award.itemCount;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by reference against the four tier properties to choose the save slot. A context
        /// that is none of them is still granted, but no state is saved for it.
        /// </summary>
        private void ClickGetActivityBtn(EveryDayTaskActivityAwardContext awardContext, bool show = true)
        {
            AchievementState state = GetActivityAward(awardContext, show);
            if (awardContext == activityAward1)
            {
                this.SaveActivityAwardState(activityAward1, state);
            }
            if (awardContext == activityAward2)
            {
                this.SaveActivityAwardState(activityAward2, state);
            }
            if (awardContext == activityAward3)
            {
                this.SaveActivityAwardState(activityAward3, state);
            }
            if (awardContext == activityAward4)
            {
                this.SaveActivityAwardState(activityAward4, state);
            }
            Singleton<EveryDayTaskModel>.Instance.GetContext();
        }

        /// <summary>
        /// Writes only the slot whose stored value differs from state. Slots 1–4 must already exist
        /// in the stored dictionary, or the lookup throws.
        /// </summary>
        private void SaveActivityAwardState(EveryDayTaskActivityAwardContext awardContext, AchievementState state)
        {
            Dictionary<int, string> stateDic = Singleton<DBMgr>.Instance.GetPublicInfoDict("EveryDayTaskActivityAwardStates");
            if (awardContext == activityAward1 && stateDic[1].ToInt() != (int)state)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 1, ((int)state).ToString());
            }
            if (awardContext == activityAward2 && stateDic[2].ToInt() != (int)state)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 2, ((int)state).ToString());
            }
            if (awardContext == activityAward3 && stateDic[3].ToInt() != (int)state)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 3, ((int)state).ToString());
            }
            if (awardContext == activityAward4 && stateDic[4].ToInt() != (int)state)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskActivityAwardStates", 4, ((int)state).ToString());
            }
        }

        /// <summary>
        /// UI button handlers; each claims one tier with its own popup.
        /// </summary>
        public void ClickGetActivityBtn1()
        {
            ClickGetActivityBtn(activityAward1);
        }
        public void ClickGetActivityBtn2()
        {
            ClickGetActivityBtn(activityAward2);
        }
        public void ClickGetActivityBtn3()
        {
            ClickGetActivityBtn(activityAward3);
        }
        public void ClickGetActivityBtn4()
        {
            ClickGetActivityBtn(activityAward4);
        }

        //领取活跃度奖励
        public AchievementState GetActivityAward(EveryDayTaskActivityAwardContext context, bool show = true)
        {
            // Only a FinishNotGeted tier is granted; it then returns FinishAndGeted, and the
            // caller must save that. Any other state is returned unchanged and nothing is granted.
            if (context.state == AchievementState.FinishNotGeted)
            {
                Dictionary<int,Dictionary<string, string>> itemDic = Singleton<DBMgr>.Instance.GetConfigDic("Item");
                List<int> awardItemId=new List<int>();
                List<int> awardItemCount = new List<int>();
                List<string> awardItemDesc = new List<string>();
                foreach (var award in context.awards)
                {
                    awardItemId.Add(award.itemId);
                    awardItemCount.Add(award.itemCount);
                    // Names are read before any item is granted, so an id missing from the Item
                    // table throws before anything is added.
                    awardItemDesc.Add(itemDic[award.itemId]["Name"] + "x" + award.itemCount);
                }
                for (int i = 0; i < awardItemId.Count; i++)
                {
                    ItemUtil.Add(awardItemId[i].ToString(), awardItemCount[i]);
                }
                if (show)
                {
                    MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(awardItemId, awardItemId, awardItemDesc, Vector2.zero, Vector2.zero, true, 2f, "AchievementFinishEffect", true);
                }
                return AchievementState.FinishAndGeted;
            }
            return context.state;
        }

       

        /// <summary>
        /// Refresh only runs while at least one task is NotFinish; an empty ItemList also counts as
        /// all finished.
        /// </summary>
        public void Refresh()
        {
            bool hasFinish = true;
            foreach (EveryDayTaskItemContext context in this.ItemList)
            {
                if (context.eveyDayTaskState == EveryDayTaskState.NotFinish)
                {
                    hasFinish = false;
                    break;
                }
            }
            if (hasFinish)
            {
                UIManager.Tip("所有每日任务已完成，无需刷新！");
                return;
            }
            int needGemCount = 1;
            // The cost is checked against ContextMgr.UI.Gem before anything is deducted.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Gem < needGemCount)
            {
                UIManager.Tip("钻石不足！");
                return;
            }
            // Deducts needGemCount of item "2" by adding a negative count. Tasks are then
            // re-rolled and the panel reloaded.
            ItemUtil.Add("2", -needGemCount);
            Singleton<EveryDayTaskModel>.Instance.RefreshEveryDayTask();
            Singleton<EveryDayTaskModel>.Instance.GetContext();
        }
    }

    /// <summary>
    /// One activity reward tier: its state is a bound Property, while awards is a plain list field
    /// filled from outside.
    /// </summary>
    public class EveryDayTaskActivityAwardContext : Context
    {
        private readonly Property<AchievementState> stateProperty = new Property<AchievementState>();
        public List<AwardsInfo> awards = new List<AwardsInfo>();

        public EveryDayTaskActivityAwardContext()
        {

        }

        public AchievementState state
        {
            get
            {
                return stateProperty.Value;
            }
            set
            {
                stateProperty.Value = value;
            }
        }

    }
}
