using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Manage pool of threads used to send commands overlapped.
    /// </summary>
    class CommandThreadPool
    {
        /// <summary>
        /// List of threads that will send alert commands.
        /// </summary>
        public CommandThreadList m_listThreads = new CommandThreadList(0);

        /// <summary>
        /// Data view containing all computers affected by this command
        /// pool object.
        /// </summary>
        private DataView m_viewSearchComputer = null;

        /// <summary>
        /// Delegate to send the command.
        /// </summary>
        private SendCommand m_delgSend = null;

        /// <summary>
        /// Additional count of reserved threads not used because we don't
        /// know how many threads this pool really needs.
        /// </summary>
        private int m_nReserve = 2;

        /// <summary>
        /// Search status code to include in this pool.
        /// </summary>
        private int[] m_listStatus = null;

        /// <summary>
        /// Pool of computers whose status code is nStatus.
        /// </summary>
        public CommandThreadPool(int nStatus, SendCommand dlgSend)
        {
            m_listStatus = new int[] { nStatus };
            m_delgSend = dlgSend;
        }

        public CommandThreadPool(int[] listStatus, SendCommand dlgSend)
        {
            m_listStatus = listStatus;
            m_delgSend = dlgSend;
        }

        /// <summary>
        /// Builds a filter of status codes joined by OR, such as "SearchComputerStatusCd=1 OR
        /// SearchComputerStatusCd=3", sorted by id or by name.
        /// </summary>
        public DataView createView(Welberix.DALNENOR.Data.DSSearchComputer.ComputerSummaryDataTable tableResult, bool bSortListOrder)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int nStatus in m_listStatus)
            {
                if (sb.Length > 0) sb.Append(" OR ");
                sb.AppendFormat("SearchComputerStatusCd={0}", nStatus);
            }

            string strSort = (bSortListOrder ? "SearchComputerId" : "SearchComputerNm");
            m_viewSearchComputer = new DataView(tableResult, sb.ToString(), strSort, DataViewRowState.CurrentRows);

            return m_viewSearchComputer;
        }

        public void sendCommand(int nSearchRunId)
        {
            m_delgSend(nSearchRunId, this.ComputerView, m_listThreads);
        }

        public int Reserve
        {
            get { return m_nReserve; }
            set { m_nReserve = value; }
        }

        public int Allocation
        {
            get { return m_listThreads.MaxThreadCount; }
            set { m_listThreads.MaxThreadCount = value; }
        }

        /// <summary>
        /// Threads busy beyond the allocation, such as after the allocation is lowered: 5 busy with
        /// allocation 3 gives 2.
        /// </summary>
        public int OverAllocation
        {
            get { return Math.Max(this.UsedAllocation - this.Allocation, 0); }
        }

        public int NonRunningAllocation
        {
            get { return Math.Max(this.Allocation - this.UsedAllocation, 0); }
        }

        /// <summary>
        /// Threads beyond the computers waiting plus the reserve: allocation 10, 4 computers,
        /// reserve 2 gives 4.
        /// </summary>
        public int NonRequiredAllocation
        {
            // createView must be called before this property and the ones that read the view.
            get { return Math.Max(this.Allocation - m_viewSearchComputer.Count - m_nReserve, 0); }
        }

        public int UsedAllocation
        {
            get { return m_listThreads.UsedThreadCount; }
        }

        /// <summary>
        /// Computers waiting plus threads busy: 4 waiting and 2 busy wants 6.
        /// </summary>
        public int MaxDesiredAllocation
        {
            get { return m_viewSearchComputer.Count + this.UsedAllocation; }
        }

        public int RequestExtraAllocation
        {
            get { return Math.Max(this.MaxDesiredAllocation - this.Allocation, 0); }
        }

        public DataView ComputerView
        {
            get { return m_viewSearchComputer; }
            set { m_viewSearchComputer = value; }
        }
    }
}
