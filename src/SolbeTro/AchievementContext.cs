/*
 * Root context of the achievement view: it registers itself with ContextMgr, exposes a bound
 * collection of row contexts, and calls AchievementModel.GetContext every time it is shown,
 * without using the returned value here.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace SolbeTro
{
    public class AchievementContext : Context
    {
        private readonly Collection<AchievementItemContext> ItemList = new Collection<AchievementItemContext>();

        public AchievementContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.Achievement = this;          
        }
        public Collection<AchievementItemContext> Items
        {
            get
            {
                return this.ItemList;
            }
        }
        public override void OnShow()
        {
            base.OnShow();
            Singleton<AchievementModel>.Instance.GetContext();
        }        
    }
}
