/*
 * Holds the playable roles and the player's current role. Init builds RoleList from the RoleData
 * rows, paired by position with the stored RoleLevel and RoleDress lists, so list index i holds
 * role id i+1 and lookups use RoleList[id - 1]. InitGameInfo copies saved game values into the UI
 * context, and InitRoleInfo pushes one role into the main, role, dress and 2D views. Buying,
 * upgrading and dressing change a RoleInfo in memory and write the matching public-info entry
 * keyed by role id.
 */
using CustomET;
using System;
using System.Collections.Generic;
using UnityEngine;



namespace SolbeTro
{

    /// <summary>
    /// One role's config data plus its level and worn dress. The checks below treat Level 0 as not
    /// owned.
    /// </summary>
    public class RoleInfo
    {
        public int Id;
        public int Level;
        /// <summary>
        /// One entry per dress part, indexed by partType - 1, where "0" marks an empty part.
        /// </summary>
        public List<string> RoleDress;
        public int HP;
        public string Name;
        public string SkillDec;
        public Sprite SkillIcon;
        /// <summary>
        /// Gift1 and Gift2 are key and amount pairs parsed from the Gift4 and Gift5 columns.
        /// GetPropertyAdd applies them at levels 4 and 5.
        /// </summary>
        public int Gift1;
        public int Gift1Count;
        public int Gift2;
        public int Gift2Count;
        public string PrefabName;
        public string AttackEffectName;
        public string SkillEffectName;
        public string StartGameEffectName;
        public string StartGameParentName;
        public string SoundShow;
        public string SoundGame;
        public int BuyLevel;
        public string BuyDec;
        public int ZhaohuanCostType;
        public int ZhaohuanCost;
        public int GoldCost;

        public RoleInfo(int id)
        {
            this.Id = id;
        }

        /// <summary>
        /// Gem cost to go from the current Level to the next, indexed by Level. Level 2 costs 100,
        /// and the last entry is 0 because level 5 does not upgrade.
        /// </summary>
        static public int[] cost = { 0, 50, 100, 200, 300, 0 };
        public int UpgradeCost { get { return cost[Level]; } }
        /// <summary>
        /// True for levels 1 to 4 only. Unowned roles (level 0) and level-5 roles cannot upgrade.
        /// </summary>
        public bool CanUp { get { return Level < 5 && Level > 0; } }
    }

    public class RoleModel : Singleton<RoleModel>
    {
        public List<RoleInfo> RoleList;
        private int curRoleId = 1;
        /// <summary>
        /// Setting the property also saves the id under CurRoleId. Writing curRoleId directly
        /// changes only memory, which the test switch relies on.
        /// </summary>
        public int CurRoleId { get { return curRoleId; } set { Singleton<DBMgr>.Instance.SaveGameInfo("CurRoleId", value.ToString()); curRoleId = value; } }
        /// <summary>
        /// The real current role id kept while a test role is shown. 0 means no test switch is
        /// pending.
        /// </summary>
        private int testRoleId = 0;


        public RoleModel()
        {
        }


        public void Init()
        {
            initRoleList();
        }

