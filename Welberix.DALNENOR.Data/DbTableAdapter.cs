using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// What the table adapters share: the connection, the data adapter of one table with INSERT, UPDATE and
    /// DELETE built from its columns (the first nKeys columns find the row, or all of them where the adapter
    /// checks concurrency; a column written "=Name" is not in the DataTable and takes the value given by
    /// setValue), and queries whose values are passed as @p0, @p1, ... A query-only adapter names no table.
    /// </summary>
    [DesignerCategory("code")]
    internal abstract class DbTableAdapter : Component
    {
        private DbDataAdapter m_adapter;
        private DbConnection m_connection;
        private readonly string m_strTable;
        private readonly int m_nKeys;
        private readonly string[] m_listColumns;
        private readonly string[] m_listSourceColumns;

        protected DbTableAdapter()
        {
        }

        protected DbTableAdapter(string strTable, int nKeys, params string[] listColumns)
        {
            m_strTable = strTable;
            m_nKeys = nKeys;
            m_listColumns = new string[listColumns.Length];
            m_listSourceColumns = new string[listColumns.Length];
            for (int i = 0; i < listColumns.Length; i++)
            {
                m_listColumns[i] = listColumns[i].TrimStart('=');
                m_listSourceColumns[i] = listColumns[i].StartsWith("=") ? "" : listColumns[i];
            }
        }

        protected virtual DbDataAdapter createAdapter()
        {
            return new SqlCeDataAdapter();
        }

        protected virtual DbCommand createCommand()
        {
            return new SqlCeCommand();
        }

        /// <summary>
        /// "INSERT OR REPLACE" makes inserting a row whose key exists replace it.
        /// </summary>
        protected virtual string InsertVerb { get { return "INSERT"; } }
        /// <summary>
        /// True makes UPDATE and DELETE find the row by the original value of every column (optimistic
        /// concurrency): a row changed in the database since it was read is not saved, and Update throws
        /// DBConcurrencyException.
        /// </summary>
        protected virtual bool CheckConcurrency { get { return false; } }

        public DbConnection Connection
        {
            get { return m_connection; }
            set
            {
                m_connection = value;
                if (m_adapter != null)
                    foreach (DbCommand cmd in new DbCommand[] { m_adapter.InsertCommand, m_adapter.UpdateCommand, m_adapter.DeleteCommand })
                        if (cmd != null)
                            cmd.Connection = value;
            }
        }

        public DbDataAdapter Adapter
        {
            get
            {
                if (m_adapter == null)
                    initAdapter();
                return m_adapter;
            }
        }

        public DbDataAdapter getAdapter()
        {
            return Adapter;
        }

        private void initAdapter()
        {
            m_adapter = createAdapter();
            if (m_strTable == null)
                return;
            string[] listKeys = new string[CheckConcurrency ? m_listColumns.Length : m_nKeys];
            Array.Copy(m_listColumns, listKeys, listKeys.Length);
            string strWhere = " WHERE " + joinColumns(listKeys, "{0} IS @Original_{0}", " AND ");
            m_adapter.InsertCommand = command(string.Format("{0} INTO {1} ({2}) VALUES (@{3})", InsertVerb, m_strTable,
                string.Join(", ", m_listColumns), string.Join(", @", m_listColumns)), true, 0);
            m_adapter.UpdateCommand = command("UPDATE " + m_strTable + " SET " +
                joinColumns(m_listColumns, "{0} = @{0}", ", ") + strWhere, true, listKeys.Length);
            m_adapter.DeleteCommand = command("DELETE FROM " + m_strTable + strWhere, false, listKeys.Length);
        }

        /// <summary>
        /// The format filled with each column's name, joined by strSeparator: e.g. "A = @A, B = @B".
        /// </summary>
        private static string joinColumns(string[] listColumns, string strFormat, string strSeparator)
        {
            string[] listParts = new string[listColumns.Length];
            for (int i = 0; i < listColumns.Length; i++)
                listParts[i] = string.Format(strFormat, listColumns[i]);
            return string.Join(strSeparator, listParts);
        }

        /// <summary>
        /// A command whose parameters take, when bColumns, the row's current values, then the original values
        /// of the first nOriginals columns.
        /// </summary>
        private DbCommand command(string strSql, bool bColumns, int nOriginals)
        {
            DbCommand cmd = createCommand();
            cmd.CommandText = strSql;
            cmd.Connection = m_connection;
            for (int i = 0; bColumns && i < m_listColumns.Length; i++)
                addParameter(cmd, "@" + m_listColumns[i], m_listSourceColumns[i], DataRowVersion.Current);
            for (int i = 0; i < nOriginals; i++)
                addParameter(cmd, "@Original_" + m_listColumns[i], m_listColumns[i], DataRowVersion.Original);
            return cmd;
        }

        private static void addParameter(DbCommand cmd, string strName, string strColumn, DataRowVersion version)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = strName;
            param.SourceColumn = strColumn;
            param.SourceVersion = version;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// The value the INSERT and UPDATE write to the column "=strColumn".
        /// </summary>
        public void setValue(string strColumn, object value)
        {
            Adapter.InsertCommand.Parameters["@" + strColumn].Value = value ?? DBNull.Value;
            Adapter.UpdateCommand.Parameters["@" + strColumn].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// A command over this adapter's connection with the values as @p0, @p1, ...
        /// </summary>
        protected DbCommand query(string strSql, params object[] values)
        {
            DbCommand cmd = createCommand();
            cmd.CommandText = strSql;
            cmd.Connection = m_connection;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@p" + i;
                param.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }

        /// <summary>
        /// Clears the table and fills it with the query's rows; gives back how many were read.
        /// </summary>
        protected int fill(DataTable table, string strSql, params object[] values)
        {
            table.Clear();
            if (Adapter.SelectCommand != null)
                Adapter.SelectCommand.Dispose();
            Adapter.SelectCommand = query(strSql, values);
            return Adapter.Fill(table);
        }

        protected T getData<T>(T table, string strSql, params object[] values) where T : DataTable
        {
            fill(table, strSql, values);
            return table;
        }

        protected object scalar(string strSql, params object[] values)
        {
            using (DbCommand cmd = query(strSql, values))
                return cmd.ExecuteScalar();
        }

        protected int execute(string strSql, params object[] values)
        {
            using (DbCommand cmd = query(strSql, values))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs one of the adapter's own commands with the values in the order of its parameters.
        /// </summary>
        protected int run(DbCommand cmd, params object[] values)
        {
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters[i].Value = values[i] ?? DBNull.Value;
            return cmd.ExecuteNonQuery();
        }
    }
}
