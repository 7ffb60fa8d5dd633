// Stand-in for Microsoft SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe): the classes the
// product uses, handing on to SQLite through Mono.Data.Sqlite (whose classes are sealed, so they are wrapped).
// Only "Data Source" is taken from a connection string; |DataDirectory| is expanded as SQL Server Compact does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string m_strConn = "";
        private string m_strFile = "";
        private SqliteConnection m_conn;

        public SqlCeConnection(string strConn)
        {
            ConnectionString = strConn;
        }

        public override string ConnectionString
        {
            get { return m_strConn; }
            set
            {
                m_strConn = value ?? "";
                m_strFile = getFile(m_strConn);
            }
        }
        public override string DataSource { get { return m_strFile; } }
        public override string Database { get { return ""; } }
        public override string ServerVersion { get { return m_conn != null ? m_conn.ServerVersion : ""; } }
        public override ConnectionState State { get { return m_conn != null ? m_conn.State : ConnectionState.Closed; } }
        internal SqliteConnection Inner { get { return m_conn; } }

        // Like SQL Server Compact, opening needs an existing file (SqlCeEngine.CreateDatabase makes one).
        public override void Open()
        {
            SqliteConnection conn = new SqliteConnection(sqliteConnString(m_strFile, true));
            conn.Open();
            m_conn = conn;
        }

        public override void Close()
        {
            if (m_conn != null)
                m_conn.Dispose();
            m_conn = null;
        }

        public override void ChangeDatabase(string strDatabase)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel level)
        {
            return new SqlCeTransaction(this, m_conn.BeginTransaction(level));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        internal static string getFile(string strConn)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = strConn };
            object objSource;
            string strFile = builder.TryGetValue("Data Source", out objSource) ? (string)objSource : "";
            const string DataDir = "|DataDirectory|";
            if (strFile.StartsWith(DataDir, StringComparison.OrdinalIgnoreCase))
            {
                string strDir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                strFile = Path.Combine(strDir, strFile.Substring(DataDir.Length).TrimStart('\\', '/'));
            }
            return strFile;
        }

        internal static string sqliteConnString(string strFile, bool bFailIfMissing)
        {
            return new SqliteConnectionStringBuilder { DataSource = strFile, FailIfMissing = bFailIfMissing }.ToString();
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection m_conn;
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection conn, SqliteTransaction trans)
        {
            m_conn = conn;
            Inner = trans;
        }

        protected override DbConnection DbConnection { get { return m_conn; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private SqlCeConnection m_conn;
        private SqlCeTransaction m_trans;
        private SqliteCommand m_cmdReader;
        private readonly SqlCeParameterCollection m_params = new SqlCeParameterCollection();
        private int m_nCommandTimeout = 30;
        private CommandType m_typeCommand = CommandType.Text;
        private UpdateRowSource m_sourceUpdatedRow = UpdateRowSource.None;

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string strText, SqlCeConnection conn)
        {
            CommandText = strText;
            m_conn = conn;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout
        {
            get { return m_nCommandTimeout; }
            set { m_nCommandTimeout = value; }
        }
        public override CommandType CommandType
        {
            get { return m_typeCommand; }
            set { m_typeCommand = value; }
        }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_sourceUpdatedRow; }
            set { m_sourceUpdatedRow = value; }
        }
        protected override DbConnection DbConnection
        {
            get { return m_conn; }
            set { m_conn = (SqlCeConnection)value; }
        }
        protected override DbTransaction DbTransaction
        {
            get { return m_trans; }
            set { m_trans = (SqlCeTransaction)value; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return m_params; } }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = inner())
                return cmd.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand cmd = inner())
                return cmd.ExecuteScalar();
        }

        // The SQLite command stays with its reader until the next execution or Dispose.
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (m_cmdReader != null)
                m_cmdReader.Dispose();
            m_cmdReader = inner();
            return m_cmdReader.ExecuteReader(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_cmdReader != null)
                m_cmdReader.Dispose();
            base.Dispose(disposing);
        }

        // A SQLite command built for this execution from the current text, connection, transaction and values.
        private SqliteCommand inner()
        {
            if (m_conn == null || m_conn.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = new SqliteCommand(CommandText, m_conn.Inner) { CommandTimeout = CommandTimeout };
            if (m_trans != null)
                cmd.Transaction = m_trans.Inner;
            foreach (SqlCeParameter param in m_params)
                cmd.Parameters.Add(new SqliteParameter(param.ParameterName, param.Value ?? DBNull.Value));
            return cmd;
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        private DbType m_typeDb = DbType.Object;
        private ParameterDirection m_direction = ParameterDirection.Input;
        private string m_strParameterName = "";
        private string m_strSourceColumn = "";
        private DataRowVersion m_versionSource = DataRowVersion.Current;

        public override DbType DbType
        {
            get { return m_typeDb; }
            set { m_typeDb = value; }
        }
        public override ParameterDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
        public override bool IsNullable { get; set; }
        public override string ParameterName
        {
            get { return m_strParameterName; }
            set { m_strParameterName = value; }
        }
        public override int Size { get; set; }
        public override string SourceColumn
        {
            get { return m_strSourceColumn; }
            set { m_strSourceColumn = value; }
        }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion
        {
            get { return m_versionSource; }
            set { m_versionSource = value; }
        }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> m_list = new List<SqlCeParameter>();

        public override int Add(object value)
        {
            m_list.Add((SqlCeParameter)value);
            return m_list.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            m_list.Clear();
        }

        public override bool Contains(object value)
        {
            return m_list.Contains(value as SqlCeParameter);
        }

        public override bool Contains(string strName)
        {
            return IndexOf(strName) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_list).CopyTo(array, index);
        }

        public override int Count { get { return m_list.Count; } }
        public override object SyncRoot { get { return ((ICollection)m_list).SyncRoot; } }

        public override IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return m_list.IndexOf(value as SqlCeParameter);
        }

        public override int IndexOf(string strName)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].ParameterName == strName)
                    return i;
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            m_list.Insert(index, (SqlCeParameter)value);
        }

        public override void Remove(object value)
        {
            m_list.Remove(value as SqlCeParameter);
        }

        public override void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }

        public override void RemoveAt(string strName)
        {
            m_list.RemoveAt(IndexOf(strName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_list[index];
        }

        protected override DbParameter GetParameter(string strName)
        {
            return m_list[IndexOf(strName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_list[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string strName, DbParameter value)
        {
            m_list[IndexOf(strName)] = (SqlCeParameter)value;
        }
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string m_strConn;

        public SqlCeEngine(string strConn)
        {
            m_strConn = strConn;
        }

        // Creates the empty database file; like SQL Server Compact, refuses when the file exists.
        public void CreateDatabase()
        {
            string strFile = SqlCeConnection.getFile(m_strConn);
            if (File.Exists(strFile))
                throw new IOException("The database file already exists: " + strFile);
            using (SqliteConnection conn = new SqliteConnection(SqlCeConnection.sqliteConnString(strFile, false)))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("VACUUM", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        // Compacts the database in place (an empty or null destination); SQLite's VACUUM does the work.
        public void Compact(string strDestConn)
        {
            if (!string.IsNullOrEmpty(strDestConn))
                throw new NotSupportedException("Only compacting in place is supported.");
            using (SqlCeConnection conn = new SqlCeConnection(m_strConn))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("VACUUM", conn.Inner))
                    cmd.ExecuteNonQuery();
            }
        }

        // Holds no open resources between calls; each call opens and closes its own connection.
        public void Dispose()
        {
        }
    }
}