        public void InitGameInfo()
        {
            // Only the first GameInfo row is read.
            Dictionary<string, string> gameinfo = Singleton<DBMgr>.Instance.GetUserList("GameInfo")[0];
            curRoleId = gameinfo["CurRoleId"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Level = gameinfo["GameLevel"].ToInt();
            int exp = gameinfo["GameExp"].ToInt();
            float precent = 0f;
            int lv = 0;
            Singleton<AccountLevelModel>.Instance.GetLevelAndPrecent(exp, ref lv, ref precent);

            MonoSingletonBase<ContextMgr>.Instance.UI.Percent = precent;
            MonoSingletonBase<ContextMgr>.Instance.UI.Gold = gameinfo["Gold"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Gem = gameinfo["Gem"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.SkillOpen = gameinfo["SkillOpen"].ToBool();
            MonoSingletonBase<ContextMgr>.Instance.UI.Power = gameinfo["Power"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.PowerLimit = gameinfo["PowerLimit"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Glory = gameinfo["Glory"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Luck = gameinfo["Luck"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.DressPieceCount = gameinfo["DressPieceCount"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.PartnerPieceCount = gameinfo["PartnerPieceCount"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Partner = gameinfo["Partner"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Mount = gameinfo["Mount"].ToInt();
            MonoSingletonBase<ContextMgr>.Instance.UI.Gameyinyue = gameinfo["Gameyinyue"].ToFloat();
            MonoSingletonBase<ContextMgr>.Instance.UI.Gameyinxiao = gameinfo["Gameyinxiao"].ToFloat();
            MonoSingletonBase<ContextMgr>.Instance.UI.OpenGift = Singleton<PayControlJsonData>.Instance.GetChargingShow();
        }

        public void InitRoleInfo(int roleId, bool testBack = false)
        {
            // With testBack, a pending test switch is undone first and roleId becomes the saved
            // real id, so the rest of the method shows the real role.
            if (testBack) //用语临时切换查看形象
            {
                backRoleTest(ref roleId);
            }
            // Role ids are 1-based, so id 0 or an id past the list throws
            // ArgumentOutOfRangeException.
            RoleInfo info = RoleList[roleId - 1];
            MonoSingletonBase<ContextMgr>.Instance.Main.UpdateRole(info);
            MonoSingletonBase<ContextMgr>.Instance.UI.RoleId = roleId;

            //换服装和3D角色形象
            MonoSingletonBase<ContextMgr>.Instance.Role.ChangeRole(roleId);
            // Reloads the dress list for the part already selected, so it reflects the new role.
            MonoSingletonBase<ContextMgr>.Instance.Dress.UpdateDressList(MonoSingletonBase<ContextMgr>.Instance.Dress.CurPart);
            MonoSingletonBase<To2DManager>.Instance.SetRoleModel(roleId);
        }


        private void initRoleList()
        {
            // Rebuilding replaces every RoleInfo, which drops in-memory changes such as a test
            // full level.
            RoleList = new List<RoleInfo>();
            List<Dictionary<string, string>> tempConfigs = Singleton<ConfigData>.Instance.RoleData;
            List<string> lvls = Singleton<DBMgr>.Instance.GetPublicInfo("RoleLevel");
            List<string> roleDress = Singleton<DBMgr>.Instance.GetPublicInfo("RoleDress");
            // Config rows, levels and dress strings are matched by position i. All three lists
            // must follow the same role order, and the stored lists must be at least as long as
            // the config.
            for (int i = 0; i < tempConfigs.Count; i++)
            {
                Dictionary<string, string> config = tempConfigs[i];
                RoleInfo roleinfo = new RoleInfo(config["ID"].ToInt());
                roleinfo.Level = lvls[i].ToInt();
                // For example, "0|2001|0" gives three parts with the second one worn.
                roleinfo.RoleDress = new List<string>(roleDress[i].Split(new char[] { '|' }));
                roleinfo.Name = config["Name"];
                roleinfo.HP = config["InitialHP"].ToInt();
                // Turns the literal backslash-n in config text into real line breaks.
                roleinfo.SkillDec = config["SkillDec"].Replace("\\n", "\n");
                roleinfo.SkillIcon = ImageLoad.Instance.NewSprite(config["SkillIcon"]);
                roleinfo.ZhaohuanCostType = config["ZhaohuanCostType"].ToInt();
                roleinfo.ZhaohuanCost = config["ZhaohuanCost"].ToInt();
                roleinfo.BuyLevel = config["BuyLevel"].ToInt();
                roleinfo.GoldCost = config["GoldCost"].ToInt();
                roleinfo.BuyDec = config["BuyDec"];
                // Gift4 holds "key|amount", so "3|10" gives Gift1 3 and Gift1Count 10.
                roleinfo.Gift1 = config["Gift4"].Split(new char[] { '|' })[0].ToInt();
                roleinfo.Gift1Count = config["Gift4"].Split(new char[] { '|' })[1].ToInt();
                roleinfo.Gift2 = config["Gift5"].Split(new char[] { '|' })[0].ToInt();
                roleinfo.Gift2Count = config["Gift5"].Split(new char[] { '|' })[1].ToInt();
                roleinfo.PrefabName = config["PrefabName"];
                roleinfo.AttackEffectName = config["EffectName"];
                roleinfo.SkillEffectName = config["SkillEffectName"];
                roleinfo.StartGameEffectName = config["StartGameEffectName"];
                roleinfo.StartGameParentName = config["StartGameEffectParent"];
                roleinfo.SoundShow = config["SoundShow"];
                roleinfo.SoundGame = config["SoundGame"];
                RoleList.Add(roleinfo);
            }
        }        

        public RoleInfo GetCurRoleInfo()
        {
            return RoleList[CurRoleId - 1];
        }

        /// <summary>
        /// Level 4 adds Gift1, and level 5 adds both gifts. A level-5 role with Gift1 2 x 5 and
        /// Gift2 3 x 8 yields {2:5, 3:8}. If Gift1 and Gift2 share a key, Dictionary.Add throws.
        /// </summary>
        public Dictionary<int, float> GetPropertyAdd()
        {
            Dictionary<int, float> dic = new Dictionary<int, float>();
            RoleInfo role = GetCurRoleInfo();
            if (role.Level >= 4)
            {
                dic.Add(role.Gift1, role.Gift1Count);
            }
            if (role.Level >= 5)
            {
                dic.Add(role.Gift2, role.Gift2Count);
            }
            return dic;
        }

        public int GetGift2ByRoleId(int roleid)
        {
            return RoleList[roleid - 1].Gift2;
        }

        //测试用语切换角色形象
        public void SetRoleForTest(int roleId, bool isFull)
        {
            // Keeps the real id, then sets the field rather than the property, so storage is not
            // switched to the test role.
            testRoleId = CurRoleId;
            curRoleId = roleId;
            if (isFull)
            {
                var info = GetCurRoleInfo();
                // The full level changes only the in-memory RoleInfo. backRoleTest rebuilds
                // RoleList, which removes it.
                info.Level = (int)RoleLevel.YAOSHENG;
            }
            InitRoleInfo(roleId);
            // Stores the real id under CurRoleId while the test role is on screen.
            Singleton<DBMgr>.Instance.SaveGameInfo("CurRoleId", testRoleId.ToString());
        }

        private void backRoleTest(ref int id) //用于临时切换查看店铺人物形象
        {
            // Does nothing and leaves id unchanged when no test switch is pending.
            if (testRoleId > 0)
            {
                initRoleList();
                id = testRoleId;
                // Goes through the property, so the restored id is saved as well.
                CurRoleId = id;
                testRoleId = 0;
            }
        }

        public void SetRoleByItemId(int itemId)
        {
            // The role id is the item id's last decimal digit plus one, so item 30002 maps to role
            // 3.
            int roleId = itemId % 10 + 1;
            CurRoleId = roleId;
            InitRoleInfo(roleId);
        }

        public void SetRole(int RoleId)
        {
            CurRoleId = RoleId;
            InitRoleInfo(RoleId);
        }

        private void updateGameData()
        {
            // Skips the re-init when either GameInfo part is missing.
            if (MonoSingletonBase<GameInfo>.Instance.PropertyAdd == null || MonoSingletonBase<GameInfo>.Instance.RoleInfo == null) return;
            MonoSingletonBase<GameInfo>.Instance.PropertyAdd.Init();
            MonoSingletonBase<GameInfo>.Instance.RoleInfo.Init();
        }

        public void SaveRoleBug(RoleInfo info)
        {
            // Saves by CurRoleId rather than info.Id, so info must be the current role for memory
            // and storage to agree.
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleLevel", CurRoleId, "1");
            info.Level = 1;
            MonoSingletonBase<ContextMgr>.Instance.Main.IsBuy = false;
            MonoSingletonBase<ContextMgr>.Instance.Role.ChangeRole(CurRoleId);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.YongYouJueSe, 1);
        }
        public void SaveRole(int itemId)
        {
            int roleId = itemId % 10 + 1;
            RoleInfo info = RoleList[roleId - 1];
            // Saves the level before SetRole, so the new role ends up both owned and selected.
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleLevel", roleId, "1");
            info.Level = 1;
            SetRole(roleId);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.YongYouJueSe, 1);
        }

        public void SaveRoleUp(RoleInfo info, bool isFree = false)
        {
            // Unowned roles are refused. The upper bound is not checked here; CanUp expresses that
            // rule.
            if (info.Level == 0) return;
            // The cost is read at the old level before the increment, so Level 3 pays 200 and
            // becomes 4.
            if (!isFree) ItemUtil.Add((int)RewardType.GEM, -info.UpgradeCost);
            info.Level++;
            // Saves under CurRoleId, so info must be the current role.
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleLevel", CurRoleId, info.Level.ToString());
            MonoSingletonBase<ContextMgr>.Instance.Role.ChangeRole(CurRoleId);
            Singleton<EventDispatcher>.Instance.Dispatch("ShowEffect", (int)ShowType.ROLE_UPGRADE);
            updateGameData();
            //成就

            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.JueSeShengJi, 1);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JueSeShengJiDao, info.Level);

        }

        public void SaveRoleUpAll()
        {
            RoleInfo info = GetCurRoleInfo();
            // Adds cost[0] through cost[Level-1] to Gem before jumping to YAOSHENG. For Level 3
            // that adds 0+50+100 = 150.
            for (int i = 0; i < info.Level; i++)
            {
                MonoSingletonBase<ContextMgr>.Instance.UI.Gem += RoleInfo.cost[i];
            }
            info.Level = (int)RoleLevel.YAOSHENG;
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleLevel", CurRoleId, info.Level.ToString());
            MonoSingletonBase<ContextMgr>.Instance.Role.ChangeRole(CurRoleId);
            Singleton<EventDispatcher>.Instance.Dispatch("ShowEffect", (int)ShowType.ROLE_UPGRADE);
            updateGameData();
            //成就
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.JueSeShengJi, 1);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JueSeShengJiDao, info.Level);
        }

        public void SaveRoleDress(DressItemContext itemC, bool isWear)
        {
            // With three items worn, wearing one whose part HaveTypeDress reports as not worn
            // first removes DressWears[2], so at most three stay on.
            if (isWear&&MonoSingletonBase<ContextMgr>.Instance.Dress.DressWears.Count == 3 && !Singleton<DressModel>.Instance.HaveTypeDress(itemC.partType))
            {
                SaveRoleDress(MonoSingletonBase<ContextMgr>.Instance.Dress.DressWears[2], false);
                //最多穿三件
            }
            // The model and the in-memory dress change before the Level check, so a level-0 item
            // alters the look without being saved.
            MonoSingletonBase<To2DManager>.Instance.RoleModelTran.GetComponent<RoleDressManager>().SetRoleDress(itemC.partType, isWear ? itemC.model : "0");
            GetCurRoleInfo().RoleDress[itemC.partType - 1] = isWear ? itemC.Id.ToString() : "0";
            if (itemC.Level == 0) return;
            List<string> roleDress = Singleton<DBMgr>.Instance.GetPublicInfo("RoleDress");
            // Rewrites only this part's slot in the stored '|'-joined string. Wearing 2001 on part
            // 2 turns "0|0|0" into "0|2001|0".
            List<string> newDress = new List<string>(roleDress[CurRoleId - 1].Split(new char[] { '|' }));
            newDress[itemC.partType - 1] = isWear ? itemC.Id.ToString() : "0";
            string newDressStr = CustomET.ExtensionTool.ToString<string>(newDress, '|');
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleDress", curRoleId, newDressStr);
        }

        public void SaveInfoWhenOut()
        {
        }

        /// <summary>
        /// 正在使用的角色是否达到满级
        /// </summary>
        /// <returns></returns>
        public bool IsCurRoleLvlMax()
        {
            return GetCurRoleInfo().Level == (int)RoleLevel.YAOSHENG;
        }

        /// <summary>
        /// 当前角色是否已经是角色
        /// </summary>
        /// <returns></returns>
        public bool IsHasCurRole()
        {
            // Level 0 means the current role is not owned.
            return GetCurRoleInfo().Level == 0 ? false : true;
        }


        public int GetRoleIdByItemId(int itemId)
        {
            int roleId = itemId % 10 + 1;
            return roleId;
        }

        public bool HasRoleByItemId(int itemid)
        {
            int id = GetRoleIdByItemId(itemid);
            // Looks up the stored level by role id rather than list position, so RoleList is not
            // needed.
            int lvl = Singleton<DBMgr>.Instance.GetPublicInfoDict("RoleLevel")[id].ToInt();
            return lvl == 0 ? false : true;
        }

        public void SelectUsableRole()
        {
            if (IsHasCurRole())
            {
                return;
            }
            var roles = Singleton<DBMgr>.Instance.GetConfigList("RoleData");
            Dictionary<int, string> rolelvls = Singleton<DBMgr>.Instance.GetPublicInfoDict("RoleLevel");
            // Scans the config rows from last to first, so the last owned role in config order is
            // chosen. Nothing changes if no role is owned.
            for (int i = roles.Count - 1; i >= 0; i--)
            {
                int id = roles[i]["ID"].ToInt();
                if (rolelvls[id].ToInt() > 0)
                {
                    SetRole(id);
                    return;
                }
            }
        }
    }
}
