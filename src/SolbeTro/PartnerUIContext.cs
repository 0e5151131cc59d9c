/*
 * Partner screen context: the constructor registers the instance as ContextMgr.Partner, and
 * ParterItems exposes one fixed collection that PartnerModel.InitContext clears and refills.
 */
using Slash.Unity.DataBind.Core.Data;
using System;

namespace SolbeTro
{

    /// <summary>
    /// 伙伴界面 Context
    /// </summary>
    public class PartnerUIContext : Context
    {
        #region Properties

        private readonly Collection<PartnerItemContext> parterItems = new Collection<PartnerItemContext>();
        public Collection<PartnerItemContext> ParterItems
        {
            get { return parterItems; }
        }

        #endregion

        #region
        public PartnerUIContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.Partner = this;
        }

        public void SelectPartner()
        {
        }

        #endregion
    }

}
