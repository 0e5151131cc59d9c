/*
 * Builds the level-select screen data from config tables and saved progress. Saved progress is the
 * AllLevelData list, with one string per level in order; a value above zero marks a passed level,
 * and parts are blocks of 20 levels. UpdateLevelList derives the current part, fills 20
 * LevelItemContexts for one part and publishes them to ContextMgr.SelectLevel. SetCurLevel reads
 * that list, so UpdateLevelList must have run first. GetPartContext builds a part's reward panel
 * and saves award state changes, and the other helpers query or write single levels or check item
 * ownership.
 */
using System.Collections.Generic;
using System;
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class SelectLevelModel : Singleton<SelectLevelModel>
    {
        /// <summary>
        /// 1-based part index, recomputed by UpdateLevelList from AllLevelData.
        /// </summary>
        public int CurPart = 1;
        public PartLevelContext PartContext;
        private List<Dictionary<string, string>> SelectLevel;

        //配套Scene
        private List<Dictionary<string, string>> PartLevel;

        //任务数据
        private Dictionary<int, Dictionary<string, string>> TaskInfo;

        /// <summary>
        /// 全局所有关卡数据
        /// </summary>
        private List<string> AllLevelData;

        /// <summary>
        /// The 20 items of the part last built by UpdateLevelList; null until then.
        /// </summary>
        private Collection<LevelItemContext> LevelItems;

        public void Init()
        {
        }


        #region Level

        /// <summary>
        /// part is 1-based; 0 means use the computed CurPart.
        /// </summary>
        public void UpdateLevelList(int part)
        {
            SelectLevel = Singleton<ConfigData>.Instance.SelectLevel;
            TaskInfo = Singleton<ConfigData>.Instance.TaskInfo;

            AllLevelData = Singleton<DBMgr>.Instance.GetPublicInfo("AllLevelData");
            LevelItems = new Collection<LevelItemContext>();
            // CurPart is the part holding the first level whose value is 0, e.g. a first zero at
            // index 25 gives 25/20 + 1 = 2. If no entry is 0, the assignment inside the loop
            // leaves Count/20, e.g. 60 entries give 3. An empty list leaves CurPart unchanged.
            for (int i = 0; i < AllLevelData.Count; i++)
            {
                if (AllLevelData[i].ToInt() == 0)
                {
                    CurPart = i/20 + 1;
                    break;
                }
                CurPart = AllLevelData.Count/20;
            }

            if (part == 0)
            {
                part = CurPart;
            }

            LevelItems.Clear();
            int passedNum = 0;
            // Level ids run from (part-1)*20+1, e.g. part 2 slot 5 is level 25; AllLevelData and
            // SelectLevel must hold at least part*20 entries.
            for (int i = 0; i < 20; i++)
            {
                int curLevel = (part - 1)*20 + (i + 1);
                int curType = AllLevelData[curLevel - 1].ToInt();
                LevelItemContext c = new LevelItemContext();
                c.Id = curLevel;
                c.Part = part;
                c.Level = i + 1;
                c.type = curType;
                // Type doubles as the saved score, and any positive value counts as open.
                c.IsOpen = curType > 0;
                c.TaskCount = SelectLevel[curLevel - 1]["TaskCount"].ToInt();
                c.TaskScore = SelectLevel[curLevel - 1]["TaskScore"].ToInt();

                c.TaskType = SelectLevel[curLevel - 1]["TaskType"].ToInt();

                c.Power = SelectLevel[curLevel - 1]["Power"].ToInt();
                c.NpcInfo = SelectLevel[curLevel - 1]["NpcInfo"].ToString();
                // The task description is looked up in TaskInfo by the level's TaskType.
                c.TaskDesc = TaskInfo[SelectLevel[curLevel - 1]["TaskType"].ToInt()]["Dec"].ToString();
                // 战报暂时为掉落
                c.InitItems(SelectLevel[curLevel - 1]["DropRewards"]);
                c.Monster1 = SelectLevel[curLevel - 1]["Monster1"].ToString();
                c.Monster2 = SelectLevel[curLevel - 1]["Monster2"].ToString();
                c.Monster3 = SelectLevel[curLevel - 1]["Boss"].ToString();
                c.SuggestToPage = SelectLevel[curLevel - 1]["SuggestToPage"];

                int suggestIcon = SelectLevel[curLevel - 1]["SuggestIcon"].ToInt();
                int suggestGiftPackId = SelectLevel[curLevel - 1]["SuggestGiftPackId"].ToInt();

                c.SuggestGiftPackId = Singleton<PayControl>.Instance.GetGiftPackSuggestGiftPackId_Type4(suggestGiftPackId); // Type4 添加leveluup

                c.SuggestItemId = suggestIcon;

                // SuggestIcon 0 means no suggestion; otherwise it is also the ItemConfig key for
                // the icon.
                if (suggestIcon == 0)
                {
                    c.isUseSuggest = false;
                }
                else
                {
                    c.isUseSuggest = true;
                    c.suggestIcon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[suggestIcon]["Icon"]);
                    // 增加礼包
                    if (c.SuggestGiftPackId == 0 || ShopModel.IsBought(c.SuggestGiftPackId.ToString()))
                    {
                        c.isDisplayBuyCost = false;
                    }
                    else
                    {
                        // The cost is shown only for a mapped gift pack that is not yet bought,
                        // and its price comes from GiftPackModel.
                        c.isDisplayBuyCost = true;

                        GiftPackContext g;
                        g = Singleton<GiftPackModel>.Instance.GetContext(c.SuggestGiftPackId);
                        c.buyCost = g.cost;
                    }
                }
                LevelItems.Add(c);
                // Counts items whose type is 0; at the third one, lastTwoId gets that item's
                // 1-based slot number.
                if (curType == 0)
                {
                    passedNum++;
                    if (passedNum == 3)
                    {
                        ContextMgr.Instance.SelectLevel.lastTwoId = i + 1;
                    }
                }
            }

            // The first item that is not open is opened and made CurLevel. If every item is open,
            // CurLevel keeps its previous value.
            for (int i = 0; i < LevelItems.Count; i++)
            {
                if (!LevelItems[i].IsOpen)
                {
                    LevelItems[i].IsOpen = true;
                    ContextMgr.Instance.SelectLevel.CurLevel = LevelItems[i];
                    break;
                }
            }

            // On return from a level, the saved selection's slot is found within the part: level
            // 40 maps to slot 19 and level 23 to slot 2. A saved type of 0 is copied onto that
            // slot.
            if (SceneInMgr.Instance.IsReturnFromSelectLevel)
            {
                int curPart = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectPart").ToInt();
                int curLevel = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectLevel").ToInt();
                int tempLevel = ((curLevel%20 == 0) ? 20 : curLevel%20) - 1;
                int curType = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelecType").ToInt();
                if (curType == 0)
                {
                    LevelItems[tempLevel].type = curType;
                }
            }

            // The view binds 20 fixed slots, which the loop above fills.
            ContextMgr.Instance.SelectLevel.Level1 = LevelItems[0];
            ContextMgr.Instance.SelectLevel.Level2 = LevelItems[1];
            ContextMgr.Instance.SelectLevel.Level3 = LevelItems[2];
            ContextMgr.Instance.SelectLevel.Level4 = LevelItems[3];
            ContextMgr.Instance.SelectLevel.Level5 = LevelItems[4];
            ContextMgr.Instance.SelectLevel.Level6 = LevelItems[5];
            ContextMgr.Instance.SelectLevel.Level7 = LevelItems[6];
            ContextMgr.Instance.SelectLevel.Level8 = LevelItems[7];
            ContextMgr.Instance.SelectLevel.Level9 = LevelItems[8];
            ContextMgr.Instance.SelectLevel.Level10 = LevelItems[9];
            ContextMgr.Instance.SelectLevel.Level11 = LevelItems[10];
            ContextMgr.Instance.SelectLevel.Level12 = LevelItems[11];
            ContextMgr.Instance.SelectLevel.Level13 = LevelItems[12];
            ContextMgr.Instance.SelectLevel.Level14 = LevelItems[13];
            ContextMgr.Instance.SelectLevel.Level15 = LevelItems[14];
            ContextMgr.Instance.SelectLevel.Level16 = LevelItems[15];
            ContextMgr.Instance.SelectLevel.Level17 = LevelItems[16];
            ContextMgr.Instance.SelectLevel.Level18 = LevelItems[17];
            ContextMgr.Instance.SelectLevel.Level19 = LevelItems[18];
            ContextMgr.Instance.SelectLevel.Level20 = LevelItems[19];

            // Reset first so that the flag follows GetChargingShow on every rebuild.
            ContextMgr.Instance.SelectLevel.isShowSanYuanTeQuan = false;
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                    ContextMgr.Instance.SelectLevel.isShowSanYuanTeQuan = true;
            }
        }

        /// <summary>
        /// part is 1-based, with 0 meaning CurPart; PartLevel row part-1 supplies the name, targets
        /// and awards.
        /// </summary>
        public PartLevelContext GetPartContext(int part)
        {
            if (part == 0)
            {
                part = CurPart;
            }
            PartLevel = Singleton<ConfigData>.Instance.PartLevel;

            List<string> awardsFlag = Singleton<DBMgr>.Instance.GetPublicInfo("PartAwardsState");

            Dictionary<string, string> tempPartLevel = PartLevel[part - 1];
            PartLevelContext c = new PartLevelContext();

            c.Id = part;
            c.Name = tempPartLevel["Name"];

            // AwardTargets is a '|'-separated list of 'itemId,need' pairs, e.g. '5,10|7,3' gives
            // two requirements.
            string[] giftInfos = tempPartLevel["AwardTargets"].Split('|');

            var awardsInfos = Singleton<DBMgr>.Instance.GetUserColumnDic("ItemCount","Count");
            bool canGet = true;
            for (int i = 0; i < giftInfos.Length; i++)
            {
                string[] giftInfo = giftInfos[i].Split(',');
                int id = giftInfo[0].ToInt();
                int need = giftInfo[1].ToInt();
                PartGiftContext d = new PartGiftContext();
                d.Id = id;
                // The owned count comes from the user's ItemCount table, keyed by item id.
                d.Count = awardsInfos[id].ToInt();
                d.Need = need;
                Dictionary<string, string> itemInfo = Singleton<ConfigData>.Instance.ItemConfig[id];
                d.Icon = ImageLoad.Instance.NewSprite(itemInfo["Icon"]);
                // The background sprite name is the icon name with 'bg' appended.
                d.IconBg = ImageLoad.Instance.NewSprite(itemInfo["Icon"] + "bg");
                c.GiftItems.Add(d);
                // canGet stays true only if every target has Count at least Need.
                if (d.Need > d.Count && canGet)
                {
                    //有一个不满足
                    canGet = false;
                }
            }

            var awardStates = Singleton<DBMgr>.Instance.GetPublicInfoDict("PartAwardsState");
            // The state is NotFinish while any target is short. Otherwise it is FinishNotGet
            // unless the saved state is already FinishAndGeted, and a saved NotFinish is upgraded
            // to FinishNotGet in storage.
            if (!canGet)
            {
                c.awardsState = (int)PartAwardsState.NotFinish; // 0 灰态
            }
            else if (canGet)
            {
                if (awardStates[part].ToInt() != (int)PartAwardsState.FinishAndGeted)
                {
                    if (awardStates[part].ToInt() == (int)PartAwardsState.NotFinish)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("PartAwardsState", part, ((int)PartAwardsState.FinishNotGet).ToString()); // 1 可领
                    }

                    c.awardsState = (int)PartAwardsState.FinishNotGet; // 1 可领态
                }
                else
                {
                    if (awardStates[part].ToInt() != (int)PartAwardsState.FinishAndGeted)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("PartAwardsState", part, ((int)PartAwardsState.FinishAndGeted).ToString()); // 2 已领
                    }

                    c.awardsState = (int)PartAwardsState.FinishAndGeted; // 已领
                }
            }

            Dictionary<string, string> tempSelectPart = PartLevel[part - 1];
            AwardsContext[] awards = GiftPackModel.GetAwardsContexts(tempSelectPart["Awards"]);
            // Awards come from the same PartLevel row's Awards string.
            c.AwardItems.Clear();
            foreach (AwardsContext a in awards)
            {
                c.AwardItems.Add(a);
            }
            return c;
        }

        /// <summary>
        /// level is the 1-based slot within the part, matched against Level rather than the global
        /// Id.
        /// </summary>
        public void SetCurLevel(int level)
        {
            for (int i = 0; i < LevelItems.Count; i++)
            {
                if (LevelItems[i].Level == level)
                {
                    ContextMgr.Instance.SelectLevel.CurLevel = LevelItems[i];
                }
            }
        }

        /// <summary>
        /// Writes the score to the current level's type and saves it at that level's Id in
        /// AllLevelData.
        /// </summary>
        public void UpdateLevelScore(int score)
        {
            ContextMgr.Instance.SelectLevel.CurLevel.type = score;
            Singleton<DBMgr>.Instance.SavePublicInfo("AllLevelData", ContextMgr.Instance.SelectLevel.CurLevel.Id, score.ToString());
        }

        /// <summary>
        /// level is the global 1-based id; positive values count as passed.
        /// </summary>
        public bool IsPassLevel(int level)
        {
            List<string> a = Singleton<DBMgr>.Instance.GetPublicInfo("AllLevelData");
            return a[level - 1].ToInt() > 0;
        }

        public int GetLevelType(int level)
        {
            List<string> a = Singleton<DBMgr>.Instance.GetPublicInfo("AllLevelData");
            return a[level - 1].ToInt();
        }

        /// <summary>
        /// 获取最近玩过的关卡
        /// </summary>
        /// <returns></returns>
        public int GetPassedLevel()
        {
            List<string> a = Singleton<DBMgr>.Instance.GetPublicInfo("AllLevelData");
            int i = 0;
            // Returns the count of leading entries above zero, e.g. values 3,1,0 give 2; if all
            // are positive, it returns Count.
            for (; i < a.Count; i++)
            {
                if (a[i].ToInt() <= 0)
                {
                    break;
                }
            }
            return i;
        }

        public void SaveGemsCount(int itemId, int count)
        {
        }

        /// <summary>
        /// Item type 11 is checked against the current role and type 13 against the equipped
        /// partner; other types return false.
        /// </summary>
        public bool CheckEquiped(int itemId)
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            int type = itemConfig[itemId]["Type"].ToInt();

            if (type == 11)
            {
                return Singleton<RoleModel>.Instance.CurRoleId == Singleton<RoleModel>.Instance.GetRoleIdByItemId(itemId);
            }
            else if (type == 13)
            {
                return ContextMgr.Instance.UI.Partner == itemId;
            }

            return false;
        }

        /// <summary>
        /// Uses the same type split as CheckEquiped, but asks RoleModel or PartnerModel whether the
        /// item is owned.
        /// </summary>
        public bool CheckHas(int itemId)
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            int type = itemConfig[itemId]["Type"].ToInt();
            if (type == 11)
            {
                return Singleton<RoleModel>.Instance.HasRoleByItemId(itemId);
            }
            else if (type == 13)
            {
                return Singleton<PartnerModel>.Instance.HasPartnerByItemId(itemId);
            }

            return false;
        }

        #endregion
    }
}
