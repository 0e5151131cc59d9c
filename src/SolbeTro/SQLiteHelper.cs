/*
 * One SQLite database in the persistent data folder. On the first run, when the file is missing,
 * it is made from the copy shipped in StreamingAssets (the same name with .sql: its schema and
 * rows as SQL text). Values go in as parameters; the condition slots of UpdateValues are SQL
 * fragments and are written as given. Each read replaces the previous reader.
 */
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

namespace SolbeTro
{
    public class SQLiteHelper
    {
        private SqliteConnection connection;
        private SqliteCommand command;
        private SqliteDataReader reader;

        public SQLiteHelper(string dbFileName)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            string path = Path.Combine(Application.persistentDataPath, dbFileName);
            bool exists = File.Exists(path);
            connection = new SqliteConnection("URI=file:" + path);
            connection.Open();
            if (!exists)
            {
                string shipped = Path.Combine(Application.streamingAssetsPath, Path.ChangeExtension(dbFileName, ".sql"));
                Run(File.ReadAllText(shipped)).ExecuteNonQuery();
            }
        }

        private SqliteCommand Run(string sql, params string[] values)
        {
            if (reader != null) { reader.Dispose(); reader = null; }
            if (command != null) command.Dispose();
            command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        private SqliteDataReader Query(string sql, params string[] values)
        {
            SqliteCommand cmd = Run(sql, values);
            reader = cmd.ExecuteReader();
            return reader;
        }

        public SqliteDataReader ReadFullTable(string tableName)
        {
            return Query("SELECT * FROM " + tableName);
        }

        public SqliteDataReader ReadColumnTable(string tableName, params string[] columns)
        {
            return Query("SELECT " + string.Join(", ", columns) + " FROM " + tableName);
        }

        public void InsertValues(string tableName, string[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++) names[i] = "@p" + i;
            Run("INSERT INTO " + tableName + " VALUES (" + string.Join(", ", names) + ")", values).ExecuteNonQuery();
        }

        public void DeleteValuesAND(string tableName, string[] columns, string[] operations, string[] values)
        {
            string sql = "DELETE FROM " + tableName + " WHERE ";
            for (int i = 0; i < columns.Length; i++)
            {
                if (i > 0) sql += " AND ";
                sql += columns[i] + " " + operations[i] + " @p" + i;
            }
            Run(sql, values).ExecuteNonQuery();
        }

        /// <summary>Sets the columns to the values where key, operation and value, joined as given, hold.</summary>
        public void UpdateValues(string tableName, string[] columns, string[] values, string key, string operation, string value)
        {
            string sql = "UPDATE " + tableName + " SET ";
            for (int i = 0; i < columns.Length; i++)
            {
                if (i > 0) sql += ", ";
                sql += columns[i] + " = @p" + i;
            }
            sql += " WHERE " + key + operation + value;
            Run(sql, values).ExecuteNonQuery();
        }

        public void CloseConnection()
        {
            if (reader != null) reader.Dispose();
            if (command != null) command.Dispose();
            reader = null;
            command = null;
            if (connection != null) connection.Close();
            connection = null;
        }
    }
}
