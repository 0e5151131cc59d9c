/*
 * Exposes the Content and Note columns of the RoadGroupData table by numeric id; RefreshData
 * reloads the same table path the constructor uses.
 */
using UnityEngine;

namespace SolbeTro
{
    public class RoadGroupData : CsvDataBase<RoadGroupData>
    {
        public RoadGroupData()
        {
            InitData("Data/RunSceneConfig/RoadGroupData");
        }

        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/RoadGroupData");
        }

        public string GetContent(int Id)
        {
            return GetProperty("Content", Id);
        }

        public string GetNote(int Id)
        {
            return GetProperty("Note", Id);
        }
    }
}
