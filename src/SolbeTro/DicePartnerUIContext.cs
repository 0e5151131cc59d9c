/*
 * Bindable state of the partner dice screen: its item list, filled by DiceModel.InitContext, and
 * the Egg count. The constructor registers the instance in ContextMgr, which InitContext relies
 * on.
 */
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Providers;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class DicePartnerUIContext : Context
    {
        readonly Property<int> EggProperty = new Property<int>();
        readonly Collection<DiceItemContext> itemList = new Collection<DiceItemContext>();

        public DicePartnerUIContext()
        {
            ContextMgr.Instance.DicePartner = this;
        }
        public int Egg
        {
            get { return this.EggProperty.Value; }
            set { this.EggProperty.Value = value; }
        }
        public Collection<DiceItemContext> ItemList
        {
            get
            {
                return this.itemList;
            }
        }
        public void ToGo()
        {
            
        }
    }
}
