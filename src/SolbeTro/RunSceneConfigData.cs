/*
 * Reads run-speed settings from the RunSceneConfigData table: starting, maximum and dash speeds as
 * floats, and the distance threshold and speed step as integers.
 */
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class RunSceneConfigData : CsvDataBase<RunSceneConfigData>
    {
        public RunSceneConfigData()
        {
            InitData("Data/RunSceneConfig/RunSceneConfigData");
        }

        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/RunSceneConfigData");
        }

        /// <summary>
        /// Rows here are keyed by a string id, unlike the other tables, and cell text is converted
        /// through the ToFloat and ToInt extensions.
        /// </summary>
        public float GetOrigRunSpeed(string id)
        {
            return GetProperty("OrigRunSpeed", id).ToFloat();
        }

        public float GetMaxRunSpeed(string id)
        {
            return GetProperty("MaxRunSpeed", id).ToFloat();
        }

        public float GetDashSpeed(string id)
        {
            return GetProperty("DashSpeed", id).ToFloat();
        }

        public int GetMinDistanceNotAdd(string id)
        {
            return GetProperty("MinDistanceNotAdd", id).ToInt();
        }

        public int GetEachAddSpeed(string id)
        {
            return GetProperty("EachAddSpeed", id).ToInt();
        }
    }
}
