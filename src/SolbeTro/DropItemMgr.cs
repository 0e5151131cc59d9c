/*
 * Turns monster kills into loot. Awake loads item config, green and blue clothing-chip lists, the
 * current level's gift items and three '|'-separated drop rule arrays. Regular, elite and boss
 * kills then roll chip colours, percentage and fixed extras and coins. The coin total is credited
 * to AccountCheck and each non-gold-coin item to DropItemCheck before the ids are handed to a
 * display container. Regular and specified drops reuse pooled DropItemsList containers or clone a
 * template; boss drops always use the one BossDropItemsList child.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CustomET;

namespace SolbeTro
{
    public class DropItemMgr : MonoBehaviour
    {

        #region 变量
        public static DropItemMgr Instance;
        /// <summary>
        /// 容器
        /// </summary>
        [HideInInspector]
        public List<Transform> ReadyToUseContainer;//准备用来容纳的容器
        /// <summary>
        /// 用来复制的物品
        /// </summary>
        private Transform TempItem;
        private Transform ItemsListContainer;
        private Transform BossDropListContainer;
        /// <summary>
        /// 所有物品列表
        /// </summary>
        [HideInInspector]
        public Dictionary<int, Dictionary<string, string>> allItemsList;
        /// <summary>
        /// 绿色服装碎片列表
        /// </summary>
        List<Dictionary<string, string>> greenDressChipList;
        /// <summary>
        /// 蓝色服装碎片列表
        /// </summary>
        List<Dictionary<string, string>> blueDressChipList;
        //配置掉落物品
        //掉落与关卡相关的2个物品
        //定量生命值之心
        int basalDropItemId;
        //5% 幸运草
        int rareDropItemId;
        //5% 生命值之心
        int luckyDropItemId;
        /// <summary>
        /// 金色星星金币
        /// </summary>
        int coinDropItemId;
        /// <summary>
        /// 灰色蘑菇金币
        /// </summary>
        int coinSilverItemId;
        /// <summary>
        /// 普通怪掉落规则
        /// </summary>
        float[] smallMonsDropRule;
        /// <summary>
        /// 精英怪掉落规则
        /// </summary>
        float[] bigMonsDropRule;
        /// <summary>
        /// boss掉落规则
        /// </summary>
        float[] bossDropRule;
        /// <summary>
        /// 掉落圆半径
        /// </summary>
        private float radius = 0.8f;
        /// <summary>
        /// 掉落指定物品圆半径
        /// </summary>
        private float specifyRadius = 0.8f;
        /// <summary>
        /// boss掉落圆半径
        /// </summary>
        private float bossDropRadius = 1.6f;
        #endregion

        void Awake()
        {
            Instance = this;
            ReadyToUseContainer = new List<Transform>();
            TempItem = transform.FindChildByName("TempItem");
            ItemsListContainer = transform.FindChildByName("ItemsListContainer");
            BossDropListContainer = transform.FindChildByName("BossDropListContainer");
            allItemsList = Singleton<ConfigData>.Instance.ItemConfig;
            greenDressChipList = Singleton<ConfigData>.Instance.GetItemsByTypeAndTrait((int)ItemBaseType.ClothesChip, (int)TraitRule.GreenTween);
            blueDressChipList = Singleton<ConfigData>.Instance.GetItemsByTypeAndTrait((int)ItemBaseType.ClothesChip, (int)TraitRule.BlueTween);
            // Outside common fights the level's drop rules are not loaded and stay unset;
            // DropItem_killMons and DropItem_boss check the fight type before using them.
            if (GlobalVarMgr.CurFightType != FightType.common)
            {
                return;
            }
            // The first two gift items of the current part supply the basal and rare drop ids.
            basalDropItemId = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[0].Id;
            rareDropItemId = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[1].Id;
            luckyDropItemId = 5;
            coinDropItemId = 4040;
            coinSilverItemId = 4000;
            // Indices used below: for regular monsters [1] chip count, [2]/[3] green/blue weights,
            // [4]/[5] basal/lucky percentages, [6] coins; elites add a rare percentage at [5],
            // then lucky at [6] and coins at [7].
            smallMonsDropRule = ContextMgr.Instance.SelectLevel.CurLevel.Monster1.ToArray<float>('|');
            bigMonsDropRule = ContextMgr.Instance.SelectLevel.CurLevel.Monster2.ToArray<float>('|');
            bossDropRule = ContextMgr.Instance.SelectLevel.CurLevel.Monster3.ToArray<float>('|');
        }

        /// <summary>
        /// 怪物死亡掉落物品
        /// </summary>
        public void DropItem_killMons(MonsterObs mons)
        {
            if (GlobalVarMgr.CurFightType != FightType.common || GameInfo.Instance.isBossSpace || GameInfo.Instance.isEnlargeSpace)
            {
                return;
            }
            Transform Item = null;
            DropItemsList DropItem = null;
            int[] ItemsArr;
            List<int> ItemIdList = new List<int>();
            int coinCount;
            if (mons.formType == FormType.Small)
            {
                for (int i = (int)smallMonsDropRule[1]; i > 0; i--)
                {
                    // Chip colour is a weighted pick: with weights 3 and 1, Random.Range(0f, 4f)
                    // below 3 gives green three times in four.
                    float randValue = UnityEngine.Random.Range(0f, smallMonsDropRule[2] + smallMonsDropRule[3]);
                    if (randValue < smallMonsDropRule[2])
                    {
                        ItemIdList.Add(greenDressChipList[UnityEngine.Random.Range(0, greenDressChipList.Count)]["ItemId"].ToInt());
                    }
                    else
                    {
                        ItemIdList.Add(blueDressChipList[UnityEngine.Random.Range(0, blueDressChipList.Count)]["ItemId"].ToInt());
                    }
                }
                //==========随机掉落特殊物品 start========
                float randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < smallMonsDropRule[4])
                {
                    ItemIdList.Add(basalDropItemId);
                }
                randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < smallMonsDropRule[5])
                {
                    ItemIdList.Add(luckyDropItemId);
                }
                //==========随机掉落特殊物品 end========
                ItemIdList.Add(coinSilverItemId);//灰蘑菇
                coinCount = (int)smallMonsDropRule[6];
            }
            else
            {
                for (int i = (int)bigMonsDropRule[1]; i > 0; i--)
                {
                    float randValue = UnityEngine.Random.Range(0f, bigMonsDropRule[2] + bigMonsDropRule[3]);
                    if (randValue < bigMonsDropRule[2])
                    {
                        ItemIdList.Add(greenDressChipList[UnityEngine.Random.Range(0, greenDressChipList.Count)]["ItemId"].ToInt());
                    }
                    else
                    {
                        ItemIdList.Add(blueDressChipList[UnityEngine.Random.Range(0, blueDressChipList.Count)]["ItemId"].ToInt());
                    }
                }
                //==========随机掉落特殊物品 start========
                float randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < bigMonsDropRule[4])
                {
                    ItemIdList.Add(basalDropItemId);
                }
                randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < bigMonsDropRule[5])
                {
                    ItemIdList.Add(rareDropItemId);
                }
                randomValue = UnityEngine.Random.Range(0, 100);
                if (randomValue < bigMonsDropRule[6])
                {
                    ItemIdList.Add(luckyDropItemId);
                }
                //==========随机掉落特殊物品 end========
                ItemIdList.Add(coinDropItemId);//金星星
                ItemIdList.Add(coinDropItemId);//金星星
                coinCount = (int)bigMonsDropRule[7];
            }


            ItemsArr = ItemIdList.ToArray();
            // Coins are credited here from the rule's coin count, not from the coin items shown in
            // the drop.
            GameInfo.Instance.AccountCheck.CurCoin += coinCount;
            foreach (int id in ItemIdList)
            {
                // Gold star entries are not recorded in DropItemCheck; silver coin entries are
                // recorded like other items.
                if (id == coinDropItemId) continue;
                GameInfo.Instance.DropItemCheck.SetDropItemCount(id, 1);
            }
            if (ReadyToUseContainer.Count < 1)
            {
                // A new clone gets its manager reference set once here; a reused container still
                // holds the one set when it was cloned.
                Item = Instantiate(ItemsListContainer);
                Item.SetParent(this.transform);
                DropItem = Item.GetComponent<DropItemsList>();
                DropItem.DropItemManager = this;
            }
            else
            {
                Item = ReadyToUseContainer[0];
                // Removing the taken container keeps it from being handed to a second drop while
                // in use.
                ReadyToUseContainer.Remove(ReadyToUseContainer[0]);
                DropItem = Item.GetComponent<DropItemsList>();
            }
            DropItem.Init(TempItem, mons.transform.position, radius, ItemsArr);
        }
        /// <summary>
        /// 指定掉落特定物品
        /// </summary>
        public void DropItem_specifyItems(Vector3 pos, params int[] Itemids)
        {
            // Only the space flags are checked here, so the fight type does not block specified
            // drops.
            if (GameInfo.Instance.isBossSpace || GameInfo.Instance.isEnlargeSpace)
            {
                return;
            }
            Transform Item = null;
            DropItemsList DropItem = null;
            if (ReadyToUseContainer.Count < 1)
            {
                Item = Instantiate(ItemsListContainer);
                Item.SetParent(this.transform);
                DropItem = Item.GetComponent<DropItemsList>();
                DropItem.DropItemManager = this;
            }
            else
            {
                Item = ReadyToUseContainer[0];
                ReadyToUseContainer.Remove(ReadyToUseContainer[0]);
                DropItem = Item.GetComponent<DropItemsList>();
            }
            DropItem.Init(TempItem, pos, specifyRadius, Itemids);
        }
        /// <summary>
        /// 掉落boss物品
        /// </summary>
        public void DropItem_boss(Vector3 bossPos)
        {
            if (GlobalVarMgr.CurFightType != FightType.common || GameInfo.Instance.isEnlargeSpace)
            {
                return;
            }
            int[] ItemsArr;
            List<int> ItemIdList = new List<int>();
            // Boss rule indices: [1] coins credited, [2] chip count, [3]/[4] green/blue weights,
            // [5] count of basal items, [6] rare percentage, [7] count of lucky items.
            int coinCount = (int)bossDropRule[1];
            // Random.Range with ints excludes the upper bound, so silverCount is 15 to 20 and
            // silverParticleCount is 8 to 12.
            int silverCount = UnityEngine.Random.Range(15, 21);
            int silverParticleCount = UnityEngine.Random.Range(8, 13);
            for (int i = (int)bossDropRule[2]; i > 0; i--)
            {
                float randValue = UnityEngine.Random.Range(0f, bossDropRule[3] + bossDropRule[4]);
                if (randValue < bossDropRule[3])
                {
                    ItemIdList.Add(greenDressChipList[UnityEngine.Random.Range(0, greenDressChipList.Count)]["ItemId"].ToInt());
                }
                else
                {
                    ItemIdList.Add(blueDressChipList[UnityEngine.Random.Range(0, blueDressChipList.Count)]["ItemId"].ToInt());
                }
            }
            // With [5] = 2 the loop runs for j = 0 and 1, adding two basal items.
            for (int j = 0; j < bossDropRule[5]; j++)
            {
                ItemIdList.Add(basalDropItemId);//生命值之心
            }
            float randomValue = UnityEngine.Random.Range(0, 100);
            if (randomValue < bossDropRule[6])
            {
                ItemIdList.Add(rareDropItemId);//特殊物品 幸运草
            }
            for (int j = 0; j < bossDropRule[7]; j++)
            {
                ItemIdList.Add(luckyDropItemId);
            }


            GameInfo.Instance.AccountCheck.CurCoin += coinCount;
            foreach (int id in ItemIdList)
            {
                if (id == coinDropItemId) continue;
                GameInfo.Instance.DropItemCheck.SetDropItemCount(id, 1);
            }
            ItemsArr = ItemIdList.ToArray();
            BossDropItemsList DropItem = BossDropListContainer.GetComponent<BossDropItemsList>();
            DropItem.DropItemManager = this;
            // The random particle count is passed in the first coin slot, so the gold sprites
            // shown are 8 to 12 while the credited coins come from bossDropRule[1].
            DropItem.Init(TempItem, bossPos, bossDropRadius, silverParticleCount, silverCount, ItemsArr);
        }
        /// <summary>
        /// 获得物品对应的图片
        /// </summary>
        /// <param name="id">道具的id</param>
        public string GetItemSprite(int id)
        {
            // For an unknown id an error is logged and null is returned, so callers get no icon
            // name.
            if (allItemsList.ContainsKey(id))
            {
                return allItemsList[id]["Icon"];

            }
            Debug.LogError("no icon that ItemId = " + id);
            return null;
        }
    }
}
