/*
 * Keeps the glory shop's selection in the GloryShopWeek and GloryShopDay config tables, where each
 * row's state column marks it NotSelected, NotBought or Bought. RefreshDayItems picks day rows at
 * random and RefreshWeekItem rotates the weekly row. Each saves a timestamp that
 * NeedRefreshDayItems and NeedRefreshWeekItem compare with now. GetContext then reads the tables
 * and fills the shared GloryShopContext.
 */
using System.Collections.Generic;
using CustomET;
namespace SolbeTro
{
    public class GloryShopModel : Singleton<GloryShopModel>
    {

		public void Init() {
			
		}

        /// <summary>
        /// 设置上下文
        /// </summary>
        public void GetContext()
        {	
			Dictionary<int, Dictionary<string, string>> configs = Singleton<DBMgr>.Instance.GetConfigDic("GloryShopWeek");
			Dictionary<int, Dictionary<string, string>> listMap = Singleton<DBMgr>.Instance.GetConfigDic("GloryShopDay");
			Dictionary<string, string> week = null;
			// The weekly item is the first row whose state is not NotSelected; RefreshWeekItem
			// only moves that mark from one row to another.
			foreach (var item in configs.Values)
			{
				if (item["state"].ToInt() != (int)GloryShopItemState.NotSelected)
				{
					week = item;
					break;
				}
			}

			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
			foreach (var item in listMap.Values)
			{
				if (item["state"].ToInt() != (int)GloryShopItemState.NotSelected)
				{
					list.Add(item);
				}
			}
			// Sorts by Id in ascending order: when o1 has the smaller Id the comparer returns -1,
			// so Ids 5, 2, 9 are listed as 2, 5, 9.
			list.Sort((Dictionary<string, string> o1, Dictionary<string, string> o2) => 
			{
				if(o2["Id"].ToInt() > o1["Id"].ToInt())
				{
					return -1;
				}else if(o2["Id"].ToInt() < o1["Id"].ToInt())
				{
					return 1;
				}else{
					return 0;
				}
			});


            MonoSingletonBase<ContextMgr>.Instance.GloryShop.weekItem =  GetGloryShopItemContext(week, "GloryShopWeek");
			// Each call replaces all day item contexts instead of updating them in place.
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.DayItems.Clear();
			foreach (var item in list)
			{
				MonoSingletonBase<ContextMgr>.Instance.GloryShop.DayItems.Add(GetGloryShopItemContext(item, "GloryShopDay"));
			}
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.HighestWuJinScore = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinScore").ToInt();
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.HighestWuJinDistance = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinDistance").ToInt();
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.HighestWuJinPerfact = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinPerfact").ToInt();
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.Glory = Singleton<DBMgr>.Instance.GetGameInfo("Glory").ToInt();
		}

		/// <summary>
		/// 需要显示数量
		/// </summary>
		public static bool CheckNeedShowCount(int itemId, int count) 
		{
			// A single item never shows a count, and neither does an item whose Item Type is 1;
			// for example, a count of 5 for a Type 2 item returns true.
			if (count == 1) return false;
			var itemDic = Singleton<DBMgr>.Instance.GetConfigDic("Item");
			if (itemDic[itemId]["Type"].ToInt() == 1) 
			{
				return false;
			}

			return true;
		}

		public static GloryShopItemContext GetGloryShopItemContext(Dictionary<string, string> dict, string table) 
		{
			GloryShopItemContext itemContext = new GloryShopItemContext();
			// The item column holds itemId,count,iconId,description. The icon comes from iconId,
			// while the text colour and background come from itemId's Trait.
			var content = dict["item"].Split(',');
			itemContext.id = dict["Id"].ToInt();
			itemContext.itemId = content[0].ToInt();
			itemContext.count = content[1].ToInt();
			itemContext.iconId = content[2].ToInt();
            itemContext.icon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[itemContext.iconId]["Icon"]);
			itemContext.desc = TextQuality.SetTextColor(content[3], (QualityType)Singleton<ConfigData>.Instance.ItemConfig[itemContext.itemId]["Trait"].ToInt());
			itemContext.cost = dict["cost"].ToInt();
			itemContext.table = table;
			itemContext.isShowCount = CheckNeedShowCount(itemContext.itemId, itemContext.count);
			int trait = Singleton<ConfigData>.Instance.ItemConfig[itemContext.itemId]["Trait"].ToInt();
			itemContext.backGround = ImageLoad.Instance.NewSprite("Dress/box0" + (trait == 0 ? 6 : trait + 1));
			itemContext.isBrought = (dict["state"].ToInt() == (int)GloryShopItemState.Bought);
			int glory = Singleton<DBMgr>.Instance.GetGameInfo("Glory").ToInt();
			// Compares the cost with the current Glory; for example, Glory 100 against a cost of
			// 120 gives false.
			itemContext.isNotGray = (glory >= itemContext.cost) ? true : false;
			itemContext.isPiece = ItemUtil.IsPiece(itemContext.itemId);
			return itemContext;
		}

