using System;
using System.Data;

namespace Welberix.DALNENOR.Data.Client
{
    /// <summary>
    /// Passes change notifications on to a DataTableChanged delegate; a MarshalByRefObject so the notifier can
    /// call it across remoting.
    /// </summary>
    public class DataTableChangedWrapper : MarshalByRefObject
    {
        private DataTableChanged m_delgNotify;

        public DataTableChangedWrapper(DataTableChanged delgNotify)
        {
            m_delgNotify = delgNotify;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void DataTableChangedNotification(DataTable table)
        {
            m_delgNotify(table);
        }
    }
}
