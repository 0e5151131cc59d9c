/*
 * Keeps the list of outfit pieces, built by joining the dress config with the item config and the
 * saved user table. It answers which pieces a role wears and what stat bonuses they give. Every
 * write of level or piece count to the save store is followed by InitAllDress, so DressList is
 * rebuilt from the saved data. Several lookups index DressList by a dress Id minus 1, so they
 * depend on config rows being in Id order starting at 1.
 */
using System;
using System.Collections.Generic;

using CustomET;
namespace SolbeTro
{
    public class DressModel : Singleton<DressModel>
    {
        public List<DressInfo> DressList = new List<DressInfo>();

        public DressModel()
        {
        }

        public void Init()
        {
            InitAllDress();
        }

        public void InitContext()
        {
            ContextMgr.Instance.Dress.UpdateDressList(1);
        }

        public void InitAllDress()
        {
            // The user table is keyed by dress Id and the item config by item Id.
            Dictionary<int, Dictionary<string, string>> dicUser = Singleton<DBMgr>.Instance.GetUserDic("DressList");
            Dictionary<int, Dictionary<string, string>> dicItem = Singleton<ConfigData>.Instance.ItemConfig;
            List<Dictionary<string, string>> listDress = Singleton<ConfigData>.Instance.DressConfig;
            // The list is rebuilt with new objects, so DressInfo references taken earlier no
            // longer reflect later saves.
            DressList.Clear();
            for (int i = 0; i < listDress.Count; ++i)
            {
                DressInfo model = new DressInfo();
                int id = listDress[i]["Id"].ToInt();
                model.Id = id;
                // Name, icon, model and trait come from the item config row for this dress's
                // ItemId; a missing key throws.
                model.name = dicItem[listDress[i]["ItemId"].ToInt()]["Name"];
                model.icon = dicItem[listDress[i]["ItemId"].ToInt()]["Icon"];
                model.model = dicItem[listDress[i]["ItemId"].ToInt()]["Model"];
                model.trait = dicItem[listDress[i]["ItemId"].ToInt()]["Trait"].ToInt();

                model.partType = listDress[i]["PartType"].ToInt();
                model.type = listDress[i]["Type"].ToInt();
                model.itemId = listDress[i]["ItemId"].ToInt();
                model.propType = listDress[i]["PropType"].ToInt();
                model.propInit = listDress[i]["PropInit"].ToFloat();
                model.propUpgrade = listDress[i]["PropUpgrade"].ToFloat();

                //save
                model.level = dicUser[id]["Level"].ToInt();
                // Level and piece count come from the saved row for this dress Id; a dress without
                // a saved row throws.
                model.pieceCount = dicUser[id]["PieceCount"].ToInt();

                DressList.Add(model);
            }
        }

        // 网格中点击装备
        public List<DressInfo> GetDressByPart(int part)
        {
            // Keeps config order, which sets the order of the grid.
            List<DressInfo> list = new List<DressInfo>();
            for (int i = 0; i < DressList.Count; ++i)
            {
                if (DressList[i].partType == part)
                {
                    list.Add(DressList[i]);
                }
            }
            return list;
        }

        // 展板选中
        public List<DressInfo> GetWearDress(int id)
        {
            List<DressInfo> list = new List<DressInfo>();
            // The role's RoleDress strings are dress Ids, and the role sits at index id-1. "0"
            // marks an empty slot and is skipped, and Id n maps to DressList[n-1].
            List<string> strList = RoleModel.Instance.RoleList[id - 1].RoleDress;
            for (int i = 0; i < strList.Count; ++i)
            {
                if (strList[i].ToInt() == 0) { continue; }
                list.Add(DressList[strList[i].ToInt() - 1]);
            }

            return list;
        }

        public Dictionary<int, float> GetPropertyAdd()
        {
            Dictionary<int, float> result = new Dictionary<int, float>();
            List<DressInfo> list = GetWearDress(RoleModel.Instance.CurRoleId);
            for (int i = 0; i < list.Count; ++i)
            {
                DressInfo info = list[i];
                if (result.ContainsKey(info.propType))
                {
                    // Bonus is propInit + (level-1) * propUpgrade. For example, init 5, upgrade 2
                    // and level 3 give 9, and pieces sharing a propType add together.
                    result[info.propType] += (info.propInit + (info.level - 1) * info.propUpgrade);
                }
                else
                {
                    result.Add(info.propType, (info.propInit + (info.level - 1) * info.propUpgrade));
                }
            }
            // The UI context's suit type doubles as a prop key and adds a flat 1 to it.
            int suitType = ContextMgr.Instance.Dress.SuitType;
            if (suitType > 0)
            {
                if (result.ContainsKey(suitType))
                {
                    result[suitType] += 1;
                }
                else
                {
                    result.Add(suitType, 1);
                }
            }
            return result;
        }

