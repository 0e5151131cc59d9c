/*
 * Builds account skill view data from the AccountSkill config table and the per-skill levels saved
 * under AccountSkillLvl. Config rows are keyed by skill id times 1000 plus a level, so one table
 * holds every level of every skill. GetContext turns these into a panel context. GetPropertyAdd
 * collects the current property bonus of each saved skill.
 */
using CustomET;
using System.Collections.Generic;
using System.Resources;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class AccountSkillModel : Singleton<AccountSkillModel>
    {
        
        public AccountSkillContext GetContext(int selectedContextId)
        {
            
            AccountSkillContext context = new AccountSkillContext();
            context.selectedId = selectedContextId;

            var accountSkillConfigs = DBMgr.Instance.GetConfigDic("AccountSkill");
            List<AccountSkillItemContext> items = new List<AccountSkillItemContext>();
            Dictionary<int, string> itemUpGradeInfo = DBMgr.Instance.GetPublicInfoDict("AccountSkillLvl");
            foreach (int id in itemUpGradeInfo.Keys)
            {
                AccountSkillItemContext item = new AccountSkillItemContext();
                // The level-1 row of each skill supplies its slot icon; skill 3, for example,
                // reads row 3001.
                int confirIndex = id * 1000 + 1;
                item.icon = ImageLoad.Instance.NewSprite(accountSkillConfigs[confirIndex]["IconPath"]);
                item.lvl = itemUpGradeInfo[id].ToInt();
                item.id = id;
                item.canUp = item.lvl >= 100 ? false : true;
                items.Add(item);
            }
            // Sorts ascending by id, so accountSkill1 holds the lowest id.
            items.Sort(delegate(AccountSkillItemContext o1, AccountSkillItemContext o2) 
            {
                if (o2.id > o1.id)
                {
                    return -1;
                }
                else if (o2.id < o1.id)
                {
                    return 1;
                }
                return 0; 
            }); //按技能id排序
            // At least three saved skills are needed here; with fewer, the list indexer throws.
            context.accountSkill1 = items[0];
            context.accountSkill2 = items[1];
            context.accountSkill3 = items[2];

            // The detail view uses the row for the current level; selected skill 2 at level 5
            // reads row 2005. A selected id with no saved level throws from the dictionary
            // indexer.
            int lvl = itemUpGradeInfo[context.selectedId].ToInt();
            int configIndex = context.selectedId*1000 + lvl;
            var itemConfig = accountSkillConfigs[configIndex];
            // The icon, name, description and account level requirement come from the row keyed by
            // this row's Id column. The cost comes from the current-level row itself.
            var iconIndex = itemConfig["Id"].ToInt();
            var propertyAdd = Singleton<DBMgr>.Instance.GetConfigDic("PropertyAdd");
            context.accountSkillSelected = new AccountSkillSelectedContext();
            context.accountSkillSelected.icon = ImageLoad.Instance.NewSprite(accountSkillConfigs[iconIndex]["IconPath"]);
            context.accountSkillSelected.lvl = lvl;
            context.accountSkillSelected.name = propertyAdd[accountSkillConfigs[iconIndex]["PropId"].ToInt()]["Name"];
            // The Dec template from PropertyAdd is filled with PropValue through string.Format.
            context.accountSkillSelected.desc = string.Format(propertyAdd[accountSkillConfigs[iconIndex]["PropId"].ToInt()]["Dec"],accountSkillConfigs[iconIndex]["PropValue"]);
            context.accountSkillSelected.cost = itemConfig["Cost"].ToInt(); 
            context.accountSkillSelected.canUp = lvl >= 100 ? false : true;
            context.accountSkillSelected.id = context.selectedId;
            context.accountSkillSelected.needAccountLevel = accountSkillConfigs[iconIndex]["NeedAccountLevel"].ToInt();
            return context;
        }
        
        /// <summary>
        /// 获取属性加成
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetPropertyAdd()
        {
            Dictionary<int,float> propertyAdd = new Dictionary<int, float>();
            var accountSkillConfigs = DBMgr.Instance.GetConfigDic("AccountSkill");
            Dictionary<int, string> itemUpGradeInfo = DBMgr.Instance.GetPublicInfoDict("AccountSkillLvl");
            foreach (int typeId in itemUpGradeInfo.Keys)
            {
                // Each saved skill contributes its current-level row. When two skills share a
                // PropId, the one enumerated later overwrites the value instead of adding to it.
                var itemConfig = accountSkillConfigs[typeId * 1000 + itemUpGradeInfo[typeId].ToInt()];
                int propIndex = itemConfig["PropId"].ToInt();
                float value = itemConfig["PropValue"].ToFloat();
                propertyAdd[propIndex] = value;
            }
            return propertyAdd;
        }
        
        
    }
}
