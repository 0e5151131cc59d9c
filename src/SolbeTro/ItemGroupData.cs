/*
 * Exposes the Content column of the ItemGroupData table (the items of a group) by numeric id.
 */
namespace SolbeTro
{
    public class ItemGroupData : CsvDataBase<ItemGroupData>
    {
        public ItemGroupData()
        {
            InitData("Data/RunSceneConfig/ItemGroupData");
        }

        public string GetContent(int Id)
        {
            return GetProperty("Content", Id);
        }
    }
}
