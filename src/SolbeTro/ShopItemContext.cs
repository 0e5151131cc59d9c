/*
 * Describes one gift pack on the shop screen: title, icon, description and bought state are bound
 * properties that refresh the UI when set, while giftPackId and displayIndex are plain fields used
 * only for buying and ordering.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    /// <summary>
    /// 一个商品，对应一条商店配表数据
    /// </summary>
    public class ShopItemContext : Context
    {
        public int giftPackId;
        public int displayIndex;

        private readonly Property<string> titleProperty = new Property<string>();
        private readonly Property<Sprite> iconProperty = new Property<Sprite>();
        private readonly Property<string> descProperty = new Property<string>();
        private readonly Property<bool> isBoughtProperty = new Property<bool>();

        public ShopItemContext()
        {

        }

        public string title
        {
            get { return titleProperty.Value; }
            set { titleProperty.Value = value; }
        }
        public Sprite icon
        {
            get { return iconProperty.Value; }
            set { iconProperty.Value = value; }
        }
        public string desc
        {
            get { return descProperty.Value; }
            set { descProperty.Value = value; }
        }
        public bool isBought
        {
            get { return isBoughtProperty.Value; }
            set { isBoughtProperty.Value = value; }
        }

        public void ClickBuyBtn()
        {
            Debug.LogWarning("giftPackId:" + giftPackId);
            // A bought pack ignores the click, and otherwise the pay screen for this pack opens.
            // isBought is not changed here, so it only updates when ShopModel rebuilds the list.
            if (isBought)
                return;
            Singleton<PayControl>.Instance.ShowGiftPackMall(giftPackId);
        }
        
        public void ToGo()
        {
            
        }
    }
}
