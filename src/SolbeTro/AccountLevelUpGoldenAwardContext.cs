/*
 * Backs the level-up gold reward popup, whose two bound values are filled by
 * AccountLevelUpGoldenAwardModel. Claiming grants the award and plays the reward animation. It
 * then closes this popup and opens the power reward popup with a freshly built context, so the two
 * popups always appear in that order.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Slash.Unity.DataBind.UI.Unity;
using LitJson;

namespace SolbeTro
{
    public class AccountLevelUpGoldenAwardContext : Context
    {
        public AccountLevelUpGoldenAwardContext()
        {
            // Registering in the constructor keeps ContextMgr pointing at the newest instance. The
            // model relies on this when it sets award through ContextMgr right after constructing
            // a context.
            MonoSingletonBase<ContextMgr>.Instance.AccountLevelUpGoldenAward = this;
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
            // When award is null both lists stay empty, so the animation is given nothing to show.
            UIControllerMono.Instance.AwardsMono.Show(itemIds, counts);

            MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpGoldenAward.Hide();
            MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpPowerAward, Singleton<AccountLevelUpPowerAwardModel>.Instance.GetContext());
        }
        #endregion
    }
}
