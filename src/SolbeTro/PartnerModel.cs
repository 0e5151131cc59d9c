/*
 * Keeps partner data: the level table PartnerLevelData, the owned piece counts in ItemCount, and
 * the ParterItems collection on ContextMgr.Partner. InitContext rebuilds that collection from
 * every Type 13 item, pairing each with the saved level at the same position. Most other methods
 * search that collection or change one entry and persist it through DBMgr. InitContext must run
 * before any method that reads PartnerLevelData or the collection.
 */
using System;
using System.Collections.Generic;
using CustomET;
using Slash.Unity.DataBind.Core.Data;
namespace SolbeTro
{
    public class PartnerModel : Singleton<PartnerModel>
    {
        public Dictionary<int, Dictionary<string, string>> PartnerLevelData;
        public Dictionary<int, string> ItemCount;

        public PartnerModel()
        {
        }

        /// <summary>
        /// 初始化伙伴UI
        /// </summary>
        public void InitContext()
        {
            // Loaded first because each new context reads its owned piece count from it.
            ItemCount = Singleton<DBMgr>.Instance.GetUserColumnDic("ItemCount", "Count");

            // Cleared so repeated calls replace the entries instead of appending duplicates.
            MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems.Clear();
            Dictionary<int, Dictionary<string, string>> itemdic = Singleton<ConfigData>.Instance.ItemConfig;
            PartnerLevelData = Singleton<DBMgr>.Instance.GetConfigDic("PartnerLevelData");
            List<string> arr = Singleton<DBMgr>.Instance.GetPublicInfo(DBArgType.PartnerLevel.ToString());
            // Index counts only Type 13 entries, so arr[Index] is the saved level of the Index-th
            // partner in enumeration order.
            int Index = 0;
            foreach (KeyValuePair<int, Dictionary<string, string>> information in itemdic)
            {
                if (information.Value["Type"] == "13")
                {
                    int id = information.Key;
                    int level = arr[Index].ToInt();
                    // The key is the 1-based position * 100 + level, so the first partner at level
                    // 0 reads row 100.
                    int key = (Index + 1) * 100 + level;
                    int trait = information.Value["Trait"].ToInt();
                    Dictionary<string, string> dic = PartnerLevelData[key];
                    PartnerItemContext context = new PartnerItemContext()
                    {
                        Index = Index + 1,
                        Id = id,
                        Trait = trait,
                        Name = information.Value["Name"],
                        Model = information.Value["Model"],
                        IconImg = ImageLoad.Instance.NewSprite(information.Value["Icon"]),
                        BgImg = ImageLoad.Instance.NewSprite("Partner/bgPet0" + trait),
                        Level = level,
                        IsOpen = (level == 0 ? false : true),
                        PieceId = dic["PieceId"].ToInt(),
                        PieceTotal = ItemCount[dic["PieceId"].ToInt()].ToInt(),
                        PieceImg = ImageLoad.Instance.NewSprite(itemdic[dic["PieceId"].ToInt()]["Icon"])
                    };
                    Index++;
                    // Called after construction so PieceCount, GoldCount and the gift texts come
                    // from the row for the saved level.
                    context.UpdateLevel();
                    MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems.Add(context);
                }
            }
        }

        /// <summary>
        /// v picks slot 1, 2 or 3 of a level row. An empty PropId gives an empty string; otherwise
        /// the PropConfig text is formatted with PropValue as {0}.
        /// </summary>
        public string GetGiftDec(int v, Dictionary<string, string> dic)
        {
            if (string.IsNullOrEmpty(dic["PropId" + v]))
            {
                return string.Empty;
            }
            int RId = dic["PropId" + v].ToInt();
            string dec = Singleton<ConfigData>.Instance.PropConfig[RId].ToString();
            int count = dic["PropValue" + v].ToInt();
            int add = dic["PropAdd" + v].ToInt();
            string op = (add > 0) ? "+" : string.Empty;
            // A nonzero PropAdd adds a green suffix: 5 shows "+5", -3 shows "-3" through its own
            // sign, and 0 adds nothing.
            string addStr = (add == 0) ? string.Empty : "  <color=#00ff00><size=19>{1}{2}</size></color>";
            string Des = string.Format(dec + addStr, count, op, add);
            return Des;
        }

        public string GetCurPartnerModel()
        {
            // A Partner id of 0 or less means nothing is selected and yields an empty model name.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Partner > 0)
            {
                return Singleton<ConfigData>.Instance.ItemConfig[MonoSingletonBase<ContextMgr>.Instance.UI.Partner]["Model"];
            }
            return string.Empty;
        }

