/*
 * Builds the open prop list for its screen and computes the stat bonuses of props in use.
 * GetContext joins each OpenProp config row with item icons, saved selected state and owned
 * counts, sorts by id, and either fills ContextMgr.Instance.OpenProp.Items or updates its entries
 * in place. GetPropertyAdd maps PropId to value for active props, with PropId 34 routed to the
 * chosen MysteryToneUp entry. AddItem adds to owned counts keyed by config Id.
 */
using System;
using System.Collections.Generic;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    public class OpenPropModel : Singleton<OpenPropModel>
    {
        public void Init()
        {
            GetContext();
        }

        public void GetContext()
        {
            // Saved dictionaries are indexed by config Id, so every config row needs an entry in
            // OpenPropUISelectedState and OpenPropCount.
            var configData = DBMgr.Instance.GetConfigDic("OpenProp");
            var list = new List<OpenPropItemContext>();
            var propState = DBMgr.Instance.GetPublicInfoDict("OpenPropUISelectedState");
            var achiveListState = DBMgr.Instance.GetPublicInfoDict("OpenPropCount");

            foreach (var values in configData.Values)
            {
                var o = new OpenPropItemContext();
                var id = ExtensionTool.ToInt(values["Id"]);
                var itemId = ExtensionTool.ToInt(configData[id]["IconItemId"]);
                var costType = ExtensionTool.ToInt(configData[id]["CostType"]);

                o.icon = ImageLoad.Instance.NewSprite(ConfigData.Instance.ItemConfig[itemId]["Icon"]);
                o.costIcon = ImageLoad.Instance.NewSprite(ConfigData.Instance.ItemConfig[costType]["Icon"]);
                o.costCount = ExtensionTool.ToInt(configData[id]["CostCount"]);
                o.isSelected = ExtensionTool.ToBool(propState[id]);
                o.desc = configData[id]["Desc"];
                o.ownCount = ExtensionTool.ToInt(achiveListState[id]);
                o.id = id;
                o.costType = costType;
                // The toggle only shows for props with a nonzero owned count.
                o.isShowToggle = o.ownCount == 0 ? false : true;
                var trait = ExtensionTool.ToInt(ConfigData.Instance.ItemConfig[itemId]["Trait"]);
                // Trait 0 uses box06 and any other trait uses trait + 1, e.g. trait 2 gives
                // Dress/box03.
                o.backGround = ImageLoad.Instance.NewSprite("Dress/box0" + (trait == 0 ? 6: trait + 1));

                // An owned prop with id 1 shows the name of the chosen MysteryToneUp entry in red
                // instead of its description; -1 means none is chosen.
                if (id == 1 && o.ownCount > 0)
                {
                    var mysteryToneUpId = ExtensionTool.ToInt(DBMgr.Instance.GetGameInfo("MysteryToneUpUseId"));

                    if (mysteryToneUpId != -1)
                    {
                        o.desc = $"<color=#ff0000>{DBMgr.Instance.GetConfigDic("MysteryToneUp")[mysteryToneUpId]["Name"]}</color>";
                    }
                }

                list.Add(o);
            }
            // Ascending by id, so list positions line up with the existing Items on later calls.
            list.Sort((o1, o2) =>
            {
                if (o2.id > o1.id)
                {
                    return -1;
                }
                if (o2.id < o1.id)
                {
                    return 1;
                }
                return 0;
            });

            if (ContextMgr.Instance.OpenProp.Items.Count == 0)
            {
                ContextMgr.Instance.OpenProp.Items.Clear();
                foreach (var item in list)
                {
                    ContextMgr.Instance.OpenProp.Items.Add(item);
                }
            }
            else
            {
                // Later calls update existing entries by index instead of rebuilding, so Items
                // must hold at least as many entries, in the same id order.
                for (var i=0;i< list.Count;i++)
                {
                    var old = list[i];
                    OpenPropItemContext.Replace(ContextMgr.Instance.OpenProp.Items[i],old);
                }
            }
        }

        public Dictionary<int, float> GetPropertyAdd()
        {
            var result = new Dictionary<int, float>();
            var achiveListState = DBMgr.Instance.GetPublicInfoDict("OpenPropGameUsingState");
            var self = DBMgr.Instance.GetConfigDic("OpenProp");

            // Only entries saved as true count. Values are set, not summed: two active props with
            // the same PropId leave the one met last in key order.
            foreach (var i in achiveListState.Keys)
            {
                var isUsing = ExtensionTool.ToBool(achiveListState[i]);

                if (isUsing)
                {
                    var propId = ExtensionTool.ToInt(self[i]["PropId"]);
                    var propValue = StringExt.ToFloat(self[i]["PropValue"]);

                    // PropId 34 takes its PropId and value from the MysteryToneUp entry instead of
                    // this row, and adds nothing when none is chosen.
                    if (propId == 34)
                    {
                        DealWithMysteryToneUpPropertyAdd(result);
                    }
                    else
                    {
                        result[propId] = propValue;
                    }
                }
            }

            return result;
        }

        private void DealWithMysteryToneUpPropertyAdd(Dictionary<int, float> result)
        {
            var selfConfig = DBMgr.Instance.GetConfigDic("MysteryToneUp");
            var mysteryToneUpUseId = ExtensionTool.ToInt(DBMgr.Instance.GetGameInfo("MysteryToneUpUseId"));

            if (mysteryToneUpUseId == -1)
            {
                return;
            }
            Debug.LogWarning(mysteryToneUpUseId);
            var selfConfigIndex = selfConfig[mysteryToneUpUseId];
            var propId = ExtensionTool.ToInt(selfConfigIndex["PropId"]);
            var propValue = StringExt.ToFloat(selfConfigIndex["PropValue"]);
            result[propId] = propValue;
        }

        public void AddItem(int ItemId, int count)
        {
            var configData = DBMgr.Instance.GetConfigDic("OpenProp");
            foreach (var self in configData.Values)
            {
                var itemIdTwo = ExtensionTool.ToInt(self["ItemId"]);

                // Only the first config row with a matching ItemId is updated; an unmatched ItemId
                // changes nothing.
                if (itemIdTwo == ItemId)
                {
                    var id = ExtensionTool.ToInt(self["Id"]);
                    var temp = ExtensionTool.ToInt(DBMgr.Instance.GetPublicInfoDict("OpenPropCount")[id]);
                    temp += count;
                    DBMgr.Instance.SavePublicInfo("OpenPropCount", id, temp.ToString());
                    return;
                }
            }
        }
    }
}
