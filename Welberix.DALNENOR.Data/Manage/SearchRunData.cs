/*
 * Reads, creates, deletes and saves search run records through three table adapters that share the
 * calling thread's database connection. Deletes are first built as lists of SQL command strings
 * and then run in one Private.Util.execUpdate call, after which the "SearchRun" table change is
 * announced. New runs are added to an in-memory table and written later through an UpdateMgr
 * queue. History reads can be narrowed to a date range or enriched with per-run target success and
 * error counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Data.DSSearchRunTableAdapters;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// Derives from MarshalByRefObject, so remoting callers get a proxy to this instance, which the
    /// null lease below keeps alive.
    /// </summary>
    public class SearchRunData : MarshalByRefObject
    {
        #region data members

        // Adapters
        private SearchRunTableAdapter m_adaptSearchRun;
        private SearchRunHistoryTableAdapter m_adaptSearchRunHistory;
        private SearchRunTargetSummaryTableAdapter m_adaptSearchRunTargetSummary;

        #endregion

        public override object InitializeLifetimeService()
        {
            // set the lifetime policy to infinite lease time
            return null;
        }
        /// <summary>
        /// Each adapter is given ConnectionMgr.getThreadDBConnection(), so every query made through
        /// this object runs on the connection for the thread that built it.
        /// </summary>
        public SearchRunData()
        {
            m_adaptSearchRun = new SearchRunTableAdapter();
            m_adaptSearchRun.Connection = ConnectionMgr.getThreadDBConnection();

            m_adaptSearchRunHistory = new SearchRunHistoryTableAdapter();
            m_adaptSearchRunHistory.Connection = ConnectionMgr.getThreadDBConnection();

            m_adaptSearchRunTargetSummary = new SearchRunTargetSummaryTableAdapter();
            m_adaptSearchRunTargetSummary.Connection = ConnectionMgr.getThreadDBConnection();
        }
        /// <summary>
        /// The commands for every id are built before anything runs. If one listed run is still
        /// running, the exception is thrown while building, and none of the runs are deleted.
        /// </summary>
        public void deleteSearchRunList(List<int> listDel, int nDeleteHistoryType) 
        {
            List<string> listCmds = new List<string>();
            foreach (int nSearchRunId in listDel)
                listCmds.AddRange(deleteSearchRunCmds(nSearchRunId, nDeleteHistoryType));
            Private.Util.execUpdate(listCmds.ToArray());
            UpdateNotificationMgr.dataTableChanged("SearchRun");
        }
        /// <summary>
        /// The change notification is raised once, after all the commands have run.
        /// </summary>
        public void deleteAllSearchRuns(int nSearchId, int nDeleteHistoryType) // delete all the results for this search id
        {
            Private.Util.execUpdate(deleteAllSearchRunCmds(nSearchId, nDeleteHistoryType).ToArray());
            UpdateNotificationMgr.dataTableChanged("SearchRun");
        }
        public List<string> deleteAllSearchRunCmds(int nSearchId, int nDeleteHistoryType)
        {
            // Only SearchRunId is read from each row, so the target summary query is skipped by
            // passing false.
            DSSearchRun.SearchRunHistoryDataTable tableSearchRuns = getSearchRunHistory(nSearchId, false); 
            List<string> listCmds = new List<string>();
            foreach (DSSearchRun.SearchRunHistoryRow row in tableSearchRuns)
                listCmds.AddRange(deleteSearchRunCmds(row.SearchRunId, nDeleteHistoryType));
            return listCmds;
        }
        /// <summary>
        /// Returns commands without running them, so callers can combine them with other deletes
        /// into one execUpdate batch.
        /// </summary>
        public List<string> deleteSearchRunCmds(int nSearchRunId, int nDeleteHistoryType)
        {
            // The run is expected to exist, because the first row is read with no count check.
            DSSearchRun.SearchRunDataTable tableRun = getSearchRun(nSearchRunId);
            if (SearchRunStatus.isRunning(tableRun[0].SearchRunStatusCd))
                throw new Exception("Search is still running.");

            // Child data is removed first: each search computer of this run adds its own delete
            // commands, using the same history type.
            SearchComputerData mgrSearchComputer = new SearchComputerData();
            DSSearchComputer.SearchComputerDataTable tableSearchComputer = mgrSearchComputer.getSearchComputerByRunId(nSearchRunId);
            List<string> listCmds = new List<string>();
            foreach (DSSearchComputer.SearchComputerRow row in tableSearchComputer)
                listCmds.AddRange(mgrSearchComputer.deleteSearchComputerCmds(row.SearchComputerId, nDeleteHistoryType));

            // With the All delete type the run row is kept and only marked Deleted, so it
            // drops out of active use but its record survives. Any other type removes just the
            // per-computer data and leaves the run status unchanged.
            if (nDeleteHistoryType == DeleteHistoryType.All)
                listCmds.Add(string.Format("UPDATE SearchRun SET SearchRunStatusCd={0} WHERE SearchRunId={1}",
                    SearchRunStatus.Deleted, nSearchRunId));

            return listCmds;
        }
        /// <summary>
        /// The row exists only in memory until the table is passed to update. Passing the same
        /// table back in lets several new runs be saved together, and NextId draws each id from
        /// that table.
        /// </summary>
        public DSSearchRun.SearchRunDataTable addNewSearchRun(int nSearchId, string strSearchCriteria, int nSearchRunType,
            DSSearchRun.SearchRunDataTable tableRun)
        {
            if (tableRun == null)
                tableRun = new DSSearchRun.SearchRunDataTable();
            DSSearchRun.SearchRunRow rowSearchRun = tableRun.NewSearchRunRow();

            rowSearchRun.SearchRunId = Private.NextId.getNextId(tableRun);
            rowSearchRun.SearchId = nSearchId;
            rowSearchRun.SearchRunStartDt = DateTime.Now;
            rowSearchRun.SearchRunCriteriaDs = strSearchCriteria;
            // Every new run starts as Starting, which abandonActiveSearches treats as active.
            rowSearchRun.SearchRunStatusCd = SearchRunStatus.Starting;
            rowSearchRun.SearchRunTypeCd = nSearchRunType;

            tableRun.AddSearchRunRow(rowSearchRun);
            return tableRun;
        }
        public DSSearchRun.SearchRunDataTable getSearchRun(int nSearchRunId)
        {
            return m_adaptSearchRun.GetSearchRun(nSearchRunId);
        }
        public DSSearchRun.SearchRunDataTable getSearchRunExtra(int nSearchRunId)
        {
            return m_adaptSearchRun.GetSearchRunExtra(nSearchRunId);
        }
        public DSSearchRun getSearchRunDS(int nSearchRunId)
        {
            DSSearchRun dsSearchRun = new DSSearchRun();
            // Fills only the SearchRun table of a new DataSet, so the other tables in the returned
            // set are empty.
            m_adaptSearchRun.Fill(dsSearchRun.SearchRun, nSearchRunId);
            return dsSearchRun;
        }
        /// <param name="nSearchId">the search id of the search definition</param>
        /// <param name="dtAfter">filter for search runs on or after this date</param>
        /// <param name="dtBefore">filter for search runs before this date</param>
        /// <returns>rows that come after a particular run date</returns>
        public DSSearchRun.SearchRunHistoryDataTable getSearchRunHistory(int nSearchId, DateTime dtAfter, DateTime dtBefore)
        {
            DSSearchRun.SearchRunHistoryDataTable tableResult = getSearchRunHistory(nSearchId, false);

            // The rows that match are the ones discarded: those that start before dtAfter or after
            // dtBefore. A run that starts exactly at dtBefore is kept, because only a later start
            // is removed. The dates go into DataTable filter # literals in the sortable "s"
            // format.
            string strSelect = string.Format("(SearchRunStartDt < #{0:s}#) OR (SearchRunStartDt > #{1:s}#)", dtAfter, dtBefore);
            DataRow[] rowsNotIncluded = tableResult.Select(strSelect);
            foreach (DataRow row in rowsNotIncluded)
                row.Delete();
            // AcceptChanges removes the deleted rows for good. Without it they would stay in the
            // table in the Deleted state, and a later save could delete them from the database.
            tableResult.AcceptChanges();
            return tableResult;

        }
        public DSSearchRun.SearchRunHistoryDataTable getSearchRunHistory(int nSearchId)
        {
            // This overload always merges the target counts.
            return getSearchRunHistory(nSearchId, true);
        }
        public DSSearchRun.SearchRunHistoryDataTable getSearchRunHistory(int nSearchId, bool bIncludeTargetData)
        {
            DSSearchRun.SearchRunHistoryDataTable table = m_adaptSearchRunHistory.GetSearchRunHistory(nSearchId);
            if (bIncludeTargetData)
            {
                DSSearchRun.SearchRunTargetSummaryDataTable tableTargetSummary = m_adaptSearchRunTargetSummary.GetData( nSearchId );
                foreach (DSSearchRun.SearchRunTargetSummaryRow rowSummary in tableTargetSummary)
                {
                    // Summary rows are matched to history rows by SearchRunId. A summary with no
                    // matching history row is ignored, and a history row with no summary keeps the
                    // counts the history query loaded.
                    DSSearchRun.SearchRunHistoryRow rowResult = table.FindBySearchRunId(rowSummary.SearchRunId);
                    if (rowResult != null)
                    {
                        rowResult.TargetSuccessNr = rowSummary.TargetSuccessNr;
                        rowResult.TargetErrorNr = rowSummary.TargetErrorNr;
                    }
                }
            }
            return table;
        }
        public DSSearchRun.SearchRunHistoryDataTable getRecentSearchRun()
        {
            return m_adaptSearchRunHistory.GetRecentSearchRun();
        }
        public DSSearchRun getSearchRunHistoryDS(int nSearchId)
        {
            DSSearchRun dsSearchRun = new DSSearchRun();
            m_adaptSearchRunHistory.Fill(dsSearchRun.SearchRunHistory, nSearchId);
            return dsSearchRun;
        }
        public DSSearchRun.SearchRunHistoryDataTable getActiveSearchRun()
        {
            return m_adaptSearchRunHistory.GetActiveSearchRun();
        }
        /// <summary>
        /// Starting and running Auto runs are marked Abandoned with the current time as their
        /// end date. Runs of other types are left as they are.
        /// </summary>
        public void abandonActiveSearches()
        {
            // The end date is written as a quoted "yyyy-MM-dd HH:mm:ss" string, taken from the
            // local clock.
            string strCmd = "UPDATE SearchRun SET SearchRunStatusCd={0},  SearchRunEndDt = '{1:yyyy-MM-dd HH:mm:ss}'" +
                "  WHERE SearchRun.SearchRunStatusCd IN ({2}, {3} )" +
                "  AND SearchRun.SearchRunTypeCd = {4}";
            strCmd = string.Format(strCmd, SearchRunStatus.Abandoned,
                DateTime.Now, SearchRunStatus.Starting, SearchRunStatus.Running, SearchRunType.Auto);

            Private.Util.execUpdate(strCmd);
        }
        /// <summary>
        /// Queues the table and writes it at once, then returns the same table instance that was
        /// passed in.
        /// </summary>
        public DSSearchRun.SearchRunDataTable update(DSSearchRun.SearchRunDataTable tableSearchRun)
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            update(tableSearchRun, mgrUpd);
			mgrUpd.update();
			return tableSearchRun;
        }
        /// <summary>
        /// This only queues the table. Nothing is written until the caller runs mgrUpd.update(), so
        /// several tables can be saved in one pass.
        /// </summary>
        public void update(DataTable tableSearchRun, UpdateMgr mgrUpd)
        {
            mgrUpd.queue(m_adaptSearchRun.getAdapter(), tableSearchRun);
        }

    }
}
