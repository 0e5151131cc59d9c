/*
 * Reads item settings from the PropConfigData table by numeric id: name and type as text, and
 * duration plus score, coin, kill-score, HP and MP bonuses as floats.
 */
using UnityEngine;

namespace SolbeTro
{
    public class PropConfigData : CsvDataBase<PropConfigData>
    {
        public PropConfigData()
        {
            InitData("Data/RunSceneConfig/PropConfigData");
        }

        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/PropConfigData");
        }

        public string GetName(int id)
        {
            return GetProperty("Name", id);
        }

        public string GetType(int id)
        {
            return GetProperty("Type", id);
        }

        /// <summary>
        /// Parses the same way as GetFloat: an empty or non-numeric cell gives 0 instead of
        /// throwing.
        /// </summary>
        public float GetTime(int id)
        {
            var str = GetProperty("Time", id);
            float timeValue;
            if (float.TryParse(str, out timeValue))
            {
                return timeValue;
            }
            return 0f;
        }

        /// <summary>
        /// Shared by the Add getters; any cell TryParse rejects, including an empty one, reads as
        /// 0, so a blank bonus counts as no bonus.
        /// </summary>
        private float GetFloat(string name, int id)
        {
            var str = GetProperty(name, id);
            float value;
            if (float.TryParse(str, out value))
            {
                return value;
            }
            return 0f;
        }

        public float GetAddScore(int id)
        {
            return GetFloat("AddScore", id);
        }

        public float GetAddCoin(int id)
        {
            return GetFloat("AddCoin", id);
        }

        public float GetAddKillScore(int id)
        {
            return GetFloat("AddKillScore", id);
        }

        public float GetAddHp(int id)
        {
            return GetFloat("AddHp", id);
        }

        public float GetAddMp(int id)
        {
            return GetFloat("AddMp", id);
        }
    }
}
