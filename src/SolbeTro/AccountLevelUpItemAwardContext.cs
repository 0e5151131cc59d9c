/*
 * Drives the level-up item reward popup, which holds up to three rewards and offers either a claim
 * button or a purchase. Claiming grants all three awards and plays the reward animation. Only when
 * that animation finishes does the popup hide, run finishCallBack and buySuccessCallBack once
 * each, and pop ShowSequenceMgr. Closing also hides the popup and pops the sequence, but it runs
 * only finishCallBack. A successful purchase records isFeedBackLevel, reveals the claim button and
 * lets the model rewrite the descriptions.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Slash.Unity.DataBind.UI.Unity;
using System;
using LitJson;

namespace SolbeTro
{
    public class AccountLevelUpItemAwardContext : Context
    {

        /// <summary>
        /// Both are set by callers. Each runs at most once per assignment, because the Do methods
        /// below clear it after invoking it.
        /// </summary>
        public Action finishCallBack;
        public Action buySuccessCallBack;

        public AccountLevelUpItemAwardContext()
        {
            // Registers itself with ContextMgr, so code going through ContextMgr reaches the
            // newest instance.
            MonoSingletonBase<ContextMgr>.Instance.AccountLevelUpItemAward = this;

        }
        #region 属性

        #region 新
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
        private readonly Property<string> desc1Property = new Property<string>();
        public string desc1
        {
            get
            {
                return this.desc1Property.Value;
            }
            set
            {
                this.desc1Property.Value = value;
            }
        }
        private readonly Property<string> desc2Property = new Property<string>();
        public string desc2
        {
            get
            {
                return this.desc2Property.Value;
            }
            set
            {
                this.desc2Property.Value = value;
            }
        }
        private readonly Property<AwardsContext> award1Property = new Property<AwardsContext>();
        public AwardsContext award1
        {
            get
            {
                return this.award1Property.Value;
            }
            set
            {
                this.award1Property.Value = value;
            }
        }
        private readonly Property<AwardsContext> award2Property = new Property<AwardsContext>();
        public AwardsContext award2
        {
            get
            {
                return this.award2Property.Value;
            }
            set
            {
                this.award2Property.Value = value;
            }
        }
        private readonly Property<AwardsContext> award3Property = new Property<AwardsContext>();
        public AwardsContext award3
        {
            get
            {
                return this.award3Property.Value;
            }
            set
            {
                this.award3Property.Value = value;
            }
        }
        /// <summary>
        /// Set by AccountLevelUpItemAwardModel: true below the pay-control level limit, or once the
        /// feedback purchase is recorded. GetDesc chooses which description texts to write from
        /// this value.
        /// </summary>
        private readonly Property<bool> isGetBtnVisibleProperty = new Property<bool>();
        public bool isGetBtnVisible
        {
            get
            {
                return this.isGetBtnVisibleProperty.Value;
            }
            set
            {
                this.isGetBtnVisibleProperty.Value = value;
            }
        }


        #endregion
        #endregion
        #region 方法
        public void ClickGetBtn()
        {
            GiftPackContext.AddAward(award1);
            GiftPackContext.AddAward(award2);
            GiftPackContext.AddAward(award3);

            List<int> itemIds = new List<int>();
            List<int> counts = new List<int>();
            // All three slots are read here, so this path expects award1 to award3 to be set,
            // which means a context built from at least three merged rewards.
            itemIds.Add(award1.itemId);
            counts.Add(award1.itemCount);
            itemIds.Add(award2.itemId);
            counts.Add(award2.itemCount);
            itemIds.Add(award3.itemId);
            counts.Add(award3.itemCount);



            // Hiding, the callbacks and the sequence pop are deferred to the animation's finish
            // hook, so they happen only after the reward animation ends.
            UIControllerMono.Instance.AwardsMono.finishCallBack = () =>
            {
                MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward.Hide();
                DoFinishCallBack();
                DoBuySuccessBack();
                ShowSequenceMgr.Instance.Pop();
            };
            UIControllerMono.Instance.AwardsMono.Show(itemIds, counts, true, 2f, null, true);
        }
        public void ClickBuyBtn()
        {
            int payID = 5;
            // BuyGiftCallBack receives the result string when the payment completes.
            PayBuildPayManage.Instance.Pay(payID, BuyGiftCallBack);
        }
        private void BuyGiftCallBack(string result)
        {
            // Any result other than the exact string "Success" counts as a failure and only shows
            // a tip.
            if (result != "Success")
            {
                UIManager.Tip("购买失败");
                return;
            }
            bool isFeedBackLevel = Singleton<DBMgr>.Instance.GetGameInfo("isFeedBackLevel").ToBool();
            // The flag is written only once. A purchase that arrives after it is already true
            // changes nothing on the popup.
            if (!isFeedBackLevel)
            {
                this.isGetBtnVisible = true;
                Singleton<DBMgr>.Instance.SaveGameInfo("isFeedBackLevel", "true");
                // GetDesc runs again now that isGetBtnVisible is true. It replaces the price line
                // with the table's Desc1 and Desc2 for the current level.
                Singleton<AccountLevelUpItemAwardModel>.Instance.GetDesc(this);
            }


        }
        public void ClickCloseBtn()
        {
            MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward.Hide();

            // Unlike the claim path, closing skips buySuccessCallBack, so that callback stays
            // assigned.
            DoFinishCallBack();

            ShowSequenceMgr.Instance.Pop();
        }
        private void DoFinishCallBack()
        {
            if (finishCallBack != null)
            {
                finishCallBack();
                // Cleared after invoking so that the claim and close paths cannot run it twice.
                finishCallBack = null;
            }
        }
        private void DoBuySuccessBack()
        {
            if (buySuccessCallBack != null)
            {
                buySuccessCallBack();
                buySuccessCallBack = null;
            }
        }
        #endregion

    }
}
