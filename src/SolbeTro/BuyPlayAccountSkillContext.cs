/*
 * Bindable holder for the account skill panel's context. The constructor registers the instance in
 * ContextMgr, where AccountSkillContext and BuyPlayAccountSkillModel later replace its
 * AccountSkillContext value.
 */
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    public class BuyPlayAccountSkillContext : Context
    {
        public BuyPlayAccountSkillContext()
            : base()
        {
            ContextMgr.Instance.BuyPlayAccountSkill = this;
        }

        private readonly Property<AccountSkillContext> AccountSkillContextProperty = new Property<AccountSkillContext>();

        public AccountSkillContext AccountSkillContext
        {
            get { return this.AccountSkillContextProperty.Value; }
            set { this.AccountSkillContextProperty.Value = value; }
        }
    }
}
