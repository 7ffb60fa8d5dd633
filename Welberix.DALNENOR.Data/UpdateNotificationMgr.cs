/*
 * Keeps per-table, per-filter lists of DataChanged subscribers, flags them when table changes come
 * in, then delivers the flagged callbacks in batches. All state is static: m_listTable maps a
 * lowercased table name to a DataChangeTable, which maps a lowercased row filter to a
 * DataChangeEntry holding the subscribers, a pending flag and the last send time. subscribe
 * registers the shared notifier on first use. dataTableChanged only marks entries, and sendChanges
 * gathers the entries that are flagged and past the delay, then invokes their handlers. One mutex
 * guards the maps, and handlers run after it is released.
 */
using System;
using System.Threading;
using Welberix.DALNENOR.Data;
using System.Runtime.Remoting;
using Welberix.Config;
using Welberix.DALNENOR.Shared;
using System.Collections.Generic;
using System.Data;
using Welberix.DALNENOR.Data.Remote;
using Welberix.DALNENOR.Data.Client;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Instances only route calls into the static state, so every instance shares the same
    /// subscriptions. As a MarshalByRefObject, an instance can be called by reference across
    /// remoting boundaries.
    /// </summary>
    public class UpdateNotificationMgr : MarshalByRefObject
    {
        private static UpdateNotification m_notify = null;
        private static DataTableChangedWrapper m_wrapNotify = null;
        /// <summary>
        /// Guards m_listTable and the nested lists. A Mutex is re-entrant for its owning thread, so
        /// public methods can hold it while getTable takes it again, provided each WaitOne is
        /// paired with a ReleaseMutex.
        /// </summary>
        private static Mutex m_mutexLock = new Mutex();
        /// <summary>
        /// Keys are lowercased table names, so "Orders" and "ORDERS" share one DataChangeTable.
        /// </summary>
        private static SortedList<string, DataChangeTable> m_listTable = 
                                new SortedList<string, DataChangeTable>();

        /// <summary>
        /// One subscriber group for a single table and filter: a change sets m_bSendChanged, and a
        /// send clears it and restarts the delay timer.
        /// </summary>
        private class DataChangeEntry
        {
            private DateTime m_dtLastSent = DateTime.Now;
            /// <summary>
            /// Set by DataChangeTable.dataChanged and cleared on send or trigger. It stays set
            /// while the delay has not passed, so the change goes out on a later sendChanges call.
            /// </summary>
            public bool m_bSendChanged = false;
            private DataChanged m_delgDataChange;           // the actual delegate
            public event DataChanged DataChangeEvent    // public event
            {
                add
                {
                    // Lock-free add: combine with the delegate last seen and retry if another
                    // thread swapped m_delgDataChange in between.
                    DataChanged delgSeen = m_delgDataChange, delgExpected;
                    do
                    {
                        delgExpected = delgSeen;
                        DataChanged change = (DataChanged)Delegate.Combine(delgExpected, value);
                        delgSeen = Interlocked.CompareExchange<DataChanged>(ref m_delgDataChange, change, delgExpected);
                    }
                    while (delgSeen != delgExpected);
                }
                remove
                {
                    // Same compare-and-swap loop as add. Removing a delegate that was never added
                    // leaves m_delgDataChange unchanged.
                    DataChanged delgSeen = m_delgDataChange, delgExpected;
                    do
                    {
                        delgExpected = delgSeen;
                        DataChanged change = (DataChanged)Delegate.Remove(delgExpected, value);
                        delgSeen = Interlocked.CompareExchange<DataChanged>(ref m_delgDataChange, change, delgExpected);
                    }
                    while (delgSeen != delgExpected);
                }
            }
            /// <summary>
            /// Clears the flag and restarts the timer even when nobody subscribes, so an entry with
            /// no handlers does not stay flagged.
            /// </summary>
            public void
            addEventToSendList(DataChangedList listSend)
            {
                m_bSendChanged = false;
                m_dtLastSent = DateTime.Now;
                if (m_delgDataChange != null)      // if no end-users are subscribing, no need to send
                    listSend.Add(m_delgDataChange);
            }

            /// <summary>
            /// True only when flagged and more than Constant.NotificationDelaySecs have passed
            /// since the last send. With a delay of 5, an entry sent 3 seconds ago waits and one
            /// sent 6 seconds ago goes out. The comparison is strict, so exactly 5 seconds also
            /// waits.
            /// </summary>
            public bool
            canSend()
            {
                if ((m_bSendChanged == true) &&
                    (m_dtLastSent.AddSeconds(Constant.NotificationDelaySecs) < DateTime.Now))
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Invokes each handler one at a time and unsubscribes any handler whose call throws,
            /// so one failing subscriber does not stop the rest.
            /// </summary>
            public void
            triggerChanged()
            {
                m_bSendChanged = false;
                m_dtLastSent = DateTime.Now;
                if (m_delgDataChange == null)
                    return;

                // The invocation list is a separate array, so removing a failing handler inside
                // the loop does not disturb the iteration.
                Delegate[] eventHandlers = m_delgDataChange.GetInvocationList();
                foreach (Delegate handler in eventHandlers)
                {
                    try
                    {
                        // Reflection invoke with no arguments matches DataChanged's empty
                        // parameter list. A handler's own exception arrives wrapped in a
                        // TargetInvocationException and is caught below.
                        handler.Method.Invoke(handler.Target, null);
                    }
                    catch
                    {
                        this.remove((DataChanged)handler);
                    }
                }
            }

            public void
            add(DataChanged delgNotify)
            {
                this.DataChangeEvent += delgNotify;
            }

            public void
            remove(DataChanged delgNotify)
            {
                this.DataChangeEvent -= delgNotify;
            }
        } // DataChangeEntry

        /// <summary>
        /// Groups the entries of one table by lowercased row filter, where an empty filter means
        /// every change to the table.
        /// </summary>
        private class DataChangeTable
        {
            private SortedList<string, DataChangeEntry> m_listSource =
                                new SortedList<string, DataChangeEntry>();

            /// <summary>
            /// Creates the entry on first lookup, so remove on an unknown filter leaves an empty
            /// entry behind rather than failing. A null filter throws at ToLower.
            /// </summary>
            private DataChangeEntry
            getEntry(string strFilter)
            {
                strFilter = strFilter.ToLower();
                if (m_listSource.ContainsKey(strFilter) == false)
                {
                    DataChangeEntry objNew = new DataChangeEntry();
                    m_listSource.Add(strFilter, objNew);
                }
                return m_listSource[strFilter];                
            }

            public void 
            add(string strFilter, DataChanged delgNotify)
            {
                getEntry(strFilter).add(delgNotify);
            }

            public void
            remove(string strFilter, DataChanged delgNotify)
            {
                getEntry(strFilter).remove(delgNotify);
            }

            /// <summary>
            /// Used when only the table name is known: no rows can be tested, so only empty-filter
            /// entries are flagged.
            /// </summary>
            public void
            dataChanged(string strTable)
            {
                // see which filter's apply, and trigger 
                foreach (string strFilter in m_listSource.Keys)
                {
                    if (strFilter.Length == 0)
                        getEntry(strFilter).m_bSendChanged = true;
                }
            }

            public void
            dataChanged(System.Data.DataTable table)
            {
                // see which filter's apply, and trigger 
                foreach (string strFilter in m_listSource.Keys)
                {
                    bool bTrigger = true;
                    // A filtered entry fires when table.Select with the lowercased filter text
                    // returns at least one row. For example, "status = 'open'" fires only if a row
                    // of the changed table matches. An invalid filter makes Select throw, which
                    // ends the loop and reaches the caller.
                    if (strFilter.Length > 0)
                        bTrigger = (table.Select(strFilter).Length > 0);
                    if (bTrigger == true)
                        getEntry(strFilter).m_bSendChanged = true;
                }                
            }

            /// <summary>
            /// Collects the subscriber delegates of every entry ready to send, clearing those
            /// entries' flags as it goes.
            /// </summary>
            public DataChangedList
            getChangeList()
            {
                DataChangedList objNew = new DataChangedList();

                // getEntry only finds existing keys here, so the list is not modified while its
                // keys are enumerated.
                foreach (string strFilter in m_listSource.Keys)
                {
                    DataChangeEntry objEntry = getEntry(strFilter);
                    if (objEntry.canSend() == true)
                        objEntry.addEventToSendList(objNew);                    
                }
                return objNew;
            }
        }

        private class DataChangedList : List<DataChanged>
        {
            public DataChangedList()
                : base()
            {
            }
        }

        /// <summary>
        /// Creates the shared UpdateNotification once and registers a wrapper around
        /// dataTableChanged with it. Later calls do nothing while m_notify is set. subscribe calls
        /// this while holding the mutex.
        /// </summary>
        public static void
        registerNotifier()
        {
            if (m_notify == null)
            {
                m_wrapNotify = new DataTableChangedWrapper(dataTableChanged);
                m_notify = new UpdateNotification();
                m_notify.add(m_wrapNotify.DataTableChangedNotification);
            }
        }

        /// <summary>
        /// Errors from remove are swallowed. m_notify is left set, so a later registerNotifier call
        /// will not register again.
        /// </summary>
        public static void
        unregisterNotifier()
        {
            if (m_notify != null)
            {
                try
                {
                    m_notify.remove(m_wrapNotify.DataTableChangedNotification);
                }
                catch (Exception)
                { // we are exiting, thus the comm channel shutdown already
                }
            }
        }

        /// <summary>
        /// Returns the table's DataChangeTable and creates it on first use. Callers that already
        /// hold the mutex re-enter it here.
        /// </summary>
        private static DataChangeTable
        getTable(string strTableName)
        {            
            m_mutexLock.WaitOne();
            DataChangeTable objEntry = null;
            try
            {
                strTableName = strTableName.ToLower();
                if (m_listTable.ContainsKey(strTableName) == false)
                {
                    DataChangeTable objTable = new DataChangeTable();
                    m_listTable.Add(strTableName, objTable);
                }
                objEntry = m_listTable[strTableName];
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }
            return objEntry;
        }

        /// <summary>
        /// The filter must match the one used at subscribe, compared after lowercasing. An unseen
        /// table or filter gets an empty entry created.
        /// </summary>
        public void 
        unsubscribe(string strTable, DataChanged notify, string strFilter)
        {
            m_mutexLock.WaitOne();
            try
            {
                getTable(strTable).remove(strFilter, notify);
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }
        }

        public void 
        subscribe(string strTable, DataChanged notify, string strFilter)        
        {
            m_mutexLock.WaitOne();
            try
            {
                // Registers the notifier before the first subscription is stored, so changes start
                // to arrive.
                registerNotifier();
                DataChangeTable objEntry = getTable(strTable);
                objEntry.add(strFilter, notify);
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// An empty filter subscribes to every change of the table.
        /// </summary>
        public void
        subscribe(string strTable, DataChanged notify)
        {
            subscribe(strTable, notify, "");
        }

        /// <summary>
        /// Only marks the named table's empty-filter subscribers as pending. Nothing is invoked
        /// until sendChanges.
        /// </summary>
        public static void
        dataTableChanged(string strTableName)
        {
            m_mutexLock.WaitOne();
            try
            {
                DataChangeTable objTable = getTable(strTableName);
                objTable.dataChanged(strTableName);                
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }            
        }

        /// <summary>
        /// Looks up subscribers by table.TableName, so a DataTable is matched against whatever name
        /// it carries.
        /// </summary>
        public static void
        dataTableChanged(DataTable table)
        {
            m_mutexLock.WaitOne();
            try
            {
                DataChangeTable objTable = getTable(table.TableName);
                objTable.dataChanged(table);
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }
        }

        private static void
        sendChangeThread(object objList)
        {
        }

        /// <summary>
        /// Each call sends only the entries whose flag is set and whose delay has passed, then
        /// clears them. Entries still inside the delay stay flagged for a later call.
        /// </summary>
        public static void
        sendChanges()
        {
            m_mutexLock.WaitOne();
            DataChangedList delgSendList = new DataChangedList();

            try
            {
                // getTable only finds existing names here, so m_listTable is not changed while its
                // keys are enumerated.
                foreach (string strTable in m_listTable.Keys)
                {
                    DataChangedList delgGetList = getTable(strTable).getChangeList();
                    if (delgGetList.Count > 0)
                        delgSendList.AddRange(delgGetList);
                }
            }
            finally
            {
                m_mutexLock.ReleaseMutex();
            }

            // Handlers run after the mutex is released, so a slow subscriber does not block
            // subscribe or dataTableChanged. A handler that throws is skipped and, unlike in
            // triggerChanged, stays subscribed.
            foreach (DataChanged dataChanged in delgSendList)
            {
                Delegate[] eventHandlers = dataChanged.GetInvocationList();                
                foreach (Delegate handler in eventHandlers)
                {
                    try
                    {
                        handler.Method.Invoke(handler.Target, null);
                    }
                    catch
                    {
                    }
                }                
            }
        }
    }
}
