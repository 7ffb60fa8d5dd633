using System;
using System.Data;
using System.Data.Common;

namespace Welberix.DALNENOR.Data.Private
{
    class NextId
    { 
        public static int getNextId(DataTable table)
        {
            // Reserves a single identifier.
            return getNextId(table, 1);
        }

        /*
         *  Attempt to update a row. If it doesn't exist the
         *  update will fail. However we can use it to obtain
         *  a write lock. So change approach. Update first to 
         *  gain lock, then handle creation if necessary. 
         */
        public static int getNextId(DataTable table, 
                                    int       nRequestedIds)
        { 
            // Value to return.
            int nNextValue = -1;

            // Create the connection. Start a transaction. 
            DbConnection conn = ConnectionMgr.getThreadDBConnection(); 
            DbTransaction trans = null;
            
            try
            {
                // Start the transaction.
                trans = conn.BeginTransaction();

                // Create the first command to do the update.
                string strUpdate = "UPDATE NEXTIDENTIFIER " +
                                   " SET NEXTIDENTIFIERNR = NEXTIDENTIFIERNR + " + nRequestedIds +
                                   " WHERE NEXTIDENTIFIERTABLENM = @TableName"; 
                int nUpdateRows = -1;
                using (DbCommand cmdUpdate = Util.createCommand(conn, strUpdate, trans)) 
                {
                    addTableNameParameter(cmdUpdate, table.TableName);
                    nUpdateRows = cmdUpdate.ExecuteNonQuery();             
                }
                
                // Get the value back.
                int nNextIdentifier = -1;	
                // One updated row means the counter already existed. It now holds the last
                // identifier of the reserved block.
                if (nUpdateRows == 1)
                {
                    string strSelect = "SELECT NEXTIDENTIFIERNR " +
                                       " FROM NEXTIDENTIFIER " + 
                                       " WHERE NEXTIDENTIFIERTABLENM = @TableName"; 
                    using (DbCommand cmdSelect = Util.createCommand(conn, strSelect, trans))
                    { 
                        addTableNameParameter(cmdSelect, table.TableName);
                        nNextIdentifier = (int)cmdSelect.ExecuteScalar();
                    }
                }
                else
                {
                    // Add one if needed to preserve one identifier for 
                    // the create of the table row.
                    nNextIdentifier = 2 + nRequestedIds;
                    string strInsert = "INSERT INTO NEXTIDENTIFIER " +
                                       "( NEXTIDENTIFIERTABLENM, NEXTIDENTIFIERNR ) " + 
                                       String.Format("VALUES ( @TableName, {0} )", 
                                                     nNextIdentifier); 
                    using (DbCommand cmdInsert = Util.createCommand(conn, strInsert, trans))
                    {
                        addTableNameParameter(cmdInsert, table.TableName);
                        nUpdateRows = cmdInsert.ExecuteNonQuery();
                    }
                }

                // Get the first identifier.
                nNextValue = nNextIdentifier - nRequestedIds;

                // Finish the update.
                trans.Commit();
            }
            catch (Exception e)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                    trans = null;
                }
            }
            return nNextValue;
        }

        /*
         *  Bind the table name to the command.
         */
        private static void addTableNameParameter(DbCommand cmd, string strTableName)
        {
            DbParameter paramTable = cmd.CreateParameter();
            paramTable.ParameterName = "@TableName";
            paramTable.Value = strTableName;
            cmd.Parameters.Add(paramTable);
        }

        /// <summary>
        /// Only added rows with id &lt;= 0 are renumbered, so negative ids count as placeholders.
        /// The ids are reserved in one block in a separate committed transaction.
        /// </summary>
        public static void assignNewId(DataTable  tableAssign,  
                                       DataColumn colIdColumn) 
        { 
            // Get all of the rows to be inserted.
            DataRow[] aRowsToInsert = tableAssign.Select(colIdColumn.ColumnName + "<=0", 
                                         "", DataViewRowState.Added);

            // Do the block assignment.
            if (aRowsToInsert.Length > 0)
            {
                int nNextId = getNextId(tableAssign, aRowsToInsert.Length);
                foreach (DataRow item in aRowsToInsert)
                {
                    item[colIdColumn] = nNextId;
                    nNextId++;
                }                
            }
        }
    }
}
