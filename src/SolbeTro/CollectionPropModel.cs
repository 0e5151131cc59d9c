/*
 * Singleton lookup of per-id counts from the CollectionPropData config; Init must run before
 * GetCount.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class CollectionPropModel:Singleton<CollectionPropModel>
    {

        private Dictionary<int, Dictionary<string, string>> monsConfig;

        public void Init()
        {
            monsConfig = Singleton<DBMgr>.Instance.GetConfigDic("CollectionPropData");
        }

        public int GetCount(int id)
        {
            // Reads the Count column as text and converts it with ToInt; unknown ids throw.
            return monsConfig[id]["Count"].ToInt();
        }
    }
}
