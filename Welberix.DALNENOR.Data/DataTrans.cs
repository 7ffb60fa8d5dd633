using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Summary description for DataTrans.
    /// </summary>
    public class DataTrans : System.ComponentModel.Component
    {
        /// <summary>
        /// Null once the transaction is committed or rolled back; commit and rollback both check
        /// it, so each runs at most once.
        /// </summary>
        private DbTransaction sqlTrans = null;
        private DbConnection sqlConnection = null;
        private Container components;

        /// <summary>
        /// Designer constructor. It starts no transaction, so commit and rollback do nothing on an
        /// instance built this way.
        /// </summary>
        public DataTrans(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// The finalizer passes false, so it never rolls back; only an explicit Dispose rolls back
        /// an open transaction.
        /// </summary>
        ~DataTrans()
        {
            Dispose(false);
        }

        /*
         *  Start a transaction on the passed connection.
         */
        public DataTrans(DbConnection sqlConn)
        {
            InitializeComponent();

            sqlConnection = sqlConn;
            // The connection must already be open. Every command this class runs must share this
            // connection and transaction.
            sqlTrans = sqlConnection.BeginTransaction();
        }

        protected override void Dispose( bool disposing )
        {
            // Any transaction still open at Dispose is rolled back, so callers must call
            // commitTrans before the using block ends.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                // Be safe and rollback automatically.
                if (sqlTrans != null)
                {
                    rollbackTrans();
                }
            }
            base.Dispose( disposing );
        }

        /*
         *  Encode all of the strings in a dataset.
         */
        public void encodeStrings(DataSet dsUpdate)
        {
            // The string columns are collected per table, but the inner loop over them has an
            // empty body, so no row value changes.
            foreach (DataTable tableUpd in dsUpdate.Tables)
            {
                ArrayList listCols = new ArrayList();

                // Assemble the columns with string data in them.
                foreach (DataColumn colCol in tableUpd.Columns)
                {
                    if (colCol.DataType == Type.GetType("System.String"))
                    {
                        listCols.Add(colCol);
                    }
                }

                // Go through the table and encode modified strings.
                foreach (DataRow rowUpd in tableUpd.Rows)
                {
                    if (rowUpd.RowState == DataRowState.Added ||
                        rowUpd.RowState == DataRowState.Modified)
                    {
                        foreach (DataColumn dcItem in listCols)
                        {
                        }
                    }
                }
            }
        }

        /*
         *  Evaluate dates.
         */
        public void checkData(DataSet dsUpdate)
        {
            // The list is reused across tables and cleared for each one.
            List<DataColumn> listColumns = new List<DataColumn>();
            Type dateType = Type.GetType("System.DateTime");
            foreach (DataTable tableCheck in dsUpdate.Tables)
            {
                listColumns.Clear();
                foreach (DataColumn colDate in tableCheck.Columns)
                {
                    if (colDate.DataType == dateType)
                    {
                        listColumns.Add(colDate);
                    }
                }

                // Only added or modified rows with a non-null value are read, and each is cast to
                // DateTime. A stored value of another type would throw here.
                if (listColumns.Count > 0)
                {
                    foreach (DataRow rowVal in tableCheck.Rows)
                    {
                        if (rowVal.RowState == DataRowState.Added ||
                            rowVal.RowState == DataRowState.Modified)
                        {
                            foreach (DataColumn colItem in listColumns)
                            {
                                if (rowVal[colItem] != DBNull.Value)
                                {
                                    DateTime dtVal = (DateTime)rowVal[colItem];
                                }
                            }
                        }
                    }
                }
            }
        }

        /*
         *  Check if there is a marker designating that we checked the data.
         */
        static private bool isChecked(DataSet dsCheck)
        {
            // The marker is an empty table added to the DataSet itself, so it also travels with
            // any copy or serialisation of the set.
            return dsCheck.Tables.IndexOf("WELBERIX_TABLECHECKED") >= 0;
        }

        /*
         *  Mark a table as "do not encode".
         */
        static public void doNotEncode(DataTable tableUpd)
        {
        }
        
        /*
         *  Set the checked marker.
         */
        static private void setChecked(DataSet dsCheck)
        {
            // Tables.Add throws DuplicateNameException if the marker is already there, so check
            // with isChecked first.
            dsCheck.Tables.Add(new DataTable("WELBERIX_TABLECHECKED"));
        }

        /*
         *  Push an update back to the connection this transaction is assigned to.
         */
        public void updateData(DbDataAdapter sqlAdapt,
                               DataTable     tableUpdate)
        {
            // Save the connections.
            DbConnection sqlInsert = sqlAdapt.InsertCommand.Connection;
            // The adapter must have insert, delete and update commands; a null one throws
            // NullReferenceException here.
            DbConnection sqlDelete = sqlAdapt.DeleteCommand.Connection;
            DbConnection sqlUpdate = sqlAdapt.UpdateCommand.Connection;

            // Make sure everything uses this transaction.
            sqlAdapt.InsertCommand.Connection  = sqlConnection;
            // All three commands go onto this connection and transaction. A command left on
            // another connection would fail when it is enlisted in this transaction.
            sqlAdapt.DeleteCommand.Connection  = sqlConnection;
            sqlAdapt.UpdateCommand.Connection  = sqlConnection;
            sqlAdapt.InsertCommand.Transaction = sqlTrans;
            sqlAdapt.UpdateCommand.Transaction = sqlTrans;
            sqlAdapt.DeleteCommand.Transaction = sqlTrans;
            // The rows keep their changes until UpdateMgr accepts them after the commit.
            sqlAdapt.AcceptChangesDuringUpdate = false;

            try
            {
                // Update the data in this transaction.
                sqlAdapt.Update(tableUpdate);
            }
            finally
            {
                // Restore the connections and take the commands off this transaction, also when
                // the update throws.
                sqlAdapt.AcceptChangesDuringUpdate = true;
                sqlAdapt.InsertCommand.Connection = sqlInsert;
                sqlAdapt.DeleteCommand.Connection = sqlDelete;
                sqlAdapt.UpdateCommand.Connection = sqlUpdate;
                sqlAdapt.InsertCommand.Transaction = null;
                sqlAdapt.UpdateCommand.Transaction = null;
                sqlAdapt.DeleteCommand.Transaction = null;
            }
        }

        /*
         *  Close the transaction.
         */
        private void closeTrans()
        {
            sqlTrans.Dispose();
            sqlTrans = null;
        }

        /*
         *  Rollback any changes during this transaction.
         */
        public void rollbackTrans()
        {
            if (sqlTrans != null)
            {
                sqlTrans.Rollback();
                closeTrans();
            }
        }

        /*
         *  Commit the changes made in the transaction.
         */
        public void commitTrans()
        {
            if (sqlTrans != null)
            {
                try
                {
                    sqlTrans.Commit();
                }
                finally
                {
                    // Cleared also when the commit throws, so Dispose does not roll back a failed
                    // transaction and hide the commit's error.
                    closeTrans();
                }
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
