/*
 * Reads the ActivityEgg config and the saved egg states through DBMgr. Init must run before the
 * GetActivityEgg family, which filters the cached table by egg and award type; the list, fixed and
 * random lookups build on that filter. Refresh recomputes the saved golden, silver and gem states
 * from stored last-claim times, and GetActivityEggState reads them back. GetAllAwardsInfo fills
 * parallel id and name lists for the award strip.
 */
using System;
using System.Collections.Generic;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    public class ActivityEggModel : Singleton<ActivityEggModel>
    {

        /// <summary>
        /// Config rows cached by Init; it stays null until Init runs, so the egg lookups below
        /// throw before that.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> ActivityEgg;

        public void Init()
        {
            ActivityEgg = Singleton<DBMgr>.Instance.GetConfigDic("ActivityEgg");
        }

        /// <summary>
        /// Keeps rows whose eggType matches, and awardType -1 keeps every award type. Results are
        /// keyed by the row's own Id column, so a later row with a repeated Id replaces the earlier
        /// one.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> GetActivityEgg(int eggType, int awardType = -1)
        {
            Dictionary<int, Dictionary<string, string>> dict = new Dictionary<int, Dictionary<string, string>>();

            foreach (var data in ActivityEgg.Values)
            {
                int id = data["Id"].ToInt();
                int _eggType = data["eggType"].ToInt();
                int _awardType = data["awardType"].ToInt();
                if (_eggType == eggType)
                {
                    if (awardType == -1)
                    {
                        dict[id] = data;
                    }
                    else if (_awardType == awardType)
                    {
                        dict[id] = data;
                    }
                }
            }
            return dict;
        }

        public List<Dictionary<string, string>> GetActivityEggList(int eggType, int awardType = -1)
        {
            var dict = GetActivityEgg(eggType, awardType);

            List<Dictionary<string, string>> eggList = new List<Dictionary<string, string>>();

            foreach (var egg in dict.Values)
            {
                eggList.Add(egg);
            }
            // 排序
            eggList.Sort(delegate (Dictionary<string, string> o1, Dictionary<string, string> o2)
            {
                // The comparer reads o2 into level1, so the order is ascending by Id: o1.Id 3
                // against o2.Id 5 returns -1, and 3 comes first.
                var level1 = o2["Id"].ToInt();
                var level2 = o1["Id"].ToInt();
                if (level1 > level2)
                {
                    return -1;
                }
                else if (level1 == level2)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            });

            return eggList;
        }

        public Dictionary<string, string> GetFixedActivityEgg(int eggType, int fixedCount)
        {
            // fixedCount is used as an Id key into the award type 1 rows, so a count with no row
            // of that Id throws KeyNotFoundException.
            return GetActivityEgg(eggType, 1)[fixedCount];
        }

        public Dictionary<string, string> GetRandomActivityEgg(int eggType)
        {
            var egg = GetActivityEgg(eggType, 2);

            List<Dictionary<string, string>> eggList = new List<Dictionary<string, string>>();

            foreach (var _egg in egg.Values)
            {
                eggList.Add(_egg);
            }

            // The int overload of Range excludes the upper bound, so every index is valid; with no
            // type 2 rows it returns 0 and the indexing throws.
            int rd = UnityEngine.Random.Range(0, eggList.Count);

            return eggList[rd];

        }

        public void Refresh()
        {
            // Both keys hold DateTime ticks as text, and 0 means nothing was recorded yet.
            // long.Parse throws if a stored value is not a number. On first run only the current
            // time is saved.
            long timeTicks = long.Parse(Singleton<DBMgr>.Instance.GetGameInfo("ActivityEggRightLastLingQuTime"));
            DateTime lastLingQuTime = new DateTime(timeTicks);
            if (timeTicks == 0)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggRightLastLingQuTime", DateTime.Now.Ticks.ToString());
            }
            else
            {
                // Only calendar dates are compared, so a claim at 23:00 followed by a check at
                // 01:00 the next day counts as one day.
                DateTime day1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                DateTime day2 = new DateTime(lastLingQuTime.Year, lastLingQuTime.Month, lastLingQuTime.Day);
                TimeSpan ts = day1 - day2;
                int chaZhi = ts.Days;
                // Seven or more days resets the gem egg to NotGeted. The saved time is left as it
                // is, so later calls keep making the same reset.
                if (chaZhi >= 7)
                {
                    Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggGemState", ((int)ActivityEggState.NotGeted).ToString());
                }
            }

            long leftTimeTicks = long.Parse(Singleton<DBMgr>.Instance.GetGameInfo("ActivityEggLeftLastLingQuTime"));
            DateTime leftLastLingQuTime = new DateTime(leftTimeTicks);
            if (leftTimeTicks == 0)
            {
                return;
            }
            // 今天是
            DateTime day21 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            DateTime day22 = new DateTime(leftLastLingQuTime.Year, leftLastLingQuTime.Month, leftLastLingQuTime.Day);
            TimeSpan ts2 = day21 - day22;
            int chaZhi2 = ts2.Days;

            // A gap of more than one calendar day makes silver NotGeted and golden NotSelected. A
            // gap of 0 or 1 day, or a negative one, does the reverse.
            if (chaZhi2 > 1)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggGoldenState", ((int)ActivityEggState.NotSelected).ToString());
                Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggSilverState", ((int)ActivityEggState.NotGeted).ToString());
            }
            else
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggGoldenState", ((int)ActivityEggState.NotGeted).ToString());
                Singleton<DBMgr>.Instance.SaveGameInfo("ActivityEggSilverState", ((int)ActivityEggState.NotSelected).ToString());
            }
        }

        public ActivityEggState GetActivityEggState(int eggType)
        {
            // Any eggType other than silver or golden falls through to the gem state.
            if (eggType == (int)ActivityEggType.ActivityEggSilver)
            {
                return (ActivityEggState)Singleton<DBMgr>.Instance.GetGameInfo("ActivityEggSilverState").ToInt();
            }
            else if (eggType == (int)ActivityEggType.ActivityEggGolden)
            {
                return (ActivityEggState)Singleton<DBMgr>.Instance.GetGameInfo("ActivityEggGoldenState").ToInt();
            }
            else
            {
                return (ActivityEggState)Singleton<DBMgr>.Instance.GetGameInfo("ActivityEggGemState").ToInt();
            }
        }

        /// <summary>
        /// 获取所有奖品的信息
        /// </summary>
        public void GetAllAwardsInfo(int eggType, ref List<int> itemIds, ref List<string> descs)
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            string awardsDesc = Singleton<DBMgr>.Instance.GetConfigDic("ActivityEggTopShow")[eggType]["TopShowItems"];
            string[] awardsDescSplit = awardsDesc.Split(new char[] { '|' });

            foreach (var item in awardsDescSplit)
            {
                var itemDesc = itemConfig[item.ToInt()]["Name"];
                itemIds.Add(item.ToInt());
                descs.Add(itemDesc);
            }
        }
    }
}
