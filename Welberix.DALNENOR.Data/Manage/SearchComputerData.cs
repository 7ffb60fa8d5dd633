using System;
using System.Collections.Generic;
using System.Data;

using Welberix.DALNENOR.Data.DSSearchComputerTableAdapters;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// The computers of search runs and the data kept for each (SearchComputerDataType). The adapters take the
    /// calling thread's connection, so use an instance on the thread that made it.
    /// </summary>
    public class SearchComputerData : MarshalByRefObject
    {
        /// <summary>
        /// The data of one computer and type; saving a row replaces what was kept.
        /// </summary>
        private class ComputerDataTableAdapter : DbTableAdapter
        {
            public ComputerDataTableAdapter()
                : base("SearchComputerData", 2, "SearchComputerId", "SearchComputerDataTypeCd", "SearchComputerDataDs")
            {
            }

            protected override string InsertVerb { get { return "INSERT OR REPLACE"; } }

            public byte[] GetData(int nSearchComputerId, int nDataType)
            {
                return scalar("SELECT SearchComputerDataDs FROM SearchComputerData WHERE SearchComputerId = @p0 AND SearchComputerDataTypeCd = @p1",
                    nSearchComputerId, nDataType) as byte[];
            }
        }

        /// <summary>
        /// The statuses of a computer still searching, which a cancel request stops.
        /// </summary>
        private static readonly int[] s_listRunningStatus = { SearchComputerStatus.Starting, SearchComputerStatus.WaitingForProgress,
            SearchComputerStatus.Running, SearchComputerStatus.ResultsReady, SearchComputerStatus.Queueing,
            SearchComputerStatus.WaitingForResults, SearchComputerStatus.Running_RetrievingResults };

        private SearchComputerTableAdapter m_adaptSearchComputer;
        private ComputerDataTableAdapter m_adaptComputerData;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SearchComputerData()
        {
            m_adaptSearchComputer = new SearchComputerTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
            m_adaptComputerData = new ComputerDataTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        public DSSearchComputer.SearchComputerDataTable getSearchComputer(int nSearchComputerId)
        {
            return m_adaptSearchComputer.GetSearchComputer(nSearchComputerId);
        }

        public DSSearchComputer.SearchComputerDataTable getSearchComputerByRunId(int nSearchRunId)
        {
            return m_adaptSearchComputer.GetSearchComputerByRunId(nSearchRunId);
        }

        public DSSearchComputer.ComputerSummaryDataTable getSearchComputerSummary(int nSearchRunId)
        {
            return m_adaptSearchComputer.GetComputerSummary(nSearchRunId);
        }

        /// <summary>
        /// Saves the changes now; new rows get their real ids first.
        /// </summary>
        public DSSearchComputer.SearchComputerDataTable update(DSSearchComputer.SearchComputerDataTable tableSearchComputer)
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            update(tableSearchComputer, mgrUpd);
            mgrUpd.update();
            return tableSearchComputer;
        }

        /// <summary>
        /// Queues the changes; new rows with an id of 0 or less get real ids now.
        /// </summary>
        public void update(DataTable tableSearchComputer, UpdateMgr mgrUpd)
        {
            Private.NextId.assignNewId(tableSearchComputer, tableSearchComputer.Columns["SearchComputerId"]);
            mgrUpd.queue(m_adaptSearchComputer.getAdapter(), tableSearchComputer);
        }

        /// <summary>
        /// The data of this type kept for the computer, or null when there is none.
        /// </summary>
        public byte[] getComputerData(int nSearchComputerId, int nDataType)
        {
            return m_adaptComputerData.GetData(nSearchComputerId, nDataType);
        }

        /// <summary>
        /// Queues keeping data of this type for the computer, in place of any kept before.
        /// </summary>
        public void setComputerData(int nSearchComputerId, int nDataType, byte[] data, UpdateMgr mgrUpd)
        {
            DataTable tableData = new DataTable("SearchComputerData");
            tableData.Columns.Add("SearchComputerId", typeof(int));
            tableData.Columns.Add("SearchComputerDataTypeCd", typeof(int));
            tableData.Columns.Add("SearchComputerDataDs", typeof(byte[]));
            tableData.Rows.Add(nSearchComputerId, nDataType, data);
            mgrUpd.queue(m_adaptComputerData.getAdapter(), tableData);
        }

        /// <summary>
        /// Asks the run's computers that are still searching to cancel.
        /// </summary>
        public void cancelSearchRun(int nSearchRunId)
        {
            m_adaptSearchComputer.UpdateStatus("SearchRunId", nSearchRunId, SearchComputerStatus.CancelRequest, s_listRunningStatus);
        }

        /// <summary>
        /// Asks the computer, if still searching, to cancel.
        /// </summary>
        public void cancelSearchComputer(int nSearchComputerId)
        {
            m_adaptSearchComputer.UpdateStatus("SearchComputerId", nSearchComputerId, SearchComputerStatus.CancelRequest, s_listRunningStatus);
        }

        /// <summary>
        /// The commands that delete what was kept for the computer: File its found files, Content only their
        /// stored result XML, All the found files and the other data kept for it.
        /// </summary>
        public List<string> deleteSearchComputerCmds(int nSearchComputerId, int nDeleteHistoryType)
        {
            List<string> listCmds = new List<string>();
            if (nDeleteHistoryType == DeleteHistoryType.Content)
                listCmds.Add(string.Format("UPDATE SearchComputerFile SET SearchComputerFileDataDs = '' WHERE SearchComputerId = {0}", nSearchComputerId));
            else
                listCmds.Add(string.Format("DELETE FROM SearchComputerFile WHERE SearchComputerId = {0}", nSearchComputerId));
            if (nDeleteHistoryType == DeleteHistoryType.All)
                listCmds.Add(string.Format("DELETE FROM SearchComputerData WHERE SearchComputerId = {0}", nSearchComputerId));
            return listCmds;
        }
    }
}
