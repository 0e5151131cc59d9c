// Stand-in for Mono.Data.Sqlite: a thin layer over Microsoft.Data.Sqlite, which does the work.
using System;
using System.Data;
using System.Data.Common;
using M = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : IDisposable
    {
        internal readonly M.SqliteConnection inner;
        /// <summary>Takes "URI=file:PATH" or "Data Source=PATH".</summary>
        public SqliteConnection(string connectionString)
        {
            string cs = connectionString.Trim();
            // Only this prefix is rewritten; other Mono.Data.Sqlite keywords such as Version pass
            // through to Microsoft.Data.Sqlite, which throws on keywords it does not know, where
            // Mono.Data.Sqlite accepts them.
            if (cs.StartsWith("URI=file:", StringComparison.OrdinalIgnoreCase)) cs = "Data Source=" + cs.Substring("URI=file:".Length);
            inner = new M.SqliteConnection(cs);
        }
        public ConnectionState State { get { return inner.State; } }
        public void Open() { inner.Open(); }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
        public SqliteCommand CreateCommand() { return new SqliteCommand(inner.CreateCommand()); }
    }

    public class SqliteCommand : IDisposable
    {
        internal readonly M.SqliteCommand inner;
        internal SqliteCommand(M.SqliteCommand inner) { this.inner = inner; }
        public SqliteCommand(string sql, SqliteConnection conn) { inner = new M.SqliteCommand(sql, conn.inner); }
        public string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public M.SqliteParameterCollection Parameters { get { return inner.Parameters; } }
        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public object ExecuteScalar() { return inner.ExecuteScalar(); }
        public void Dispose() { inner.Dispose(); }
    }

    public class SqliteDataReader : IDisposable
    {
        readonly M.SqliteDataReader inner;
        internal SqliteDataReader(M.SqliteDataReader inner) { this.inner = inner; }
        public int FieldCount { get { return inner.FieldCount; } }
        public bool HasRows { get { return inner.HasRows; } }
        public bool Read() { return inner.Read(); }
        public string GetName(int i) { return inner.GetName(i); }
        public string GetString(int i) { return inner.GetString(i); }
        public int GetInt32(int i) { return inner.GetInt32(i); }
        public object GetValue(int i) { return inner.GetValue(i); }
        public bool IsDBNull(int i) { return inner.IsDBNull(i); }
        public object this[int i] { get { return inner[i]; } }
        public object this[string name] { get { return inner[name]; } }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
    }
}
