/*
 * Parses the end-of-game reward table for the reward panel. Init caches the ResultReward row list
 * and the Item config and clears all lists. LoadConfig then takes one row and turns its
 * "id_count|id_count" columns into id/count pairs and into display pairs of an icon name and a
 * colored label. RandomRewardOthers reshuffles the "three" list, each of the four other lists, and
 * the order of those four groups. Callers read the public lists directly after these calls.
 */
namespace SolbeTro
{
    using System;
    using System.Collections.Generic;
    using CustomET;
    using UnityEngine;

    public class PanelRewardModel : Singleton<PanelRewardModel>
    {
        private List<Dictionary<string, string>> rewardConfig;          // 开始结算奖励表
        private Dictionary<int, Dictionary<string, string>> itemConfig;  // 物品表
        /// <summary>
        /// Each inner list is [itemId, count]; for example, "1001_5" becomes [1001, 5].
        /// </summary>
        public List<List<int>> listFirst = new List<List<int>>();       // 必送奖品
        public List<List<int>> listOne = new List<List<int>>();         // 开始奖品
        public List<List<int>> listThree = new List<List<int>>();       // 必得奖品

        /// <summary>
        /// Each inner list is [icon, label], built by ResolveString. All seven columns get this
        /// form, but only the first three also get an id/count form.
        /// </summary>
        public List<List<string>> listRewardFirst = new List<List<string>>();      // 必送奖品
        public List<List<string>> listRewardOne = new List<List<string>>();        // 开始奖品
        public List<List<string>> listRewardThree = new List<List<string>>();      // 必得奖品
        public List<List<string>> listRewardOther1 = new List<List<string>>();      // 其他奖品1
        public List<List<string>> listRewardOther2 = new List<List<string>>();      // 其他奖品2
        public List<List<string>> listRewardOther3 = new List<List<string>>();      // 其他奖品3
        public List<List<string>> listRewardOther4 = new List<List<string>>();      // 其他奖品4
        /// <summary>
        /// Holds the four other-reward lists; RandomRewardOthers shuffles their order as well as
        /// their contents.
        /// </summary>
        public List<List<List<string>>> listOthers = new List<List<List<string>>>();// 奖品总列表

        /// <summary>
        /// Must run before LoadConfig. It supplies the two configs that LoadConfig and
        /// ResolveString index, and it clears listOthers, which LoadConfig only appends to.
        /// </summary>
        public void Init()
        {
            this.rewardConfig = Singleton<DBMgr>.Instance.GetConfigList("ResultReward");
            this.itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            this.listFirst.Clear();
            this.listOne.Clear();
            this.listThree.Clear();

            this.listRewardFirst.Clear();
            this.listRewardOne.Clear();
            this.listRewardThree.Clear();
            this.listRewardOther1.Clear();
            this.listRewardOther2.Clear();
            this.listRewardOther3.Clear();
            this.listRewardOther4.Clear();
            this.listOthers.Clear();
        }

        public void LoadConfig(int resultRewardId)
        {
            // Reward ids are 1-based positions in the row list: id 1 reads row 0, and id 3 reads
            // row 2.
            Dictionary<string, string> rewardItem = this.rewardConfig[resultRewardId-1];
            if (rewardItem == null)
            {
                Debug.LogError("PanelRewardModel.LoadConfig rewardItem is null");
                return;
            }

            List<int> reward = new List<int>();
            string stringFirst = rewardItem["FirstRewardId"];
            string stringOne = rewardItem["RewardOneId"];
            string stringThree = rewardItem["RewardThreeId"];
            string stringRewardOther1 = rewardItem["RewardOtherId1"];
            string stringRewardOther2 = rewardItem["RewardOtherId2"];
            string stringRewardOther3 = rewardItem["RewardOtherId3"];
            string stringRewardOther4 = rewardItem["RewardOtherId4"];

            // Column values are parsed twice: as numbers for the first three columns and as
            // display text for all seven.
            this.listFirst = this.ResolveItem(stringFirst);
            this.listOne = this.ResolveItem(stringOne);
            this.listThree = this.ResolveItem(stringThree);

            this.listRewardFirst = this.ResolveString(stringFirst);
            this.listRewardOne = this.ResolveString(stringOne);
            this.listRewardThree = this.ResolveString(stringThree);
            this.listRewardOther1 = this.ResolveString(stringRewardOther1);
            this.listRewardOther2 = this.ResolveString(stringRewardOther2);
            this.listRewardOther3 = this.ResolveString(stringRewardOther3);
            this.listRewardOther4 = this.ResolveString(stringRewardOther4);

            this.listOthers.Add(this.listRewardOther1);
            this.listOthers.Add(this.listRewardOther2);
            this.listOthers.Add(this.listRewardOther3);
            this.listOthers.Add(this.listRewardOther4);
        }