        public bool HaveTypeDress(int partType)
        {
            // True when the current role wears at least one piece of the given part.
            List<DressInfo> list = GetWearDress(RoleModel.Instance.CurRoleId);
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].partType == partType)
                {
                    return true;
                }
            }
            return false;
        }

        // 返回装备穿戴的三件
        public void BackDressWears()
        {
            // Restores the current role's worn list from the saved '|'-separated entry at index
            // id-1, dropping unsaved changes, then dispatches "changeDress" with the role id.
            List<string> strList = Singleton<DBMgr>.Instance.GetPublicInfo("RoleDress");
            int id = RoleModel.Instance.CurRoleId;

            RoleModel.Instance.RoleList[id - 1].RoleDress = new List<string>(strList[id - 1].Split('|'));

            EventDispatcher.Instance.Dispatch("changeDress", id);
        }

        public int NeedXPiece(int trait, int count)
        {
            Dictionary<int, string> TraitToPiece = Singleton<ConfigData>.Instance.TraitToPiece;
            // Twice the ItemToXPiece rate. For example, a table value "3" with count 2 gives 12
            // here and 6 there.
            int xPiece = TraitToPiece[trait].ToInt() * 2;
            return count * xPiece;
        }

        public int ItemToXPiece(int trait, int count)
        {
            Dictionary<int, string> TraitToPiece = Singleton<ConfigData>.Instance.TraitToPiece;
            int xPiece = TraitToPiece[trait].ToInt();
            return count * xPiece;
        }

        public void SaveDressLevel(DressItemContext context, int payPiece)
        {
            // pay
            ItemUtil.Add(1, -context.payGold);
            // Gold is paid as a negative add to item 1, then pieces are paid and saved before the
            // level is raised.
            context.pieceCount = context.pieceCount - payPiece;
            Singleton<DBMgr>.Instance.SaveValue("DressList", "PieceCount", context.Id, context.pieceCount.ToString());
            // add
            Singleton<DBMgr>.Instance.SaveValue("DressList", "Level", context.Id, (++context.Level).ToString());

            // Rebuilds from saved data and pushes the fresh entry, found by Id-1, to the UI
            // context.
            InitAllDress();
            ContextMgr.Instance.Dress.UpdateCurDress(DressList[context.Id - 1]);

            // A level of 1 after the increment means the piece was just unlocked; any higher level
            // counts as an upgrade.
            if (context.Level == 1)
            {
                AchievementCheckManager.Instance.Check(AchievementType.JieSuoZhuangBan, 1);
            }
            else
            {
                AchievementCheckManager.Instance.Check(EveryDayTaskType.ShengJiZhuangBan, 1);
            }
        }
        public void SaveDress(int itemId)
        {
            for (int i = 0; i < DressList.Count; ++i)
            {
                DressInfo info = DressList[i];
				if (info.itemId == itemId) 
				{
                    // Level 0 means the piece isn't owned yet, so saving level 1 unlocks it. The
                    // find window opens only in the UI scene after the guide is over. An owned
                    // piece instead grants item 110000 at its trait's rate and opens the change
                    // window.
                    if (info.level == 0) //not
                    {
                        Singleton<DBMgr>.Instance.SaveValue("DressList", "Level", info.Id, "1");
                        //dress ui
                        if (GlobalVarMgr.loadingSceneType == LoadingType.type_UIScene && GuideControl.Instance.GetIsGuideOver())
                        {
                            MonoSingletonBase<WinManager>.Instance.OpenWin(WinID.WinID_DressFind, itemId);
                        }
                    }
                    else //have
                    {
                        ItemUtil.Add(110000, ItemToXPiece(info.trait, 1));
                        MonoSingletonBase<WinManager>.Instance.OpenWin(WinID.WinID_DressChange, itemId);
                    }
                    // Only the first piece with a matching itemId is handled.
                    break;
				}
			}
            InitAllDress();
        }
        
        public void SaveDressPiece(int itemId, int count)
        {
            DressInfo info = null;
            // Example: itemId 100123 gives 123, which is then matched against each piece's itemId.
            int trueItemId = itemId % 100000;
            for (int i = 0; i < DressList.Count; ++i)
            {
                if (DressList[i].itemId == trueItemId)
                {
                    info = DressList[i];
                    break;
                }
            }
            // If no piece matches, info is still null and this line throws.
            info.pieceCount = info.pieceCount + count;
            Singleton<DBMgr>.Instance.SaveValue("DressList", "PieceCount", info.Id, info.pieceCount.ToString());

            InitAllDress();
        }
    }
    
}
