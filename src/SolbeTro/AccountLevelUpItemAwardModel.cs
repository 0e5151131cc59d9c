/*
 * Assembles the item reward popup's context from reward sources named in a '|'-separated string.
 * "must" is a fixed list from game info, "level" is Awards3 of the current level, and "acc" is
 * Awards3 of every level from the pay-control limit up to the current one. Each source is merged
 * into the running list by item id, and the first three merged entries become award1 to award3.
 * The same level limit and the isFeedBackLevel flag decide whether the claim button shows, and
 * GetDesc then picks the matching texts.
 */
using CustomET;
using LitJson;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.UI.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolbeTro
{
    public class AccountLevelUpItemAwardModel : Singleton<AccountLevelUpItemAwardModel>
    {
        public AccountLevelUpItemAwardModel()
        { }
        #region 特殊随机礼包

        public AccountLevelUpItemAwardContext GetContext(string sTypes)
        {
            AccountLevelUpItemAwardContext context = new AccountLevelUpItemAwardContext();


            Dictionary<int, Dictionary<string, string>> accountLevelInfo = Singleton<DBMgr>.Instance.GetConfigDic("AccountLevel");

            // This is the same threshold lookup used by GetAccumulativeAwards and by the power
            // reward context, so all three agree on the level limit.
            int levelLimit = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(3, "popRule");
            bool isFeedBackLevel = Singleton<DBMgr>.Instance.GetUserList("GameInfo")[0]["isFeedBackLevel"].ToBool();

            List<AwardsContext> acs = new List<AwardsContext>();

            // Tokens other than the three names are ignored. A repeated token adds its awards
            // again, so "level|level" doubles every level count.
            string[] arrTypes = sTypes.Split('|');
            foreach (string type in arrTypes)
            {
                if (type == "must")
                {
                    acs = Combine(acs, GetMustAwards());
                }
                if (type == "level")
                {
                    acs = Combine(acs, GetLevelAwards(MonoSingletonBase<ContextMgr>.Instance.UI.Level));
                }
                if (type == "acc")
                {
                    acs = Combine(acs, GetAccumulativeAwards());
                }
            }


            AwardsContext[] aws = acs.ToArray();
            // Only the first three merged entries are shown. Any further entries are dropped, and
            // fewer than three leave the later slots null.
            context.award1 = aws == null || aws.Length < 1 ? null : aws[0];
            context.award2 = aws == null || aws.Length < 2 ? null : aws[1];
            context.award3 = aws == null || aws.Length < 3 ? null : aws[2];



            // Example with a limit of 10: at level 8 the button shows, and at level 12 it shows
            // only if the feedback purchase was recorded.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Level < levelLimit)
            {
                context.isGetBtnVisible = true;
            }
            else
            {
                if (isFeedBackLevel)
                {
                    context.isGetBtnVisible = true;
                }
                else
                {
                    context.isGetBtnVisible = false;
                }
            }

            GetDesc(context);

            return context;

        }
        public void GetDesc(AccountLevelUpItemAwardContext context)
        {
            Dictionary<int, Dictionary<string, string>> accountLevelInfo = Singleton<DBMgr>.Instance.GetConfigDic("AccountLevel");

            // With the button hidden, only desc1 is written, as a price line built from the Cost
            // of gift pack info entry 5. desc2 keeps whatever it held, which is null on a new
            // context.
            if (context.isGetBtnVisible)
            {
                context.desc1 = accountLevelInfo[MonoSingletonBase<ContextMgr>.Instance.UI.Level]["Desc1"];
                context.desc2 = accountLevelInfo[MonoSingletonBase<ContextMgr>.Instance.UI.Level]["Desc2"];
            }
            else
            {
                context.desc1 = "1.等级回馈,信息费" + Singleton<GiftPackModel>.Instance.infos[5]["Cost"] + "元";
            }
        }
        private List<AwardsContext> GetLevelAwards(int level)
        {
            Dictionary<int, Dictionary<string, string>> accountLevelInfo = Singleton<DBMgr>.Instance.GetConfigDic("AccountLevel");

            List<AwardsContext> acList = new List<AwardsContext>();

            // The level must be a table key, and AddRange needs a non-null array from
            // GetAwardsContexts.
            acList.AddRange(GiftPackModel.GetAwardsContexts(accountLevelInfo[level]["Awards3"]));

            return acList;
        }
        private List<AwardsContext> GetMustAwards()
        {
            AwardsContext[] aws = GiftPackModel.GetAwardsContexts(Singleton<DBMgr>.Instance.GetGameInfo("FeedBackMustAwards"));

            List<AwardsContext> acList = new List<AwardsContext>();
            foreach (AwardsContext ac in aws)
            {
                acList.Add(ac);
            }

            return acList;
        }
        /// <summary>
        /// 当前等级是否可以领，不可领返回空
        /// </summary>
        private List<AwardsContext> GetAccumulativeAwards()
        {
            int levelLimit = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(3, "popRule");

            if (MonoSingletonBase<ContextMgr>.Instance.UI.Level < levelLimit)
            {
                return new List<AwardsContext>();
            }
            else
            {
                List<AwardsContext> acList = new List<AwardsContext>();
                // Both ends are inclusive: with a limit of 5 at level 7, the Awards3 entries of
                // levels 5, 6 and 7 are appended. They stay unmerged until Combine runs.
                for (int i = levelLimit; i <= MonoSingletonBase<ContextMgr>.Instance.UI.Level; i++)
                {
                    acList.AddRange(GetLevelAwards(i));
                }
                return acList;
            }
        }
        /// <summary>
        /// 同物品相加
        /// </summary>
        private List<AwardsContext> Combine(List<AwardsContext> acs1, List<AwardsContext> acs2)
        {


            // Keyed by item id, so equal items collapse into one entry whose count is the sum.
            // acs2 may be null, but acs1 must not be. Example: acs1 with A x2, and acs2 with A x3
            // and B x1, yield A x5 and B x1.
            Dictionary<int, AwardsInfo> DictAwardInfo = new Dictionary<int, AwardsInfo>();

            foreach (AwardsContext item in acs1)
            {
                if (!DictAwardInfo.ContainsKey(item.itemId))
                {
                    DictAwardInfo[item.itemId] = item.ToAwardInfo();
                }
                else
                {
                    DictAwardInfo[item.itemId].itemCount += item.itemCount;
                }
            }
            if (acs2 != null)
            {
                foreach (AwardsContext item in acs2)
                {
                    if (!DictAwardInfo.ContainsKey(item.itemId))
                    {
                        DictAwardInfo[item.itemId] = item.ToAwardInfo();
                    }
                    else
                    {
                        DictAwardInfo[item.itemId].itemCount += item.itemCount;
                    }
                }
            }

            List<AwardsContext> acs = new List<AwardsContext>();
            foreach (AwardsInfo ai in DictAwardInfo.Values)
            {
                // Each description is rebuilt from the item config name plus the summed count, so
                // the text matches the merged total, for example Name x5.
                ai.itemDesc = Singleton<ConfigData>.Instance.ItemConfig[ai.itemId]["Name"] + "x" + ai.itemCount;
                acs.Add(ai.ToAwardsContext());
            }

            return acs;
        }
#endregion
    }
}
