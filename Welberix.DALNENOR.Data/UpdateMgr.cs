using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;

using Welberix.DALNENOR.Data.Remote;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// The queue is not synchronised, so queue and update calls must not overlap across threads.
    /// </summary>
    public class UpdateMgr : MarshalByRefObject 
    { 
        public override object InitializeLifetimeService()
        {             
            return null; 
        }

        /*
         *  Queue to store the updates. 
         */
        Queue queueUpdates = new Queue();

        /*
         *  Create the manager.
         */
        public UpdateMgr()
        {
        }

        /*
         *  Queue an update to be resolved.
         */
        public void queue(DbDataAdapter sqlAd, DataTable tableUpd)
        {
            queueUpdates.Enqueue(new UpdateEntry(sqlAd, tableUpd));
        }

        /*
         *  Queue an update to be resolved and mark it for bypassing
         *  automatic encoding.
         */
        public void queueTrusted(DbDataAdapter sqlAd, DataTable tableUpd)
        {
            queueUpdates.Enqueue(new UpdateEntry(sqlAd, tableUpd));
            // doNotEncode has an empty body, so a trusted entry is handled exactly like queue.
            DataTrans.doNotEncode(tableUpd);
        }

        /*
         *  Apply all queued updates on this thread's connection.
         */
        public void update()
        {
            // Get the db connection for this thread.
            DbConnection conn = ConnectionMgr.getThreadDBConnection();
            try
            {
                // Server version with transaction on same DB.
                update(conn);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /*
         *  This version will execute the change in a local transaction,
         *  then we will issue an update notification.
         */
        private void update(DbConnection conn)
        {
            // Disposing rolls back anything not committed, so a failure part way leaves no partial
            // changes.
            using (DataTrans trans = new DataTrans(conn))
            {
                // Add each of the updates one at a time in this transaction.
                List<DataTable> listTablesDone = new List<DataTable>();
                try
                {
                    listTablesDone.Capacity = queueUpdates.Count;
                    // The entries stay queued, and their rows keep their changes, until the
                    // transaction commits, so a failed batch is kept whole for another update.
                    foreach (UpdateEntry updItem in queueUpdates)
                    {
                        updItem.doUpdate(trans);
                        listTablesDone.Add(updItem.getTable());
                    }
                    // If we are here everything worked.
                    trans.commitTrans();
                    queueUpdates.Clear();
                    foreach (DataTable tableDone in listTablesDone)
                    {
                        tableDone.AcceptChanges();
                    }
                }
                catch (Exception e)
                {
                    trans.rollbackTrans();
                    throw e;
                }

                // Notify on all of the updates. Update queue has been emptied.
                UpdateNotification notifyChange = new UpdateNotification();
                foreach (DataTable tableChanged in listTablesDone)
                {
                    notifyChange.dataChanged(tableChanged);
                }
            }
        }

        /*
         *  This storage element allows us to accumulate multiple data
         *  adapters and DataTables.
         */
        private class UpdateEntry
        {
            /*
             *  Local storage.
             */
            DbDataAdapter m_sqlAdapt;
            DataTable m_tableUpdate;
            
            /*
             *  Construction.
             */
            public UpdateEntry(DbDataAdapter sqlAd, DataTable tableUpd)
            {
                m_sqlAdapt  = sqlAd;
                m_tableUpdate = tableUpd;
            }
            
            /*
             *  Handle the update details.
             */
            public void doUpdate(DataTrans trans)
            {
                trans.updateData(m_sqlAdapt, m_tableUpdate); 
            }
            
            /*
             *  Return the DataTable elements.
             */
            public DataTable getTable()
            {
                return m_tableUpdate;
            }
        }
    }
}
