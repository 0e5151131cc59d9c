/*
 * Builds the dice item contexts from config and saved data, and resolves draws. InitContext needs
 * the dress and partner screen contexts already registered in ContextMgr; it clears their lists
 * and sorts each config row by Type into one of three lists. GetRandomGifts rolls weighted
 * rewards, grants them, shows the award panel and reports achievements.
 */
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    public class DiceModel : Singleton<DiceModel>
    {
        public void InitContext()
        {
            var diceInfo = ConfigData.Instance.DiceInfo;
            var diceData = DBMgr.Instance.GetUserDic("DiceData");

            ContextMgr.Instance.DicePartner.ItemList.Clear();
            ContextMgr.Instance.DiceDress.ItemList.Clear();
            ContextMgr.Instance.DiceDress.LuckitemList.Clear();

            for (int i = 0; i < diceInfo.Count; i++)
            {
                var dic = diceInfo[i];
                var item = new DiceItemContext(dic);
                if (dic["Type"] == "1")
                {
                    ContextMgr.Instance.DiceDress.ItemList.Add(item);
                }
                else if (dic["Type"] == "2")
                {
                    // Type 2 rows are shifted down by 3, e.g. Id 5 becomes 2, so the saved data
                    // lookup below, the UpdateToLuck slot and the IsFirst key all use the shifted
                    // Id.
                    item.Id = item.Id - 3;
                    ContextMgr.Instance.DiceDress.LuckitemList.Add(item);
                }
                else
                {
                    ContextMgr.Instance.DicePartner.ItemList.Add(item);
                }
                item.InitData(diceData[item.Id]);
            }
            ContextMgr.Instance.DicePartner.Egg = ItemUtil.Get(1130000);
        }

        public int GetMaxLuck()
        {
            // 100 as the base, 200 once shop entry 4 is bought.
            return 100 + (ShopModel.IsBought(4.ToString()) ? 100 : 0);
        }

        public void GetRandomGifts(Dictionary<string, string> dic, bool isFirst = false)
        {
            int type = dic["Type"].ToInt();
            if(type == 2)
            {
                // Type 2 draws spend NeedLuck of item 5, then luck mode stays on only while the
                // remaining amount still reaches NeedLuck.
                ItemUtil.Pay(5, ContextMgr.Instance.DiceDress.NeedLuck);
                ContextMgr.Instance.DiceDress.IsLuck = ItemUtil.Get(5) >= ContextMgr.Instance.DiceDress.NeedLuck;
            }
            // Three parallel pipe separated lists; the weighted index picks an id and a count from
            // the same position.
            var ownItems = dic["PoolItemId"].Split('|');
            var itemsCount = dic["PoolItemCount"].Split('|');
            var weights = dic["PoolItemWeigth"].Split('|');

            var rew_itemIds = new List<int>();
            var rew_itemCounts = new List<int>();

            var timesOfTen = dic["Times"].ToInt();

            for (var i = 0; i < timesOfTen; i++)
            {
                var randomResult = RandomUtil.RandomByWeights(weights);
                rew_itemIds.Add(ownItems[randomResult].ToInt());
                rew_itemCounts.Add(itemsCount[randomResult].ToInt());
            }

            // The first-time reward replaces the first roll, keeping Times entries; Times must be
            // at least 1 here or RemoveAt(0) throws. FirstItem is read as id|count, and the saved
            // key subtracts 3 for type 2 to match InitContext.
            if (isFirst)
            {
                var firstItem = dic["FirstItem"].Split('|');
                rew_itemIds.RemoveAt(0);
                rew_itemCounts.RemoveAt(0);
                rew_itemIds.Add(firstItem[0].ToInt());
                rew_itemCounts.Add(firstItem[1].ToInt());
                DBMgr.Instance.SaveValue("DiceData", "IsFirst", dic["Id"].ToInt() - (type == 2 ? 3 : 0), false.ToString());
            }

            for (int i = 0; i < timesOfTen; i++)
            {
                ItemUtil.Add(rew_itemIds[i], rew_itemCounts[i]);
            }

            UIControllerMono.Instance.AwardsMono.Show(rew_itemIds, rew_itemCounts, true, 2f, null, true);
            // Types 1 and 2 count as dress box draws, type 3 as partner box draws.
            if (type == 1 || type == 2)
            {
                AchievementCheckManager.Instance.Check(EveryDayTaskType.GouMaiZhuangBanBaoXiang, 1);
                AchievementCheckManager.Instance.Check(AchievementType.ChouQuZhuangBei, 1);
            }
            else if(type == 3)
            {
                AchievementCheckManager.Instance.Check(EveryDayTaskType.GouMaiHuoBanBaoXiang, 1);
                AchievementCheckManager.Instance.Check(AchievementType.ChouQuHuoBan, 1);
            }
        }
    }
}
