using System;
using System.Data;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// What the user last entered, by history slot (Constant.*History). The adapter takes the calling thread's
    /// connection, so use an instance on the thread that made it.
    /// </summary>
    public class ApplicationHistoryData : MarshalByRefObject
    {
        /// <summary>
        /// Saving a row replaces the value kept in its slot.
        /// </summary>
        private class HistoryTableAdapter : DbTableAdapter
        {
            public HistoryTableAdapter()
                : base("ApplicationHistory", 1, "ApplicationHistoryId", "ApplicationHistoryValueDs")
            {
            }

            protected override string InsertVerb { get { return "INSERT OR REPLACE"; } }

            public string GetValue(int nHistoryId)
            {
                return scalar("SELECT ApplicationHistoryValueDs FROM ApplicationHistory WHERE ApplicationHistoryId = @p0", nHistoryId) as string;
            }
        }

        private HistoryTableAdapter m_adaptHistory;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public ApplicationHistoryData()
        {
            m_adaptHistory = new HistoryTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        /// <summary>
        /// The value kept in the slot, or "" when none is.
        /// </summary>
        public string getHistoryItem(int nHistoryId)
        {
            return m_adaptHistory.GetValue(nHistoryId) ?? "";
        }

        /// <summary>
        /// Saves the value now.
        /// </summary>
        public void updateHistoryItem(int nHistoryId, string strValue)
        {
            DataTable tableHistory = new DataTable("ApplicationHistory");
            tableHistory.Columns.Add("ApplicationHistoryId", typeof(int));
            tableHistory.Columns.Add("ApplicationHistoryValueDs", typeof(string));
            tableHistory.Rows.Add(nHistoryId, strValue);
            UpdateMgr mgrUpd = new UpdateMgr();
            mgrUpd.queue(m_adaptHistory.getAdapter(), tableHistory);
            mgrUpd.update();
        }
    }
}
