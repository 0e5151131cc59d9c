/*
 * Builds the shop's item list for one tab from gift-pack config and writes it into the shared
 * ShopContext; Init loads tab 0.
 */
using CustomET;
using System.Collections.Generic;
using UnityEngine;
namespace SolbeTro
{
    /// <summary>
    /// 商店Model,UIShop使用
    /// </summary>
    public class ShopModel : Singleton<ShopModel>
    {
        public void Init()
        {
            GetContext("0");
        }

        /// <summary>
        /// Keeps the packs whose ShopTabIndex equals the tab text and sorts them by
        /// ShopDisplayIndex, lowest first.
        /// </summary>
        public void GetContext(string tabIndex)
        {
            List<ShopItemContext> items = new List<ShopItemContext>();
            foreach (Dictionary<string, string> info in Singleton<GiftPackModel>.Instance.infos.Values)
            {
                if (info["ShopTabIndex"] != tabIndex)
                    continue;
                ShopItemContext item = new ShopItemContext();
                item.title = info["Title"];
                item.icon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[ExtensionTool.ToInt(info["ShopItemIcon"])]["Icon"]);
                item.desc = info["ShopItemDesc"];
                item.isBought = IsBought(info["Id"]);
                item.displayIndex = ExtensionTool.ToInt(info["ShopDisplayIndex"]);
                item.giftPackId = ExtensionTool.ToInt(info["Id"]);
                items.Add(item);
            }
            items.Sort((o1, o2) =>
            {
                if (o1.displayIndex < o2.displayIndex)
                    return -1;
                if (o1.displayIndex == o2.displayIndex)
                    return 0;
                return 1;
            });
            // Items are built and sorted in a local list first, so the bound collection is cleared
            // and refilled in one pass and in display order.
            MonoSingletonBase<ContextMgr>.Instance.Shop.shopItems.Clear();
            foreach (ShopItemContext item in items)
            {
                MonoSingletonBase<ContextMgr>.Instance.Shop.shopItems.Add(item);
            }
        }

        /// <summary>
        /// 判断是否已经购买
        /// </summary>
        public static bool IsBought(string id)
        {
            // Buy counts are stored by position, so pack id 3 reads entry 2. Only buy type 0 packs
            // count as bought, after one purchase; every other type returns false and stays
            // buyable.
            int buyTimes = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetPublicInfo("GiftBuyTimes")[ExtensionTool.ToInt(id) - 1]);
            var tmpDic = Singleton<DBMgr>.Instance.GetConfigDic("GiftPack");
            int buyType = ExtensionTool.ToInt(tmpDic[ExtensionTool.ToInt(id)]["ShopBuyType"]);
            if (buyType == 0 && buyTimes >= 1)
                return true;
            return false;
        }
    }
}
