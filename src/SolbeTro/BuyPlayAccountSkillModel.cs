/*
 * Fills the registered BuyPlayAccountSkill holder with an account skill context that has skill 1
 * selected. Init must run after that holder has been constructed and registered.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;

namespace SolbeTro
{
    public class BuyPlayAccountSkillModel : Singleton<BuyPlayAccountSkillModel>
    {
        public void Init()
        {
            GetContext();
        }
        public void GetContext()
        {
            ContextMgr.Instance.BuyPlayAccountSkill.AccountSkillContext =
                AccountSkillModel.Instance.GetContext(1);
        }
        
    }
    
}
