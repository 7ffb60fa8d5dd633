using System;

using Welberix.Agent.Common;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Network;
using static Welberix.DALNENOR.Data.DSSearchComputer;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Command that tells a client computer to stop the search of a computer marked for cancel,
    /// and ends its session. Not wrapped: the wrapper skips rows in a cancel status.
    /// </summary>
    class CmdCancelSearch : IClientCmd
    {
        private int m_nSearchComputerId = -1;
        private SearchComputerData m_dataResult = new SearchComputerData();
        private SearchComputerDataTable m_tableResult = null;
        private Transport m_transport = null;

        public CmdCancelSearch(int nSearchComputerId)
        {
            m_nSearchComputerId = nSearchComputerId;
        }

        /// <summary>
        /// Only a computer still marked CancelRequest is sent the command; it becomes Cancelling.
        /// </summary>
        public bool init(Transport transport)
        {
            m_transport = transport;
            m_tableResult = m_dataResult.getSearchComputer(m_nSearchComputerId);
            if (m_tableResult[0].SearchComputerStatusCd != SearchComputerStatus.CancelRequest)
                return false;
            m_tableResult[0].SearchComputerStatusCd = SearchComputerStatus.Cancelling;
            updateResult();
            return true;
        }

        public string getRequestString()
        {
            string strCmd = CmdHelper.buildSearchXML(m_tableResult[0].SearchComputerGUIDDs, "cancel", null);
            return CmdHelper.buildRequestXML(strCmd, m_transport.getCmdSecurity().getPrivateKey());
        }

        /// <summary>
        /// The reply's success is enough; its data may be encrypted and is not read.
        /// </summary>
        public void processResponse(CmdResponse response)
        {
            m_tableResult[0].SearchComputerStatusCd = SearchComputerStatus.Cancelled;
            m_tableResult[0].SearchComputerDs = "Search cancelled";
            m_tableResult[0].SearchComputerProgressDt = DateTime.Now;
            updateResult();
        }

        public void processFailure(CmdResponse response)
        {
            m_tableResult[0].SearchComputerStatusCd = SearchComputerStatus.Error;
            m_tableResult[0].SearchComputerProgressDt = DateTime.Now;
            CmdHelper.truncateValue(m_tableResult[0], "SearchComputerDs", "Cancel search failed: " + response.getResponseErr());
            updateResult();
        }

        public bool isError()
        {
            return m_tableResult != null && m_tableResult[0].SearchComputerStatusCd == SearchComputerStatus.Error;
        }

        public bool isFirstCmdInSession()
        {
            return false;
        }

        public bool isLastCmdInSession()
        {
            return true;
        }

        private void updateResult()
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            m_dataResult.update(m_tableResult, mgrUpd);
            mgrUpd.update();
        }
    }
}
