/*
 * Exposes the Content and Note columns of the SectionData table by numeric id; RefreshData reloads
 * the table from the constructor's path.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SectionData : CsvDataBase<SectionData>
    {
        public SectionData()
        {
            InitData("Data/RunSceneConfig/SectionData");
        }

        public void RefreshData()
        {
            InitData("Data/RunSceneConfig/SectionData");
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