        // 解析物品Id和数量
        private List<List<int>> ResolveItem(string stringReward)
        {
            // Entries are split on '|' and then each on '_', and only the first two parts are
            // used. An empty column gives one empty entry, which is logged and skipped, so the
            // result is an empty list.
            string[] strings = stringReward.Split('|');
            List<List<int>> reward = new List<List<int>>();
            for (int i = 0, length = strings.Length; i < length; i++ )
            {
                string[] s2 = strings[i].Split('_');
                if (s2.Length < 2)
                {
                    Debug.LogError("PanelRewardModel.SplitString s2.length<2");
                    continue;
                }

                List<int> s3 = new List<int>();
                // 物品Id
                s3.Add(s2[0].ToInt());
                // 物品数量
                s3.Add(s2[1].ToInt());
                reward.Add(s3);
            }
            return reward;
        }

        // 解析物品Id和数量
        private List<List<string>> ResolveString(string stringReward)
        {
            string[] strings = stringReward.Split('|');
            List<List<string>> reward = new List<List<string>>();
            for (int i = 0, length = strings.Length; i < length; i++)
            {
                string[] s2 = strings[i].Split('_');
                if (s2.Length < 2)
                {
                    Debug.LogError("PanelRewardModel.SplitString s2.length<2");
                    continue;
                }

                List<string> s3 = new List<string>();
                // The item id must be a key of the Item config, otherwise the dictionary indexer
                // throws. Its Type, Icon, Name and Trait columns drive the label.
                int type = itemConfig[s2[0].ToInt()]["Type"].ToInt();
                string icon = itemConfig[s2[0].ToInt()]["Icon"];
                string name = itemConfig[s2[0].ToInt()]["Name"];
                int quality = itemConfig[s2[0].ToInt()]["Trait"].ToInt();

                string name2 = string.Empty;
                // Type 1 items show only the count, colored by quality (e.g. "5"). Other items
                // show the colored name followed by " x" and the count (e.g. name + " x5"). Trait
                // is cast to QualityType to pick the color.
                if (type == 1)
                {
                    name2 = TextQuality.SetTextColor(s2[1], (QualityType)quality);
                }
                else
                {
                    name = TextQuality.SetTextColor(name, (QualityType)quality);
                    name2 = name + " x" + s2[1];
                }


                // 物品图标0
                s3.Add(icon);
                // 物品奖品1
                s3.Add(name2);
                reward.Add(s3);
            }
            return reward;
        }

        // 随机排序各个格子
        public void RandomRewardOthers()
        {
            // 随机化二维列表
            this.listRewardThree = this.RandomSortList(this.listRewardThree);
            // Each shuffle empties the list it is given, so the result must be assigned back.
            // listRewardFirst and listRewardOne keep their order.
            this.listRewardOther1 = this.RandomSortList(this.listRewardOther1);
            this.listRewardOther2 = this.RandomSortList(this.listRewardOther2);
            this.listRewardOther3 = this.RandomSortList(this.listRewardOther3);
            this.listRewardOther4 = this.RandomSortList(this.listRewardOther4);

            // listOthers is rebuilt from the new list objects, because the shuffles emptied the
            // old ones.
            this.listOthers.Clear();
            this.listOthers.Add(this.listRewardOther1);
            this.listOthers.Add(this.listRewardOther2);
            this.listOthers.Add(this.listRewardOther3);
            this.listOthers.Add(this.listRewardOther4);
            // 随机化三维列表
            this.listOthers = this.RandomSortList(this.listOthers);
        }

        /// <summary>
        /// Picks a random remaining index, moves that element to a new list, and repeats until the
        /// input is empty. The int Random.Range excludes its upper bound, so the index stays in
        /// range. The caller's list is left empty, and an empty input returns an empty list.
        /// </summary>
        public List<T> RandomSortList<T>(List<T> ListT)
        {
            //创建一个新的列表
            List<T> newList = new List<T>();
            //当List的长度大于0
            while (ListT.Count > 0)
            {
                //获得一个随机数的索引
                int randomIndex = UnityEngine.Random.Range(0, ListT.Count);
                //添加到新的列表
                newList.Add(ListT[randomIndex]);
                //移除原来位置的对象
                ListT.RemoveAt(randomIndex);
            }
            return newList;
        }
    }
}