		/// <summary>
		/// 刷新日常物品
		/// </summary>
		public void RefreshDayItems()
        {
			//刷新日常
			Dictionary<int, Dictionary<string, string>> day = Singleton<DBMgr>.Instance.GetConfigDic("GloryShopDay");
			List < Dictionary<string, string> > inst = new List<Dictionary<string, string>>();
			foreach (var item in day.Values)
			{
				inst.Add(item);
			}

			// RandomTs is asked for 6 of the rows. Rows in the returned list become NotBought,
			// which clears any earlier Bought state, and all other rows become NotSelected. A
			// write is skipped when the state already matches.
			List<Dictionary<string, string>> randList = RandomUtil.RandomTs<Dictionary<string, string>>(6, inst);
			foreach (var item in day.Values)
			{
				if (randList.Contains(item))
				{
					//被选中的设为0
					if (item["state"].ToInt() != (int)GloryShopItemState.NotBought)
						Singleton<DBMgr>.Instance.SaveConfigValue("GloryShopDay", "state", item["Id"].ToInt(), ((int)GloryShopItemState.NotBought).ToString());
				}
				else 
				{
					//没被选中的设为-1
					if (item["state"].ToInt() != (int)GloryShopItemState.NotSelected)
						Singleton<DBMgr>.Instance.SaveConfigValue("GloryShopDay", "state", item["Id"].ToInt(), ((int)GloryShopItemState.NotSelected).ToString());
				}
			}
			System.DateTime now = System.DateTime.Now;
			// The saved anchor depends on the hour: from 12 onward it is GetDateTimeOfHalf of now,
			// before that GetDateTimeOfZero. NeedRefreshDayItems then waits 12 hours from that
			// anchor.
			Singleton<DBMgr>.Instance.SaveGameInfo("GloryShopDayItemsLastRefreshTime", now.Hour >= 12 ? now.GetDateTimeOfHalf().Ticks.ToString() : now.GetDateTimeOfZero().Ticks.ToString());
		}

		public void RefreshWeekItem()
        {
			//刷新周常
			if (Singleton<DBMgr>.Instance.GetGameInfo("GloryShopWeekItemLastRefreshTime").ToLong() == 0)
			{
				Singleton<DBMgr>.Instance.SaveGameInfo("GloryShopWeekItemLastRefreshTime", System.DateTime.Now.GetDateTimeOfMonday().Ticks.ToString());
			}
			else
			{
				Dictionary<int, Dictionary<string, string>> week = Singleton<DBMgr>.Instance.GetConfigDic("GloryShopWeek");
				Dictionary<string, string> config = null;
				foreach (var item in week.Values)
				{
					if (item["state"].ToInt() != (int)GloryShopItemState.NotSelected)
					{
						config = item;
						break;
					}
				}
				long lastTime = Singleton<DBMgr>.Instance.GetGameInfo("GloryShopWeekItemLastRefreshTime").ToLong();
				System.DateTime oldTime = new System.DateTime(lastTime).GetDateTimeOfZero();
				int diffDay = (int)TimeTool.GetDiff(System.DateTime.Now, oldTime, "d");
				// Ids are 1-based, so the rotation works on Id-1 and adds 1 back. For example,
				// with 4 rows, current Id 3 and diffDay 15 give (2 + 2) % 4 = 0, so newId is 1.
				int currentId = config["Id"].ToInt() - 1;
				int newId = (currentId + diffDay / 7) % week.Count;
				newId += 1;
				// A whole number of cycles lands on the same row, for example 28 days with 4 rows;
				// that row only becomes buyable again.
				if (newId == config["Id"].ToInt())
				{
					if (config["state"].ToInt() != (int)GloryShopItemState.NotBought)
					Singleton<DBMgr>.Instance.SaveConfigValue("GloryShopWeek", "state", config["Id"].ToInt(), ((int)GloryShopItemState.NotBought).ToString());
				}
				else { 
					//重置上次，保存这次
					Singleton<DBMgr>.Instance.SaveConfigValue("GloryShopWeek", "state", config["Id"].ToInt(), ((int)GloryShopItemState.NotSelected).ToString());
					Singleton<DBMgr>.Instance.SaveConfigValue("GloryShopWeek", "state", newId, ((int)GloryShopItemState.NotBought).ToString());
				}
				// The new anchor is taken from now, not from the old anchor plus whole weeks.
				Singleton<DBMgr>.Instance.SaveGameInfo("GloryShopWeekItemLastRefreshTime", System.DateTime.Now.GetDateTimeOfMonday().Ticks.ToString());
			}
		}

		/// <summary>
		/// 日常是否需要刷新
		/// </summary>
		public static bool NeedRefreshDayItems() 
		{
			// With nothing saved the tick count is 0, which is far in the past, so the first check
			// returns true.
			System.DateTime time = new System.DateTime(Singleton<DBMgr>.Instance.GetGameInfo("GloryShopDayItemsLastRefreshTime").ToLong());
			if (TimeTool.GetDiff(System.DateTime.Now, time, "H") >= 12)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 周常是否需要刷新
		/// </summary>
		public static bool NeedRefreshWeekItem() 
		{
			System.DateTime time = new System.DateTime(Singleton<DBMgr>.Instance.GetGameInfo("GloryShopWeekItemLastRefreshTime").ToLong());
			if (TimeTool.GetDiff(System.DateTime.Now, time, "d") >= 7)
			{
				return true;
			}
			return false;
		}
    }
}
