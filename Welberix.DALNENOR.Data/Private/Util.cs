/*
 * Runs SQL text on the connection ConnectionMgr holds for the calling thread. The execUpdate
 * overloads put every statement in one local transaction, committing only when all succeed and
 * rolling back and rethrowing on the first failure, while executeNonQuery runs one statement with
 * no transaction. The createCommand overloads build the commands for these paths, optionally
 * enlisting them in a transaction.
 */
using System;
using System.Data.Common;

namespace Welberix.DALNENOR.Data.Private
{
    /// <summary>
    /// Summary description for Util.
    /// </summary>
    public class Util
    {
        /*
         *  Execute a single update in a transaction.
         */
        static public void execUpdate(String strUpdate)
        {
            String[] listUpd = { strUpdate };
            // Wrapped in a one-item array so a single statement goes through the same transaction,
            // rollback and dispose path.
            execUpdate(listUpd);
        }

        static public void execUpdate(String[] listUpd)
        {
            // Create the connection and command.
            DbConnection conn = ConnectionMgr.getThreadDBConnection();

            // Create the transaction.
            DbTransaction trans = null;
            try
            {
                // Start the transaction.
                trans = conn.BeginTransaction();

                // Create the SQL commands.
                foreach (String strItemUpd in listUpd)
                {
                    // Statements run in array order, and each command is disposed before the next
                    // is built; an empty array commits an empty transaction.
                    using (DbCommand cmdUpdate = createCommand(conn, strItemUpd, trans))
                    {
                        cmdUpdate.ExecuteNonQuery();
                    }
                }

                // Commit the final change.
                trans.Commit();
            }
            catch (Exception e)
            {
                // trans is still null when BeginTransaction itself threw, so there is nothing to
                // roll back.
                if (trans != null)
                {
                    trans.Rollback();
                }
                throw e;
            }
            finally
            {
                if (trans != null)
                {
                    // Disposed after both commit and rollback, also while the exception is being
                    // rethrown.
                    trans.Dispose();
                }
            }
        }

        /*
         *  Execute a basic SQL statement.
         */
        static public int executeNonQuery(String strText)
        {
            DbConnection conn = ConnectionMgr.getThreadDBConnection();
            int nResult = 0;
            using (DbCommand cmdCommand = createCommand(conn, strText))
            {
                cmdCommand.CommandText = strText;
                // Runs outside any transaction and returns the provider's affected-row count.
                nResult = cmdCommand.ExecuteNonQuery();
            }
            return nResult;
        }

        /*
         *  Create command.
         */
        static public DbCommand createCommand(DbConnection conn,
                                              String strCommandText,
                                              DbTransaction trans)
        {
            DbCommand cmdCommand = createCommand(conn, strCommandText);
            // Enlists the command in the caller's transaction; passing null leaves it unenlisted.
            cmdCommand.Transaction = trans;
            return cmdCommand;
        }

        static public DbCommand createCommand(DbConnection conn,
                                              String strCommandText)
        {
            DbCommand cmdType = conn.CreateCommand();
            cmdType.CommandText = strCommandText;
            return cmdType;
        }

    }
}
