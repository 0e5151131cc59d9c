/*
 * Reads and writes two SQLite databases through SQLiteHelper: a config one and a user one. Every
 * public call first runs Init, which opens both only once; Close drops both and clears the flag so
 * the next call reopens them. Whole tables come back as rows mapping column names to strings,
 * either in read order or keyed by the first column, and single columns come back keyed by Id.
 * Writes are UpdateValues calls with one column, one value and a three-part condition.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using CustomET;

namespace SolbeTro
{
    // 数据库管理类
    public class DBMgr : Singleton<DBMgr>
    {
        /// <summary>
        /// Guards Init so the connections open only once until Close.
        /// </summary>
        private bool isOpen = false;
        private SQLiteHelper SqlConfig = null;            // 配置表SQLite
        private SQLiteHelper SqlUser = null;              // 用户数据表SQLite

        public void Init()
        {
            if (isOpen) return;

            // 初始化数据库
            SqlConfig = new SQLiteHelper(ConstInfo.DBConfig);
            SqlUser = new SQLiteHelper(ConstInfo.DBUser);

            isOpen = true;
        }

        // 获取某个配置表整张表并转化为dict 
        public Dictionary<int, Dictionary<string, string>> GetConfigDic(string name)
        {
            // Passed by ref, so sql aliases the field. A helper created by Init inside GetTabDic
            // is then seen through sql even on the first call, when the field is still null.
            return GetTabDic(ref SqlConfig, name);
        }

        // 获取某个用户表整张表并转化为dict 
        public Dictionary<int, Dictionary<string, string>> GetUserDic(string name)
        {
            return GetTabDic(ref SqlUser, name);
        }

        // 获取某个配置表整张表并转化为数组
        public List<Dictionary<string, string>> GetConfigList(string name)
        {
            return GetTabList(ref SqlConfig, name);
        }

        // 获取某个用户表整张表并转化为数组
        public List<Dictionary<string, string>> GetUserList(string name)
        {
            return GetTabList(ref SqlUser, name);
        }

        /// <summary>
        /// Keeps rows in reader order; every value is read with GetString and stored under its
        /// column name.
        /// </summary>
        private List<Dictionary<string, string>> GetTabList(ref SQLiteHelper sql, string name)
        {
            Init();
            List<Dictionary<string, string>> ret = new List<Dictionary<string, string>>();

            SqliteDataReader reader = sql.ReadFullTable(name);

            List<string> headers = new List<string>();
            int columnCnt = reader.FieldCount;
            for (int j = 0; j < columnCnt; ++j)
            {
                // Column names are read once from the reader; two columns with the same name would
                // make Add throw.
                headers.Add(reader.GetName(j));
            }
            while (reader.Read())
            {
                Dictionary<string, string> curRow = new Dictionary<string, string>();
                for (int j = 0; j < columnCnt; ++j)
                {
                    curRow.Add(headers[j], reader.GetString(j));
                }
                ret.Add(curRow);
            }
            reader.Close();

            return ret;
        }

        private Dictionary<int, Dictionary<string, string>> GetTabDic(ref SQLiteHelper sql, string name)
        {
            Init();

            Dictionary<int, Dictionary<string, string>> ret = new Dictionary<int, Dictionary<string, string>>();

            SqliteDataReader reader = sql.ReadFullTable(name);

            List<string> headers = new List<string>();
            int columnCnt = reader.FieldCount;
            for (int j = 0; j < columnCnt; ++j)
            {
                headers.Add(reader.GetName(j));
            }
            while (reader.Read())
            {
                Dictionary<string, string> curRow = new Dictionary<string, string>();
                for (int j = 0; j < columnCnt; ++j)
                {
                    curRow.Add(headers[j], reader.GetString(j));
                }
                // Rows are keyed by the first column parsed with ToInt, so that column must hold
                // unique ids, and a repeat makes Add throw. A row whose first cell is "3" is
                // stored at ret[3], and its dictionary still includes that first column.
                ret.Add(reader.GetString(0).ToInt(), curRow);
            }
            reader.Close();

            return ret;
        }

        // 获取整个列，返回一个字典
        public Dictionary<int, string> GetColumnDic(string tabName, string colName)
        {
            Init();
            // Reads Id and one column; rows with an empty value are skipped, and a repeated Id
            // keeps the last value read.
            SqliteDataReader reader = SqlConfig.ReadColumnTable(tabName, "Id", colName);
            Dictionary<int, string> ret = new Dictionary<int, string>();
            while (reader.Read())
            {
                if (string.IsNullOrEmpty(reader.GetString(1)))
                    continue;
                ret[reader.GetString(0).ToInt()] = reader.GetString(1);
            }
            reader.Close();
            return ret;
        }

        /// <summary>
        /// Same as GetColumnDic, but on the user database.
        /// </summary>
        public Dictionary<int, string> GetUserColumnDic(string tabName, string colName)
        {
            Init();
            SqliteDataReader reader = SqlUser.ReadColumnTable(tabName, "Id", colName);
            Dictionary<int, string> ret = new Dictionary<int, string>();
            while (reader.Read())
            {
                if (string.IsNullOrEmpty(reader.GetString(1)))
                    continue;
                ret[reader.GetString(0).ToInt()] = reader.GetString(1);
            }
            reader.Close();
            return ret;
        }

        // 插入数据
        public void InsertValues(string TabName, string[] Values)
        {
            Init();
            // Goes to the config database, as DeleteValuesById does.
            SqlConfig.InsertValues(TabName, Values);
        }

        // 删除数据
        public void DeleteValuesById(string TabName, int Id)
        {
            Init();
            // Deletes rows where Id equals the given id, passed as column, operator and value
            // arrays for an AND condition.
            SqlConfig.DeleteValuesAND(TabName, new string[] { "Id" }, new string[] { "=" }, new string[] { Id.ToString() });
        }

        // 存储一个玩家ID指定属性的数值
        public void SaveValue(string TabName, string colName, int id, string value)
        {
            Init();
            // Sets colName to value in the user database where Id equals id.
            SqlUser.UpdateValues(TabName, 
                new string[] { colName }, new string[] { value }, 
                " Id", " = ", id.ToString());
        }

        // 存储一个玩家某条件的属性值
        public void SaveValueByCondition(string TabName, string colName, string key,string cond,int condV, string value)
        {
            Init();
            // The condition is built from key, cond and condV with spaces added: key "Lv", cond
            // ">" and condV 5 give " Lv", " > " and "5".
            SqlUser.UpdateValues(TabName,
                new string[] { colName }, new string[] { value },
                " " + key,
                " " + cond + " ", condV.ToString());
        }

        // 存储一个配置中的值
        public void SaveConfigValue(string TabName, string colName, int id, string value)
        {
            Init();
            SqlConfig.UpdateValues(TabName, new string[] { colName }, new string[] { value }, " Id", " = ", id.ToString());
        }

        // 获取一个玩家的所有公开信息
        public Dictionary<int, string> GetPublicInfoDict(string colName)
        {
            Init();
            // Same as GetUserColumnDic, fixed to the PublicInfoList table.
            SqliteDataReader reader = SqlUser.ReadColumnTable("PublicInfoList", "Id", colName);
            Dictionary<int, string> ret = new Dictionary<int, string>();
            while (reader.Read())
            {
                if (string.IsNullOrEmpty(reader.GetString(1)))
                    continue;
                ret[reader.GetString(0).ToInt()] = reader.GetString(1);
            }
            reader.Close();
            return ret;
        }

        // 获取一个玩家的所有公开信息
        public List<string> GetPublicInfo(string colName)
        {
            Init();
            // Single-column read, so the value sits at index 0; empty values are skipped and order
            // follows the reader.
            SqliteDataReader reader = SqlUser.ReadColumnTable("PublicInfoList", colName);
            List<string> ret = new List<string>();
            while (reader.Read())
            {
                if (string.IsNullOrEmpty(reader.GetString(0)))
                    continue;
                ret.Add(reader.GetString(0));
            }
            reader.Close();
            return ret;
        }

        // 存储一个玩家的所有公开信息
        public void SavePublicInfo(string colName, int id, string value)
        {
            Init();
            SqlUser.UpdateValues("PublicInfoList", new string[] { colName }, new string[] { value }, " Id", " = ", id.ToString());
        }

        public string GetGameInfo(string infoName)
        {
            // Reads the first row of GameInfo through the shared DBMgr instance; an empty table
            // throws on [0], and an unknown infoName throws on the lookup.
            Dictionary<string, string> row = Singleton<DBMgr>.Instance.GetUserList("GameInfo")[0];
            return row[infoName];
        }

        public void SaveGameInfo(string colName, string value)
        {
            Init();
            // Passes the column itself, " NOT" and " NULL" in the three condition slots that the
            // other updates fill with Id, " = " and an id.
            SqlUser.UpdateValues("GameInfo", new string[] { colName }, new string[] { value }, colName, " NOT", " NULL");
        }

        public void Close()
        {
            // Each helper is closed only if it was created.
            if (SqlConfig != null)
                SqlConfig.CloseConnection();
            if (SqlUser != null)
                SqlUser.CloseConnection();
            isOpen = false;
        }
    }
}
