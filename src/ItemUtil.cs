/*
 * Applies item gains and spends by item id. Ids 1 to 5 and the two piece counters change fields on
 * the shared UI context. Two id ranges go to the partner and dress piece models. Config Type
 * values 4, 11, 12 and 13 go to other models. Every other id is kept in a cached ItemCount
 * dictionary loaded from the user database, and each change is written back. Pay checks the
 * balance through Get and then calls Add with a negative count. Only Get fills the cache on
 * demand, so Init must have run before Add or Set reach it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolbeTro;
using CustomET;

public class ItemUtil
{
    /// <summary>
    /// Cache from item id to count, stored as strings just as in the database column.
    /// </summary>
    static Dictionary<int, string> ItemCount;

    public static void Init()
    {
        ItemCount = Singleton<DBMgr>.Instance.GetUserColumnDic("ItemCount", "Count");
    }

    public static void Add(int itemId, int count)
    {
        Add(itemId.ToString(), count);
    }

    public static void Add(string itemId, int count)
    {
        var itemconfig = ConfigData.Instance.ItemConfig;
        // The type is read before any branch, so every id, even a currency id, must exist in
        // ItemConfig or the dictionary indexer throws.
        int type = itemconfig[itemId.ToInt()]["Type"].ToInt();
        if (itemId == "1")
        {
            //加金币
            ContextMgr.Instance.UI.Gold += count;
            // Negative counts are spends; task and achievement checks get the amount as a positive
            // number, so -50 reports 50.
            if (count < 0)
            {
                AchievementCheckManager.Instance.Check(EveryDayTaskType.XiaoHaoJinBi, Mathf.Abs(count));
                AchievementCheckManager.Instance.Check(AchievementType.XiaoHaoJinBi, Mathf.Abs(count));
            }
        }
        else if (itemId == "2")
        {
 
            //加钻石
            ContextMgr.Instance.UI.Gem += count;
            if (count > 0)
            {
                // Only gains count toward this achievement.
                AchievementCheckManager.Instance.Check(AchievementType.ZhuanShiHuoDe, count);
            }
        }
        else if (itemId == "3")
        {
            //加乐园币
            if (ContextMgr.Instance.UI != null)
            {
                // Power is the only branch that allows a missing UI context; it then adds to the
                // stored game-info value directly.
                ContextMgr.Instance.UI.Power += count;
            }
            else
                Singleton<DBMgr>.Instance.SaveGameInfo("Power", (Singleton<DBMgr>.Instance.GetGameInfo("Power").ToInt() + count).ToString());
        }
        else if (itemId == "4")
        {
            //加声望
            ContextMgr.Instance.UI.Glory += count;
        }
        else if (itemId == "5")
        {
            //加幸运币，不超过上限
            int maxDiceLuck = DiceModel.Instance.GetMaxLuck();
            // Clamps to the cap: luck 8, count 5, cap 10 gives 10. Negative counts always take the
            // else branch.
            if (ContextMgr.Instance.UI.Luck + count > maxDiceLuck)
                ContextMgr.Instance.UI.Luck = maxDiceLuck;
            else
                ContextMgr.Instance.UI.Luck += count;
        }
        else if (itemId == "110000")
        {
            //加角色碎片
            ContextMgr.Instance.UI.DressPieceCount += count;
        }
        else if (itemId == "120000")
        {
            //加召唤碎片
            ContextMgr.Instance.UI.PartnerPieceCount += count;
        }
        else if (itemId.ToInt() >= 121001 && itemId.ToInt() <= 124002)
        {
            //加召唤物
            PartnerModel.Instance.SavePartnerPiece(itemId.ToInt(), count);
        }
        else if (itemId.ToInt() >= 111001 && itemId.ToInt() <= 114402)
        {
            //加角色物
            DressModel.Instance.SaveDressPiece(itemId.ToInt(), count);
        }
        else if (type == 4)
        {
            //加进道具表
            OpenPropModel.Instance.AddItem(itemId.ToInt(), count);
        }
        else if (type == 11)
        {
            //增加角色
            RoleModel.Instance.SaveRole(itemId.ToInt());
        }
        else if (type == 12)
        {
            //增加服装
            DressModel.Instance.SaveDress(itemId.ToInt());
        }
        else if (type == 13)
        {
            //增加召唤兽
            PartnerModel.Instance.SavePartner(itemId.ToInt());
        }
        else
        {
            // An id with no cache row logs an error and returns, so nothing is saved.
            if (!ItemCount.ContainsKey(itemId.ToInt()))
            {
                Debug.LogError("ItemCount表不包含itemId " + itemId + " 通知阿明同步Item表到ItemCount");
                return;
            }
            // Parses the stored count, adds the change and stores it back as a string before the
            // database write.
            ItemCount[itemId.ToInt()] = (ItemCount[itemId.ToInt()].ToInt() + count).ToString();
            //保存数据库
            Singleton<DBMgr>.Instance.SaveValue("ItemCount", "Count", itemId.ToInt(), ItemCount[itemId.ToInt()]);

            // This id is also mirrored into the DicePartner context after it is saved.
            if (itemId == "1130000")
            {
                ContextMgr.Instance.DicePartner.Egg += count;
            }
        }
    }

    public static bool Pay(int itemId, int cost)
    {
        // A cost equal to the balance passes; a short balance shows the item's configured name in
        // a tip and returns false without changing anything.
        if (Get(itemId) < cost)
        {
            string name = ConfigData.Instance.ItemConfig[itemId]["Name"];
            UIManager.Tip(name + "不足！", null);
            return false;
        }
        Add(itemId, -cost);
        return true;
    }

    /// <summary>
    /// Unlike Get, this does not fill the cache first, and an id with no row throws. It skips the
    /// database write when the total is unchanged, and it does not touch the UI context fields.
    /// </summary>
    public static void Set(int itemId, int total)
    {
        if (total == ItemCount[itemId].ToInt())
            return;
        ItemCount[itemId] = total.ToString();
        //保存数据库
        Singleton<DBMgr>.Instance.SaveValue("ItemCount", "Count", itemId, ItemCount[itemId]);
    }

    public static int Get(int itemId)
    {
        if (ItemCount == null)
            Init();
        if (itemId == 1)
            return ContextMgr.Instance.UI.Gold;
        if (itemId == 2)
            return ContextMgr.Instance.UI.Gem;
        if (itemId == 3)
            return ContextMgr.Instance.UI.Power;
        if (itemId == 4)
            return ContextMgr.Instance.UI.Glory;
        if (itemId == 5)
            return ContextMgr.Instance.UI.Luck;
        if (itemId == 110000)
            return ContextMgr.Instance.UI.DressPieceCount;
        if (itemId == 120000)
            return ContextMgr.Instance.UI.PartnerPieceCount;
        // Ids not handled above must have a row in ItemCount or the indexer throws.
        return ItemCount[itemId].ToInt();
    }

    public static bool IsPiece(int itemId)
    {
        var itemconfig = ConfigData.Instance.ItemConfig;
        int type = itemconfig[itemId]["Type"].ToInt();
        // Types 15 through 20 inclusive count as pieces.
        if (type >= 15 && type <= 20)
            return true;
        return false;
    }


}
