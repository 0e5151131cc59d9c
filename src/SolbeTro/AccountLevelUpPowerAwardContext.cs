/*
 * Backs the level-up power reward popup, the second popup after the gold reward. Claiming grants
 * the award, hides this popup and decides what follows. If the feedback purchase is recorded or
 * the level is below the pay-control limit, it opens the item reward popup with "level" awards.
 * Otherwise, if PayControl allows the type-3 gift pack, it opens the item reward popup with
 * "must|acc" awards. In every other case it pops ShowSequenceMgr.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Slash.Unity.DataBind.UI.Unity;
using LitJson;

namespace SolbeTro
{
    public class AccountLevelUpPowerAwardContext : Context
    {
        public AccountLevelUpPowerAwardContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.AccountLevelUpPowerAward = this;
        }
        #region 属性
        private readonly Property<string> nextAwardDescProperty = new Property<string>();
        public string nextAwardDesc
        {
            get
            {
                return this.nextAwardDescProperty.Value;
            }
            set
            {
                this.nextAwardDescProperty.Value = value;
            }
        }
        private readonly Property<AwardsContext> awardProperty = new Property<AwardsContext>();
        public AwardsContext award
        {
            get
            {
                return this.awardProperty.Value;
            }
            set
            {
                this.awardProperty.Value = value;
            }
        }
        #endregion
        #region 方法
        public void ClickGetBtn()
        {
            GiftPackContext.AddAward(award);
            List<int> itemIds = new List<int>();
            List<int> counts = new List<int>();
            if (award != null)
            {
                itemIds.Add(award.itemId);
                counts.Add(award.itemCount);
            }

            MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpPowerAward.Hide();
            // The flag is read from game info at click time, so a purchase recorded earlier by the
            // item popup changes which branch runs.
            bool isFeedBackLevel = Singleton<DBMgr>.Instance.GetGameInfo("isFeedBackLevel").ToBool();
            if (isFeedBackLevel)
            {
                MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward, Singleton<AccountLevelUpItemAwardModel>.Instance.GetContext("level"));
            }

            else
            {
                int levelLimit = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(3, "popRule");

                // Below the limit the "level" popup opens whether or not a purchase was made. This
                // matches the model, which shows the claim button below the limit.
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Level < levelLimit)
                {
                    MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward, Singleton<AccountLevelUpItemAwardModel>.Instance.GetContext("level"));
                }
                else
                {
                    if (Singleton<PayControl>.Instance.ShowGiftPack_Type3())
                    {
                        MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward, Singleton<AccountLevelUpItemAwardModel>.Instance.GetContext("must|acc"));
                    }
                    else
                    {
                        ShowSequenceMgr.Instance.Pop();
                    }
                }
            }

            // The reward animation starts only after the next popup has been opened or the
            // sequence popped.
            UIControllerMono.Instance.AwardsMono.Show(itemIds, counts);


        }

        #endregion
    }
}
