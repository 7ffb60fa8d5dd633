using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;

using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Hands each thread its own open database connection, kept with the thread's objects in ThreadObjectMgr,
    /// so ThreadObjectMgr.clearThreadCache and close dispose it.
    /// </summary>
    public class ConnectionMgr
    {
        /// <summary>
        /// The thread's connection, opened when first asked for.
        /// </summary>
        internal class ThreadConnection : IDisposable
        {
            public DbConnection m_conn;

            public ThreadConnection()
            {
                if (DB.isSqlCE())
                    m_conn = new SqlCeConnection(DB.getConnString());
                else
                    m_conn = new SqlConnection(DB.getConnString());
                m_conn.Open();
            }

            public void Dispose()
            {
                m_conn.Dispose();
            }
        }

        /// <summary>
        /// Creates the database file from the schema when it does not exist yet.
        /// </summary>
        public static void init()
        {
            if (DB.isSqlCE() && !File.Exists(DB.getDBLocation()))
            {
                using (SqlCeEngine engCreate = new SqlCeEngine(DB.getConnString()))
                    engCreate.CreateDatabase();
                string strSchema;
                using (StreamReader reader = new StreamReader(typeof(ConnectionMgr).Assembly.GetManifestResourceStream("Welberix.DALNENOR.Data.Schema.sql")))
                    strSchema = reader.ReadToEnd();
                using (SqlCeConnection conn = new SqlCeConnection(DB.getConnString()))
                {
                    conn.Open();
                    using (DbTransaction trans = conn.BeginTransaction())
                    using (DbCommand cmd = Private.Util.createCommand(conn, strSchema, trans))
                    {
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                }
            }
        }

        public static DbConnection getThreadDBConnection()
        {
            return ThreadObjectMgr.getThreadObject<ThreadConnection>().m_conn;
        }

        public static void closeAllConnections()
        {
            ThreadObjectMgr.clearCache<ThreadConnection>();
        }
    }
}
