/*
 * Loads the game's config tables from the database once and holds them in public collections, some
 * keyed by id and some as row lists. It then initializes RoleModel and DressModel after the tables
 * are filled. The isInit flag makes later Init calls no-ops. GetItemsByTypeAndTrait filters rows
 * of the item table.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class ConfigData : Singleton<ConfigData>
    {
        bool isInit;
        public Dictionary<int, Dictionary<string, string>> ItemConfig;
        public Dictionary<int, Dictionary<string, string>> LevelUpConfig;
        public Dictionary<int, Dictionary<string, string>> TaskInfo;
        public List<Dictionary<string, string>> RoleData;
        public List<Dictionary<string, string>> DiceInfo;
        public List<Dictionary<string, string>> DressConfig;
        public List<Dictionary<string, string>> SelectLevel;
        public List<Dictionary<string, string>> PartLevel;
        public Dictionary<int, string> TraitToPiece;
        public Dictionary<int, string> PropConfig;
        public void Init()
        {
            if (isInit)
                return;
            initConfig();
            Singleton<RoleModel>.Instance.Init();
            Singleton<DressModel>.Instance.Init();
            // The flag is set only after both model inits finish, so if either throws, the next
            // call reruns the whole load.
            isInit = true;
        }

        void initConfig()
        {
            ItemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            LevelUpConfig = Singleton<DBMgr>.Instance.GetConfigDic("DressLevelUp");
            TaskInfo = Singleton<DBMgr>.Instance.GetConfigDic("TaskInfo");
            RoleData = Singleton<DBMgr>.Instance.GetConfigList("RoleData");
            DiceInfo = Singleton<DBMgr>.Instance.GetConfigList("DiceInfo");
            DressConfig = Singleton<DBMgr>.Instance.GetConfigList("RoleDress");
            SelectLevel = Singleton<DBMgr>.Instance.GetConfigList("SelectLevel");
            PartLevel = Singleton<DBMgr>.Instance.GetConfigList("PartLevel");
            // These two map each row id to the value of a single column.
            TraitToPiece = Singleton<DBMgr>.Instance.GetColumnDic("TraitToPiece", "PieceCount");
            PropConfig = Singleton<DBMgr>.Instance.GetColumnDic("PropertyAdd", "Dec");
        }

        /// <summary>
        /// A negative trait acts as a wildcard: type 12 with trait -1 returns every item row of
        /// type 12. Any row without a Type or Trait key throws.
        /// </summary>
        public List<Dictionary<string, string>> GetItemsByTypeAndTrait(int type, int trait)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            foreach (var context in Singleton<ConfigData>.Instance.ItemConfig)
            {
                if (context.Value["Type"].ToInt() == type)
                {
                    if (context.Value["Trait"].ToInt() == trait || trait < 0)
                        list.Add(context.Value);
                }
            }
            return list;
        }


    }

}