        public int GetPartnerCount()
        {
            // Counts the unlocked partners in the current collection.
            Collection<PartnerItemContext> List = MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems;
            int count = 0;
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].IsOpen)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the PropId to PropValue map for the selected partner's current level, leaving
        /// out empty slots and PropAdd. It is empty when no entry matches the selection. Two slots
        /// with the same PropId would make Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, float> GetPropertyAdd()
        {
            Dictionary<int, float> AddList = new Dictionary<int, float>();
            Collection<PartnerItemContext> List = MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems;
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].Id == MonoSingletonBase<ContextMgr>.Instance.UI.Partner)
                {
                    Dictionary<string, string> dic = PartnerLevelData[List[i].Index * 100 + List[i].Level];
                    for (int j = 1; j <= 3; j++)
                    {
                        if (!string.IsNullOrEmpty(dic["PropId" + j]))
                        {
                            AddList.Add(dic["PropId" + j].ToInt(), dic["PropValue" + j].ToFloat());
                        }
                    }
                    break;
                }
            }
            return AddList;
        }

        public void SetPartnerByItemId(int itemid)
        {
            MonoSingletonBase<ContextMgr>.Instance.UI.Partner = itemid;
        }

        public bool HasPartnerByItemId(int itemid)
        {
            foreach (PartnerItemContext item in MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems)
            {
                if (item.Id == itemid && item.IsOpen)
                {
                    return true;
                }
            }
            return false;
        }

        public void SavePartnerLevel(PartnerItemContext context,int piece)
        {
            // GoldCount still holds the cost of the current level here, because Level is raised
            // only on the save line below.
            context.PieceTotal -= piece;
            Singleton<DBMgr>.Instance.SaveValue(DBArgType.ItemCount.ToString(), "Count", context.PieceId, context.PieceTotal.ToString());
            ItemUtil.Add(1, -context.GoldCount);//升级消耗
            // The pre-increment goes through the Level setter, so a partner leaving level 0 also
            // becomes open.
            Singleton<DBMgr>.Instance.SavePublicInfo(DBArgType.PartnerLevel.ToString(), context.Index, (++context.Level).ToString());
            // Reaching level 1 counts toward the unlock achievement; later levels count toward the
            // daily upgrade task.
            if (context.Level == 1)
            {
                MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JieSuoHuoBan, 1);
            }
            else
            {
                MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.ShengJiHuoBan, 1);
            }
        }

        public void SavePartner(int itemid)
        {
            PartnerItemContext context = null;
            Collection<PartnerItemContext> List = MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems;
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].Id == itemid)
                {
                    context = List[i];
                    // First copy: unlock at level 1, save it, select it, and play the unlock
                    // window only in the UI scene after the guide is over.
                    if (context.Level == 0)
                    {
                        context.Level = 1;
                        Singleton<DBMgr>.Instance.SavePublicInfo(DBArgType.PartnerLevel.ToString(), context.Index, "1");
                        MonoSingletonBase<ContextMgr>.Instance.UI.Partner = itemid;
                        if (GlobalVarMgr.loadingSceneType == LoadingType.type_UIScene && GuideControl.Instance.GetIsGuideOver())//解锁特效
                        {
                            MonoSingletonBase<WinManager>.Instance.OpenWin(2, itemid);
                        }
                    }
                    else
                    {
                        // Duplicate copy: converted by ItemToXPiece for this trait and added to
                        // item 120000, then window 4 opens.
                        ItemUtil.Add(120000, Singleton<DressModel>.Instance.ItemToXPiece(context.Trait, 1));
                        MonoSingletonBase<WinManager>.Instance.OpenWin(4, itemid);
                    }
                    break;
                }
            }
            // Runs even when no entry matches, replacing every context in the collection with a
            // freshly loaded one.
            InitContext();
        }

        public void SavePartnerPiece(int itemid, int count)
        {
            Collection<PartnerItemContext> List = MonoSingletonBase<ContextMgr>.Instance.Partner.ParterItems;
            for (int i = 0; i < List.Count; i++)
            {
                // Only the first entry with this PieceId is updated and saved; with no match,
                // nothing is stored.
                if (List[i].PieceId == itemid)
                {
                    List[i].PieceTotal += count;
                    Singleton<DBMgr>.Instance.SaveValue(DBArgType.ItemCount.ToString(), "Count", itemid, List[i].PieceTotal.ToString());
                    break;
                }
            }
        }
    }
}
