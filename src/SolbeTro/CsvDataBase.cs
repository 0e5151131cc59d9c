/*
 * Loads a CSV text asset from Resources into a hashtable keyed by column name and row id, and
 * serves it through a lazily created singleton of the subclass. The first row is the header and
 * the first cell of each row is its id. GetProperty turns a column name and an id into the stored
 * text.
 */
using System.Collections;
using UnityEngine;

namespace SolbeTro
{
    public class CsvDataBase<T> where T : new()
    {
        private static T instance = default(T);
        protected Hashtable DataTable;
        private int DataRow;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    // For a class type default(T) is null, so this creates one T, and its
                    // constructor loads the data.
                    instance = default(T) == null ? new T() : default(T);
                }
                return instance;
            }
        }

        protected void InitData(string fileName)
        {
            DataTable = new Hashtable();

            TextAsset binAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;

            // 行分隔
            string[] ll = binAsset.text.Split(new char[] { '\r' });

            // Lines are split on '\r' only, so with CRLF endings each later line starts with '\n';
            // the id is trimmed below, but the other cells are stored as read.
            string[][] map = new string[ll.Length][];

            for (int i = 0; i < ll.Length; ++i)
            {
                map[i] = ll[i].Split(new char[] { ',' });
            }


            int rowCnt = map.Length;	//行数
            int colCnt = map[0].Length;	//列数
            // Counts the data rows without the header, and each skipped blank line lowers it. For
            // example, "h\r\na\r\nb\r\nc\r\n" splits into five pieces, the last being "\n", so
            // DataRow ends at 3.
            DataRow = rowCnt - 1;

            // map[i]表示第i行,表头约定为属性名
            for (int i = 1; i < rowCnt; ++i)
            {
                string strID = map[i][0];
                // After the split, blank lines show up as "\n" or "".
                if (strID == "\n" || strID == string.Empty)
                {
                    //去除空行
                    --DataRow;
                    continue;
                }
                strID = map[i][0].Trim();
                for (int j = 1; j < colCnt; ++j)
                {
                    // The key is header + "_" + id, so column Hp and id 7 give "Hp_7". Every data
                    // row needs as many cells as the header, and a repeated id makes Add throw.
                    DataTable.Add(map[0][j] + "_" + strID, map[i][j]);
                }
            }
        }

        public int GetDataRow()
        {
            return DataRow;
        }

        protected virtual string GetProperty(string name, int id)
        {
            return GetProperty(name, id.ToString());
        }

        protected virtual string GetProperty(string name, string id)
        {
            string key = name + "_" + id;
            // A missing key gives an empty string, not null.
            return DataTable.ContainsKey(key) ? DataTable[key].ToString() : string.Empty;
        }

        // 只为了初始化数据
        public void JustInit()
        {

        }
    }
}
