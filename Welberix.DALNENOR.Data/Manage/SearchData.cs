using System;
using System.Data;

using Welberix.DALNENOR.Data.DSSearchTableAdapters;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// Saved searches. The adapter takes the calling thread's connection, so use an instance on the thread that
    /// made it.
    /// </summary>
    public class SearchData : MarshalByRefObject
    {
        private SearchTableAdapter m_adaptSearch;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SearchData()
        {
            m_adaptSearch = new SearchTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        /// <summary>
        /// The searches, not deleted, whose name is LIKE strName ("%" gives them all).
        /// </summary>
        public DSSearch.SearchDataTable getSearch(string strName)
        {
            return m_adaptSearch.GetSearchByName(strName);
        }

        public DSSearch.SearchDataTable getSearch(int nSearchId)
        {
            return m_adaptSearch.GetSearch(nSearchId);
        }

        /// <summary>
        /// Queues the changes; new rows with an id of 0 or less get real ids now.
        /// </summary>
        public void update(DSSearch.SearchDataTable tableSearch, UpdateMgr mgrUpd)
        {
            Private.NextId.assignNewId(tableSearch, tableSearch.Columns["SearchId"]);
            mgrUpd.queue(m_adaptSearch.getAdapter(), tableSearch);
        }
    }
}
