/*
 * Singleton that caches the "MonsterData" config table from DBMgr and reads a monster's attack or
 * score by numeric id; Init must run before either getter is called.
 */
using System.Collections.Generic;
using CustomET;
using UnityEngine;
namespace SolbeTro
{
    public class MonsterModel:Singleton<MonsterModel>
    {
        Dictionary<int, Dictionary<string, string>> monsConfig;
        public void Init()
        {
            monsConfig = Singleton<DBMgr>.Instance.GetConfigDic("MonsterData");
        }
        public int GetMonsAtk(int id)
        {
            return monsConfig[id]["Att"].ToInt();
        }
        /// <summary>
        /// Looks up the row by id and parses its "Score" column. An id missing from the table
        /// throws in the dictionary lookup.
        /// </summary>
        public int GetMonsScore(int id)
        {
            return monsConfig[id]["Score"].ToInt();
        }
        /// <summary>
        /// Boss = 5 is the id MonsterBossObs passes to GetMonsScore.
        /// </summary>
        public enum MonsterType
        {
            SLM=1,
            FlyingSLM=2,
            SmallCactus=3,
            LargeCactus=4,
            Boss=5
        }
    }
}
