using System;

using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using static Welberix.DALNENOR.Data.DSSearchComputer;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Network;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Wraps an ISearchComputerCmd so that every step reads and writes the SearchComputer row for
    /// one id, and skips work once that row holds a cancel status.
    /// </summary>
    class CmdSearchComputerWrapper : IClientCmd
    {
        /// <summary>
        /// Status code of a search computer that failed processing.
        /// </summary>
        private const int ProcessError = SearchComputerStatus.Error;

        /// <summary>
        /// Computer data type holding the public key.
        /// </summary>
        private const int ComputerDataPubKey = SearchComputerDataType.CryptoKey;

        /// <summary>
        /// Table of search and status for this computer.
        /// </summary>
        private SearchComputerDataTable m_tableResult = null;

        /// <summary>
        /// Row of search and status for this computer.
        /// </summary>
        private SearchComputerRow m_rowResult = null;

        /// <summary>
        /// Id of search/host status for this command.
        /// </summary>
        private int m_nSearchComputerId = -1;

        /// <summary>
        /// Confugration object for managing search computer configuration.
        /// </summary>
        private SearchComputerData m_dataResult = new SearchComputerData();

        /// <summary>
        /// Object used to build commands for client computers.
        /// </summary>
        private ISearchComputerCmd m_cmdSearch = null;

        /// <summary>
        /// Set by init; getRequestString and processResponse dereference it, so init must run
        /// first.
        /// </summary>
        private Transport m_transport = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nSearchComputerId">Id of search/host status for this computer.</param>
        public CmdSearchComputerWrapper(ISearchComputerCmd cmdSearch, int nSearchComputerId)
        {
            m_cmdSearch = cmdSearch;
            m_nSearchComputerId = nSearchComputerId;
        }

        public bool isLastCmdInSession()
        {
            return m_cmdSearch.isLastCmdInSession();
        }

        public bool isFirstCmdInSession()
        {
            return m_cmdSearch.isFirstCmdInSession();
        }

        public bool isError()
        {
            // Reloads the row from the data store instead of using m_rowResult, so a status
            // written by another process is seen.
            return (loadRow().SearchComputerStatusCd == ProcessError);
        }

        /// <summary>
        /// Must call before running a command.
        /// </summary>
        public bool init(Transport transport)
        {
            m_transport = transport;
            // Keeps the table so updateResult can save the same row that the inner command
            // changes.
            loadRow(out m_tableResult, out m_rowResult);

            // A cancelled row is left untouched and false is returned, so the caller sends
            // nothing.
            if (!SearchComputerStatus.isCancelStatus(m_rowResult.SearchComputerStatusCd))
            {
                try
                {
                    m_cmdSearch.init(transport, m_rowResult);
                }
                catch (Exception excp)
                {
                    ErrorMgr.reportException("Initializing command", excp);
                    // The error is written to the row and saved before rethrowing, so the failure
                    // is stored even if the caller only logs it.
                    setException("initializing command", excp);
                    updateResult();
                    throw excp;
                }

                // Saves whatever status the inner command set during init, such as a pending
                // state.
                updateResult();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns request string formatted to send to the client computer.
        /// </summary>
        public string getRequestString()
        {
            try
            {
                string strCmd = m_cmdSearch.getCmdString(m_rowResult);
                // The command text is built and signed with the private key of the transport's
                // command security.
                return CmdHelper.buildRequestXML(strCmd, m_transport.getCmdSecurity().getPrivateKey());
            }
            catch (Exception excp)
            {
                ErrorMgr.reportException("Generating request string", excp);
                setException("generating request", excp);
                updateResult();
                throw excp;
            }
        }

        /// <summary>
        /// Set response to indicate an exception.
        /// </summary>
        /// <param name="strWhat">Description of the failed step.</param>
        /// <param name="excp">Exception that occurred.</param>
        private void setException(string strWhat, Exception excp)
        {
            if (m_rowResult != null)
            {
                // Setting this status makes isError true, which leads the command thread to close
                // the connection.
                m_rowResult.SearchComputerStatusCd = ProcessError;
                // truncateValue is used so a long stack trace still fits the SearchComputerDs
                // column.
                CmdHelper.truncateValue(m_rowResult, "SearchComputerDs",
                    String.Format("Exception while {0}: {1} - {2}",
                    strWhat, excp.Message, excp.StackTrace));
            }
        }

        /// <summary>
        /// Update field values in the database to reflect the reponse, if any
        /// was received.
        /// </summary>
        /// <param name="response">Response received from the client computer.</param>
        public void processResponse(CmdResponse response)
        {
            // Fresh read only to check for cancellation; the changes below go to m_rowResult,
            // loaded in init.
            SearchComputerRow rowResult = this.loadRow();

            if (!SearchComputerStatus.isCancelStatus(rowResult.SearchComputerStatusCd))
            {
                // Recorded before decryption so the endpoint is stored even if processing throws.
                m_rowResult.SearchComputerIPAddressDs = response.getEndPoint();

                // One UpdateMgr collects the inner command's changes and is saved with the row in
                // updateResult.
                UpdateMgr mgrUpd = new UpdateMgr();

                try
                {
                    if (m_transport.UsesEncryption)
                    {
                        // The stored public key, if any, decrypts the data; with none saved, the
                        // data is passed on as received.
                        byte[] dataPublicKey = m_dataResult.getComputerData(
                            m_rowResult.SearchComputerId, ComputerDataPubKey);
                        if (dataPublicKey != null)
                            response.decryptResponseData(dataPublicKey);
                    }
                    m_cmdSearch.processResponse(response, m_rowResult, mgrUpd);
                }
                catch (Exception excp)
                {
                    setException("processing response", excp);

                    // The raw response is read only in debug mode; otherwise the error is only
                    // written to the row.
                    if (ErrorMgr.DebugMode)
                    {
                        System.IO.Stream stReponse = response.getDataStream();
                        // The inner command may already have read the stream, so it is rewound
                        // before the dump.
                        stReponse.Seek(0, System.IO.SeekOrigin.Begin);

                        string s = "";
                        if (stReponse.Length > 0)
                        {
                            try
                            {
                                System.IO.StreamReader sr = new System.IO.StreamReader(stReponse);

                                // Caps the dump at 5242880 chars (5 x 1024 x 1024) and keeps the
                                // int cast within range.
                                int nReadCount = Math.Min(5242880, (int)stReponse.Length);  // Limit 5MG.
                                char[] cBuff = new char[nReadCount];
                                sr.ReadBlock(cBuff, 0, nReadCount);
                                s = new string(cBuff);
                            }
                            catch (Exception excpEmbed)
                            {
                                s = "Unable to read response stream for debug message: " + excpEmbed.Message;
                            }
                        }

                        ErrorMgr.reportException("Processing response", excp, s);
                    }
                }

                // The progress time is set on success and failure alike, before a single save.
                m_rowResult.SearchComputerProgressDt = DateTime.Now;
                updateResult(mgrUpd);
            }
        }

        /// <summary>
        /// Update field values in the database to reflect the reponse failure. This is used when
        /// no response is received from the remote computer.
        /// </summary>
        public void processFailure(CmdResponse response)
        {
            // As in processResponse, a cancelled row is never overwritten with a failure.
            SearchComputerRow rowResult = this.loadRow();

            if (!SearchComputerStatus.isCancelStatus(rowResult.SearchComputerStatusCd))
            {
                m_rowResult.SearchComputerStatusCd = ProcessError;
                m_rowResult.SearchComputerProgressDt = DateTime.Now;

                // Note: this overrides the value determined in processResponse method.
                m_rowResult.SearchComputerNm = response.getTargetHost();

                CmdHelper.truncateValue(m_rowResult, "SearchComputerDs",
                    String.Format("{0} failed: {1}", m_cmdSearch.getCmdName(), response.getResponseErr()));

                updateResult();
            }
        }

        /// <summary>
        /// Load the result row for this request.
        /// </summary>
        /// <returns>Result row.</returns>
        private SearchComputerRow loadRow()
        {
            SearchComputerDataTable tblResult;
            SearchComputerRow rowResult;
            return loadRow(out tblResult, out rowResult);
        }

        /// <summary>
        /// Load the result row for this request.
        /// </summary>
        /// <param name="table">Out: Target SearchComputer table.</param>
        /// <param name="row">Out: Target SearchComputer row.</param>
        /// <returns>Result row.</returns>
        private SearchComputerRow loadRow(out SearchComputerDataTable table, out SearchComputerRow row)
        {
            table = m_dataResult.getSearchComputer(m_nSearchComputerId);
            // Assumes the id matches a row; an empty table makes the indexer throw.
            row = table[0];

            return row;
        }

        /// <summary>
        /// Update the data repository to reflect current status.
        /// </summary>
        private void updateResult()
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            updateResult(mgrUpd);
        }

        /// <summary>
        /// Update the data repository to reflect current status.
        /// </summary>
        private void updateResult(UpdateMgr mgrUpd)
        {
            try
            {
                m_dataResult.update(m_tableResult, mgrUpd);
                mgrUpd.update();
            }
            catch (Exception excp)
            {
                // A failed save is reported only when the row is not cancelled, so a cancel racing
                // the save does not log errors.
                SearchComputerRow rowCheck = this.loadRow();
                if (!SearchComputerStatus.isCancelStatus(rowCheck.SearchComputerStatusCd))
                    ErrorMgr.reportException("Updating search command result", excp);
            }
        }
    }
}
