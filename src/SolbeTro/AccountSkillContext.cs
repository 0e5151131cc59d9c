/*
 * Holds the bindable state of the account skill panel: three skill slots, the skill shown in
 * detail and its id. Tab clicks and upgrade clicks change the selected id or the saved level.
 * RefrehContext then asks AccountSkillModel for a freshly built context and hands it to the two
 * screens that show it. The UI therefore rebinds to a new instance rather than having this one
 * edited in place.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class AccountSkillContext : Context
    {
        private readonly Property<AccountSkillSelectedContext> accountSkillSelectedProperty = new Property<AccountSkillSelectedContext>();

        public AccountSkillSelectedContext accountSkillSelected
        {
            get { return this.accountSkillSelectedProperty.Value; }
            set { this.accountSkillSelectedProperty.Value = value; }
        }

        private readonly Property<AccountSkillItemContext> accountSkill1Property = new Property<AccountSkillItemContext>();

        public AccountSkillItemContext accountSkill1
        {
            get { return this.accountSkill1Property.Value; }
            set { this.accountSkill1Property.Value = value; }
        }

        private readonly Property<AccountSkillItemContext> accountSkill2Property = new Property<AccountSkillItemContext>();

        public AccountSkillItemContext accountSkill2
        {
            get { return this.accountSkill2Property.Value; }
            set { this.accountSkill2Property.Value = value; }
        }

        private readonly Property<AccountSkillItemContext> accountSkill3Property = new Property<AccountSkillItemContext>();

        public AccountSkillItemContext accountSkill3
        {
            get { return this.accountSkill3Property.Value; }
            set { this.accountSkill3Property.Value = value; }
        }

        private readonly Property<int> selectedIdProperty = new Property<int>();

        public int selectedId
        {
            get { return this.selectedIdProperty.Value; }
            set { this.selectedIdProperty.Value = value; }
        }

        /// <summary>
        /// The tab id arrives as a string and is parsed with ToInt. The rebuild then makes that
        /// skill the detailed one.
        /// </summary>
        public void ClickTab(string id)
        {
            selectedId = id.ToInt();
            RefrehContext();
        }

        public void ClickUpGradeBtn()
        {
            // The checks run in order: the level cap of 100, then the required account level, then
            // gold. Each failure shows a tip or the gift pack screen and returns without spending
            // or saving.
            if (accountSkillSelected.lvl >= 100) //满级,升级按钮不可点击
            {
                UIManager.Tip("该账号技能等级已满级！");
                return;
            }
            else if (ContextMgr.Instance.UI.Level < accountSkillSelected.needAccountLevel) //账号等级不足时，弹出提示
            {
                UIManager.Tip("需要" + accountSkillSelected.needAccountLevel + "级账号等级才能继续升级");
                return;
            }
            else
            {
                // Cost type 1 is the type checked against UI.Gold here and deducted below.
                var costType = 1;
                int needGold = accountSkillSelected.cost;
                if (ContextMgr.Instance.UI.Gold < needGold)//金币不足时，弹出购买礼包界面
                {
                    PayControl.Instance.ShowGiftPackResource_Type4(costType);
                    return;
                }
                // Gold is deducted before the new level is stored. The saved level is the current
                // one plus one, so level 7 is saved as "8".
                ItemUtil.Add(costType, -needGold);
                DBMgr.Instance.SavePublicInfo("AccountSkillLvl", accountSkillSelected.id,
                    (accountSkillSelected.lvl + 1).ToString());
            }
            RefrehContext();
        }

        /// <summary>
        /// Builds a new context instead of updating this one, so any reference still held to the
        /// old instance keeps the old values.
        /// </summary>
        private void RefrehContext()
        {
            var accountSkillContext = AccountSkillModel.Instance.GetContext(selectedId);
            ContextMgr.Instance.BuyPlayAccountSkill.AccountSkillContext = accountSkillContext;
            ContextMgr.Instance.SelectLevel.accountSkillContext = accountSkillContext;
        }
    }
}
