/*
 * Reads item duration, score, HP, MP and gold values from the PropData table by id.
 */
using UnityEngine;

namespace SolbeTro
{
    public class PropData : CsvDataBase<PropData>
    {
        public PropData()
        {
            InitData("Data/RunSceneConfig/PropData");
        }
    
        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/PropData");
        }
        /// <summary>
        /// Unlike PropConfigData, these getters use Parse, so an empty or non-numeric cell throws
        /// instead of reading as 0.
        /// </summary>
        public float GetTime(int Id)
        {
			return float.Parse(GetProperty("Time", Id)); 
        }

		public int GetScore(int Id)
		{
			return int.Parse(GetProperty("GetScore", Id)); 
		}

		public int GetHp(int Id)
		{
			return int.Parse(GetProperty("GetHp", Id)); 
		}

		public int GetMp(int Id)
		{
			return int.Parse(GetProperty("GetMp", Id)); 
		}

		public int GetGold(int Id)
		{
			return int.Parse(GetProperty("GetGold", Id)); 
		}

    }
}
