/*
 * Builds the power reward popup's context the same way the gold reward model does, but from the
 * Awards2 column. The first Awards2 entry of the current level becomes award. If a next-level row
 * exists, its first entry becomes a preview line.
 */
using CustomET;
using LitJson;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.UI.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace SolbeTro
{
    public class AccountLevelUpPowerAwardModel : Singleton<AccountLevelUpPowerAwardModel>
    {
        public AccountLevelUpPowerAwardModel()
        { }

        public AccountLevelUpPowerAwardContext GetContext()
        {
            AccountLevelUpPowerAwardContext context = new AccountLevelUpPowerAwardContext();

            Dictionary<int, Dictionary<string, string>> accountLevelInfo = Singleton<DBMgr>.Instance.GetConfigDic("AccountLevel");

            AwardsContext[] aws = GiftPackModel.GetAwardsContexts(accountLevelInfo[MonoSingletonBase<ContextMgr>.Instance.UI.Level]["Awards2"]);

            // This sets award on the local context directly, which is the same object the
            // constructor registered with ContextMgr.
            context.award = aws == null || aws.Length < 1 ? null : aws[0];

            if (!accountLevelInfo.ContainsKey(MonoSingletonBase<ContextMgr>.Instance.UI.Level + 1))
            {
                context.nextAwardDesc = string.Empty;
                return context;
            }
            AwardsContext[] awsNext = GiftPackModel.GetAwardsContexts(accountLevelInfo[MonoSingletonBase<ContextMgr>.Instance.UI.Level + 1]["Awards2"]);
            AwardsContext awNext = awsNext == null || awsNext.Length < 1 ? null : awsNext[0];

            // An empty or missing next-level award leaves the preview empty rather than showing
            // the prefix alone.
            context.nextAwardDesc = awNext == null ? string.Empty : "下级可获得" + awNext.itemDesc;
            return context;
        }
    }
}
