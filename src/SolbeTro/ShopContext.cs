/*
 * Holds the shop screen's bound data: the items of the current tab and the tab index. Its
 * constructor registers the instance as ContextMgr.Shop, which ShopModel.GetContext fills, so one
 * must exist before the shop model runs.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
namespace SolbeTro
{
    /// <summary>
    /// 商店界面的上下文类ShopContext
    /// </summary>
    public class ShopContext : Context
    {
        private readonly Collection<ShopItemContext> shopItemList = new Collection<ShopItemContext>();
        public ShopContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.Shop = this;
        }

        private readonly Property<int> tabIndexProperty = new Property<int>();

        public Collection<ShopItemContext> shopItems
        {
            get { return shopItemList; }
        }

        public int tabIndex
        {
            get { return this.tabIndexProperty.Value; }
            set { this.tabIndexProperty.Value = value; }
        }

        public void ClickTab(int tabIndex)
        {
            // Clicking the tab that is already selected does nothing; a new tab rebuilds the item
            // list, passing the index as text to match the config's tab field.
            if (this.tabIndex == tabIndex)
                return;
            this.tabIndex = tabIndex;
            Singleton<ShopModel>.Instance.GetContext(tabIndex.ToString());
        }
    }
}
