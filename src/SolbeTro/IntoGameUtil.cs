/*
 * Prepares saved state when a fight starts. DealWithIntoGame selects a usable role and then
 * updates the scene-prop records and the treasure-hunt counter according to
 * GlobalVarMgr.CurFightType.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    public class IntoGameUtil
    {
        /// <summary>
        /// Selects the usable role first, then runs the per-mode handlers in a fixed order.
        /// </summary>
        public static void DealWithIntoGame()
        {
            Singleton<RoleModel>.Instance.SelectUsableRole();
            //打开场景道具
            DealWithOpenProps();
            //无尽进来的处理
            DealWithIntoWuJin();
            //闯关进来的处理
            DealWithIntoChuangGuan();
            //寻宝进来的处理
            DealWithIntoFindGem();
        }

        //处理道具
        private static void DealWithOpenProps()
        {
            //主界面只是表示玩家选择，因此要去除影响
            if (GlobalVarMgr.CurFightType != FightType.common)
            {
                Dictionary<int, string> dict = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropCount");
                Dictionary<int, string> dictSelectState = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropUISelectedState");
                Dictionary<int, string> dictUsingState = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropGameUsingState");
                
                // Iterates the ids in the using-state dictionary. Each of those ids must also be a
                // key in the count and selected dictionaries, or the indexer throws.
                foreach (int id in dictUsingState.Keys)
                {
                    bool isUsing = dictUsingState[id].ToBool();
                    bool isSelected = dictSelectState[id].ToBool();
                    int count = dict[id].ToInt();

                    //如果选中了并且数量不为0,并且ui状态下为开启（且上一次不在使用）
                    if (count > 0 && isSelected)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropCount", id, (count - 1).ToString());

                        if (!isUsing)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", id, "true".ToString());
                        }
                    }
                    else
                    {
                        if (isUsing)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", id, "false".ToString());
                        }
                    }
                }
            }
            else
            {
                Dictionary<int, string> dictUsingState = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropGameUsingState");

                foreach (int id in dictUsingState.Keys)
                {
                    bool isUsing = dictUsingState[id].ToBool();
                    if (isUsing)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", id, "false".ToString());
                    }
                }
            }
        }

        //进入对应入口的处理
        private static void DealWithIntoChuangGuan()
        {
        }

        private static void DealWithIntoWuJin()
        {
        }

        //进入对应入口的处理
        private static void DealWithIntoFindGem()
        {
            // Each entry into a findGem fight adds one to the saved FindGemCurCount; for example,
            // 4 becomes 5.
            if (GlobalVarMgr.CurFightType == FightType.findGem)
            {
                int i = Singleton<DBMgr>.Instance.GetGameInfo("FindGemCurCount").ToInt();
                Singleton<DBMgr>.Instance.SaveGameInfo("FindGemCurCount", (i + 1).ToString());
            }
        }

    }
}
