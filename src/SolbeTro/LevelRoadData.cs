/*
 * Answers per-level queries from the LevelRoadData table, mainly turning a level's Content column
 * into a list of section ids. Normal levels list ids separated by '|'. The find-gem form uses
 * groups separated by '@', each written count:ids. Section ids are picked at random from each
 * group's '|'-separated choices.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    public class LevelRoadData : CsvDataBase<LevelRoadData>
    {
        public LevelRoadData()
        {
            InitData("Data/RunSceneConfig/LevelRoadData");
        }

        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/LevelRoadData");
        }

        public string GetContent(int Id)
        {
            return GetProperty("Content", Id);
        }

        public List<string> GetSectionIDList(int levelID, bool isFindGem = false, bool isFindGemFirst = false)
        {
            string content = GetContent(levelID);
            List<string> sectionIDList = new List<string>(); ;
            // A level whose Content is empty yields an empty list rather than an error.
            if (content == string.Empty)
            {
                return sectionIDList;
            }

            if (isFindGem)
            {
                DealWithFindGemContent(content, sectionIDList, isFindGemFirst);
            }
            else
            {
                // Plain mode keeps order and duplicates: 3|5|3 gives [3, 5, 3].
                string[] ss = content.Split('|');
                for (int i = 0; i < ss.Length; i++)
                {
                    sectionIDList.Add(ss[i]);
                }
            }

            return sectionIDList;
        }

        public string GetEnvType(int Id)
        {
            return GetProperty("EnvType", Id);
        }

        public string GetBgType(int Id)
        {
            return GetProperty("BgType", Id);
        }

        /// <summary>
        /// With isFindGemFirst, every group contributes; otherwise only the first group whose count
        /// is -1 contributes, and the loop stops there. For example, 2:4|5@-1:8|9 gives two picks
        /// from 4 and 5, then three from 8 and 9, when isFindGemFirst is true, and only the three
        /// from 8 and 9 otherwise.
        /// </summary>
        private void DealWithFindGemContent(string content, List<string> sectionIDList, bool isFindGemFirst)
        {
            string[] arrays = content.Split('@');
            foreach (var temp in arrays)
            {
                var array = temp.Split(':');
                var randomTemp = array[0].ToInt();
                if (isFindGemFirst)
                {
                    AddSectionIds(randomTemp, array[1], sectionIDList);
                }
                else
                {
                    if (randomTemp == -1)
                    {
                        AddSectionIds(randomTemp, array[1], sectionIDList);
                        break;
                    }
                }
            }
        }

        private void AddSectionIds(int randomTimes, string content, List<string> sectionIDList)
        {
            // A count of -1 means three picks. Random.Range with int arguments excludes its upper
            // bound, so every index is valid, and the same id can be picked more than once.
            randomTimes = randomTimes == -1 ? 3 : randomTimes;
            for (var i = 0; i < randomTimes; i++)
            {
                var sectionIDs = content.Split('|');
                var random = Random.Range(0, sectionIDs.Length);
                sectionIDList.Add(sectionIDs[random]);
            }
        }
    }
}
