using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using Welberix.DALNENOR;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using Welberix.Search.Core;
using Welberix.Network;

namespace Welberix.DALNENOR.Monitor.Command
{
    public class MonitorThread
    {
        /// <summary>
        /// Upper bound and initial count of the named system semaphore shared by every
        /// MonitorThread in the process; the GUID name makes it visible to other processes too.
        /// </summary>
        private const int MAX_SEMAPHORE = 99999;
        private const string SEMAPHORE_NAME = "939954F8-B1D3-459a-B680-8F1EC6CB5E26";
        /// <summary>
        /// Static, so all monitor threads take a slot from the same semaphore; each run takes one
        /// slot in monitorSearchRun.
        /// </summary>
        private static Semaphore m_semaphoreSearchService = new Semaphore(MAX_SEMAPHORE, MAX_SEMAPHORE, SEMAPHORE_NAME);

        private PoolList m_listThreadPools = new PoolList();

        private EventWaitHandle m_eventStop = null;
        private EventWaitHandle m_eventFinished = null;
        private EventWaitHandle m_eventCancelPending = null;

        private DSSearchRun.SearchRunRow m_rowRun = null;
        private int m_nPort = -1;
        private string m_strPubKeyBase64 = "";
        private int m_nProgressChecksPerMinute = -1;
        private int m_nProgressDelayMSecs = 1000;
        private DateTime m_dtNextProgressSend = DateTime.Now;

        private SearchConfig m_configSearch = new SearchConfig();
        private SearchCriteria m_criteria = null;
        private bool m_bSearchListOrder = false;

        private Dictionary<int,TransportMgr> m_mapTransportMgrs = new Dictionary<int,TransportMgr>();

        private volatile bool m_bRunning = true;
        public bool isRunning()
        {
            return m_bRunning;
        }
        private void setRunning(bool bSet)
        {
            m_bRunning = bSet;
        }

        private BasicConnectionInfo m_infoSearchRunConnection = null;

        public event CommandSentEventHandler StartSearch = null;
        public event CommandSentEventHandler GetProgress = null;
        public event CommandSentEventHandler GetFinalResult = null;
        public event CommandSentEventHandler CancelSearch = null;

        /// <summary>
        /// Throws before any state is set if the registration check returns a non-empty message, so
        /// a failed check yields no usable monitor.
        /// </summary>
        public MonitorThread(EventWaitHandle eventStop, EventWaitHandle eventFinished)
        {
            RegCodeMgr mgrReg = new RegCodeMgr();
            string strMgrRegCode = mgrReg.checkRegCode();
            if (strMgrRegCode.Length != 0)
                throw new Exception("Problem with registration code: " + strMgrRegCode);

            setRunning(true);
            m_nProgressChecksPerMinute = m_configSearch.ProgressChecksPerMinutePerSearchRun;
            m_bSearchListOrder = m_configSearch.SearchListOrder;
            m_eventStop = eventStop;
            m_eventFinished = eventFinished;

            // Spacing between progress requests, e.g. 4 checks per minute gives 60000 / 4 = 15000
            // ms; a rate above 60000 per minute truncates to 0 and is raised to 1 ms.
            m_nProgressDelayMSecs = (int)((double)60000 / (double)m_nProgressChecksPerMinute);
            if( m_nProgressDelayMSecs == 0 )
                m_nProgressDelayMSecs = 1;
    
            m_nPort = m_configSearch.Port;
            m_strPubKeyBase64 = Convert.ToBase64String(m_configSearch.PublicKey);
        }

        private bool allThreadsFree()
        {
            foreach (CommandThreadPool p in m_listThreadPools)
            {
                if (!p.m_listThreads.allThreadsFree())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Thread entry point; objSearchRunId must be a boxed int. Loops until stop is signalled,
        /// the run leaves a running status, or all work is done, and always signals m_eventFinished
        /// on exit.
        /// </summary>
        public void monitorSearchRun(object objSearchRunId)
        {
            bool bSlotTaken = false;
            try
            {
                // Keys match rowSend.TransportTypeCd in createTransport: 3 admin share (throttled
                // by MaxAdminShareSearches), 2 named pipe, 1 socket. Add throws on a duplicate
                // key, so this method can run only once per instance.
                m_mapTransportMgrs.Add( (int)TransportType.AdminShare, new TransportMgr(m_configSearch.MaxAdminShareSearches));
                m_mapTransportMgrs.Add( (int)TransportType.AutoPipeService, new TransportMgr());
                m_mapTransportMgrs.Add( (int)TransportType.ManualSocket, new TransportMgr());
            
                // Takes one slot of the shared semaphore for the life of the run; it is given
                // back when the run ends.
                bSlotTaken = m_semaphoreSearchService.WaitOne();
                   
                int nSearchRunId = (int)objSearchRunId;
                m_eventCancelPending = EventMgr.getCancelRunEvent(nSearchRunId);
                m_rowRun = null;
                setupThreadPools();
            
                SearchComputerData dataComputer = new SearchComputerData();
                SearchRunData dataRun = new SearchRunData();
                bool bCont = true;

                while (keepRunning() && bCont)
                {
                    DSSearchRun.SearchRunDataTable dtSearchRun = dataRun.getSearchRun(nSearchRunId);
                    // Assumes the run row exists; an empty table throws here and the run ends
                    // through the catch block.
                    m_rowRun = dtSearchRun[0];

                    // Criteria are parsed once from the first row read and reused by getProgress
                    // for every later pass.
                    if (m_criteria == null)
                    {
                        m_criteria = new SearchCriteria();
                        m_criteria.LoadXML(m_rowRun.SearchRunCriteriaDs, true);
                    }

                    if (SearchRunStatus.isRunning(dtSearchRun[0].SearchRunStatusCd))
                    { 
                        bool bAllThreadsFree = allThreadsFree();
                        
                        DSSearchComputer.ComputerSummaryDataTable listSearchComputer = dataComputer.getSearchComputerSummary(nSearchRunId);
                        int nActiveSearches = getActiveSearchCount(listSearchComputer);
                        bool bIsActiveSearches = (nActiveSearches > 0);

                        bool bAllSearched = false;
                        if (bIsActiveSearches)
                        {
                            int nInProgressSearches = getInProgressSearchCount(listSearchComputer);
                            // Every active computer is in an in-progress state and no command
                            // thread is busy, so nothing is left to send.
                            bAllSearched = (nInProgressSearches == nActiveSearches) && bAllThreadsFree;
                        }

                        if ( bIsActiveSearches && !bAllSearched)
                        {
                            sendPendingRequests(nSearchRunId, listSearchComputer);                        
                        }
                        else
                        {                        
                            // Status is written only when no command thread is still busy;
                            // otherwise the loop comes back after the wait and checks again.
                            if (keepRunning() && allThreadsFree())
                            {
                                // Abandoned when every active search reached an in-progress state,
                                // otherwise Finished; the loop ends after this single update.
                                if (bAllSearched)
                                    dtSearchRun[0].SearchRunStatusCd = SearchRunStatus.Abandoned;
                                else
                                    dtSearchRun[0].SearchRunStatusCd = SearchRunStatus.Finished;
 
                                dtSearchRun[0].SearchRunEndDt = DateTime.Now;
                                                               
                                dataRun.update(dtSearchRun);
                                bCont = false;
                            }
                        }

                        if (isRunning())
                        {
                          WaitHandle[] cSyncEvents = new WaitHandle[2];
                          cSyncEvents[0] = m_eventStop;
                          cSyncEvents[1] = m_eventCancelPending;
                          // Wakes early on stop or cancel, otherwise rechecks the run once a
                          // second.
                          WaitHandle.WaitAny(cSyncEvents, 1000, true);
                        }                   
                    }
                    else
                    {
                        bCont = false;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMgr.reportException("Monitoring search", e);
            }
            finally
            {
                // Cleanup runs even after an exception, so every command thread is cancelled and
                // each transport manager disposed before finished is signalled.
                foreach (CommandThreadPool p in m_listThreadPools)
                {
                    p.m_listThreads.cancelAllThreads();
                }
                try
                {
                    foreach (TransportMgr m in m_mapTransportMgrs.Values)
                        m.Dispose();
                }
                catch {}
                if (bSlotTaken)
                    m_semaphoreSearchService.Release();
                setRunning(false);
                m_eventFinished.Set();

                ThreadObjectMgr.clearThreadCache();
            }
        }

        private bool keepRunning()
        {
            // Zero timeout only polls the event; true means the stop event is signalled.
            return !m_eventStop.WaitOne(0, true);
        }
        private bool isCancelPending()
        {
            return m_eventCancelPending.WaitOne(0, true);
        }
        private void clearCancelPending()
        {
            m_eventCancelPending.Reset();
        }
        private bool runningNormal()
        {
            return ( keepRunning() && !isCancelPending() );
        }

        private int getActiveSearchCount(DSSearchComputer.ComputerSummaryDataTable tableResult)
        {
            // Computers in any of these status codes count as active.
            string strFilter = string.Format("SearchComputerStatusCd IN ({0})", Util.getFilterString( new int[]{ SearchComputerStatus.Starting, SearchComputerStatus.Running, SearchComputerStatus.Running_RetrievingResults, SearchComputerStatus.WaitingForProgress, SearchComputerStatus.ResultsReady, SearchComputerStatus.Queueing, SearchComputerStatus.CancelRequest }));
            DataRow[] listRows = tableResult.Select(strFilter);

            return listRows.Length;
        }

        private int getInProgressSearchCount(DSSearchComputer.ComputerSummaryDataTable tableResult)
        {
            // Only the first two arguments fill the format, so the filter is IN (1, 2).
            string strFilter = string.Format("SearchComputerStatusCd IN ({0}, {1})", SearchComputerStatus.Starting, SearchComputerStatus.WaitingForProgress, SearchComputerStatus.WaitingForResults);
            DataRow[] listRows = tableResult.Select(strFilter);

            return listRows.Length;
        }

        /// <summary>
        /// Each pool maps status codes to the handler that sends commands for them; cancel is added
        /// first.
        /// </summary>
        private void setupThreadPools()
        {
            m_listThreadPools.Add(new CommandThreadPool(SearchComputerStatus.CancelRequest, new SendCommand(cancelSearch)));   
            m_listThreadPools.Add(new CommandThreadPool(SearchComputerStatus.Queueing, new SendCommand(startSearch)));
            m_listThreadPools.Add(new CommandThreadPool(new int[]{ SearchComputerStatus.Running, SearchComputerStatus.Running_RetrievingResults }, new SendCommand(getProgress)));
            m_listThreadPools.Add(new CommandThreadPool(SearchComputerStatus.ResultsReady, new SendCommand(getFinalResult)));
        }

        private void sendPendingRequests(int nSearchRunId, DSSearchComputer.ComputerSummaryDataTable tableResult)
        {        
            foreach (CommandThreadPool p in m_listThreadPools)
                p.createView(tableResult, m_bSearchListOrder);

            // Views are built first so the available command threads can be split across the
            // pools.
            CommandThreadPoolMgr.allocateThreads(m_listThreadPools, m_configSearch.MaxCommThreads);

            foreach (CommandThreadPool p in m_listThreadPools)
                p.sendCommand(nSearchRunId);
        }

        #region threadHandlers
        /// <summary>
        /// The run login is read once and cached so every computer in the run uses the same user
        /// and password; only the computer name changes per row.
        /// </summary>
        private BasicConnectionInfo getConnectionInfo(DSSearchComputer.ComputerSummaryRow rowSend)
        {
            // We need to generate the defautl login details here rather than within the threads
            // The user has selcted more than one computer on the run (with no search login) and
            // the dialog will have allowed them to select separate password for each (yielding a default password)
            // The InMemoryData expects to know the default password at the time the a search computer is added/removed
            // rather that when the threads start
            if (m_infoSearchRunConnection == null)
            {
                bool bLogin = false;
                string strUser = "";
                string strPassword = "";
                InMemoryData.getSearchRunLogin(rowSend.SearchRunId, out bLogin, out strUser, out strPassword);

                if (bLogin)
                    m_infoSearchRunConnection = new BasicConnectionInfo("", strUser, strPassword);
                else
                    m_infoSearchRunConnection = new BasicConnectionInfo("", "", "");
            }

            return new BasicConnectionInfo(rowSend.SearchComputerNm, m_infoSearchRunConnection.User, m_infoSearchRunConnection.Password);
        }

        private Transport createTransport(DSSearchComputer.ComputerSummaryRow rowSend, IClientCmd cmd)
        {
            BasicConnectionInfo infoConnect = getConnectionInfo(rowSend);
            string strServiceName = rowSend.SearchComputerGUIDDs;
            ITransportFactory factory = null;
            switch (rowSend.TransportTypeCd)
            {
                case (int)TransportType.AutoPipeService:
                    factory = new NamedPipeTransportFactory(infoConnect, strServiceName, m_strPubKeyBase64);
                    break;
                case (int)TransportType.AdminShare:
                    factory = new AdminShareTransportFactory(infoConnect);
                    break;
                case (int)TransportType.ManualSocket:
                    factory = new SocketTransportFactory(rowSend.SearchComputerNm, m_nPort);
                    break;
                default:
                    throw new Exception("Unknown transport type specified for send command");
            }
            // Unknown transport codes have already thrown in the switch above, so the key exists
            // here.
            TransportMgr mgr = m_mapTransportMgrs[rowSend.TransportTypeCd];
            return mgr.getTransport(factory, strServiceName, cmd);
        }

        private bool sendCmd(CommandThreadList listThreads, IClientCmd cmd, DSSearchComputer.ComputerSummaryRow rowComputer)
        {
            Transport cTransport = createTransport(rowComputer, cmd);
            // A null transport is treated as "continue with the next computer".
            if (cTransport != null)
                return listThreads.sendCmdToHost(cTransport, cmd);
            else
                return true;
        }

        private bool sendSearchCmd(CommandThreadList listThreads, DSSearchComputer.ComputerSummaryRow rowResult, ISearchComputerCmd cmd)
        {
            CmdSearchComputerWrapper cmdComputer = new CmdSearchComputerWrapper(cmd, rowResult.SearchComputerId);           
            return sendCmd(listThreads, cmdComputer, rowResult);            
        }

        private void cancelSearch(int nSearchRunId, DataView viewCancelRequest, CommandThreadList listThreads)
        {
            // Responsive computers are cancelled first.
            viewCancelRequest.Sort = "SearchComputerResponsiveIn DESC";
            
            foreach (DataRowView r in viewCancelRequest)
            {
                if (!keepRunning())
                    break;
                DSSearchComputer.ComputerSummaryRow rowResult = (DSSearchComputer.ComputerSummaryRow)r.Row;
                CmdCancelSearch cmdCancel = new CmdCancelSearch(rowResult.SearchComputerId);

                // Each transport manager is told about the cancel before the cancel command goes
                // out.
                foreach (TransportMgr m in m_mapTransportMgrs.Values)
                    m.cancelSearch(rowResult.SearchComputerGUIDDs);

                bool bContinue = sendCmd(listThreads, cmdCancel, rowResult);
                if (!bContinue)
                    break;

                if (CancelSearch != null)
                    CancelSearch(this, new CommandSentEventArgs(rowResult));
            }

            // Reset after the pass even if it ended early, so a new cancel must be signalled for
            // another pass.
            clearCancelPending();
        }

        private void startSearch(int nSearchRunId, DataView viewQueuing, CommandThreadList listThreads)
        {           
           foreach (DataRowView r in viewQueuing)
           {
                if (!runningNormal())
                {
                    break;
                }
               
                DSSearchComputer.ComputerSummaryRow rowResult = (DSSearchComputer.ComputerSummaryRow)r.Row;
                CmdStartSearch cmdStart = new CmdStartSearch(m_rowRun);

                bool bContinue = sendSearchCmd(listThreads, rowResult, cmdStart);
                if (!bContinue)
                    break;

                if (StartSearch != null)
                    StartSearch(this, new CommandSentEventArgs(rowResult));
            }
        }

        private void getProgress(int nSearchRunId, DataView viewProgress, CommandThreadList listThreads)
        {
            // Oldest progress first; the loop stops at the first row not yet due, since later rows
            // are newer.
            viewProgress.Sort = "SearchComputerProgressDt";
           
           foreach (DataRowView r in viewProgress)
           {
                // One progress request per delay period across the whole run, not per computer.
                if ( !runningNormal() ||
                    (m_dtNextProgressSend > DateTime.Now) )
                    break;
               
                DSSearchComputer.ComputerSummaryRow rowResult = (DSSearchComputer.ComputerSummaryRow) r.Row;

                if (rowResult.SearchComputerProgressDt.AddMilliseconds(m_nProgressDelayMSecs) < DateTime.Now)
                {
                    // Results are streamed only when the search looks for text content.
                    bool bResultsToStream = (m_criteria.ContainingText.Length > 0);
                    CmdGetProgress cmdProgress = new CmdGetProgress(bResultsToStream);

                    bool bContinue = sendSearchCmd(listThreads, rowResult, cmdProgress);

                    if (bContinue)
                    {
                        // Set only after a send that lets the loop continue, so a stop request
                        // does not push back the next progress check.
                        m_dtNextProgressSend = DateTime.Now.AddMilliseconds(m_nProgressDelayMSecs);
                        if (GetProgress != null)
                            GetProgress(this, new CommandSentEventArgs(rowResult));
                    }
                    else
                        break;
                }
                else
                    break;
           }
        }

        private void getFinalResult(int nSearchRunId, DataView viewFinalResult, CommandThreadList listThreads)
        {
           foreach (DataRowView r in viewFinalResult)
           {
               if (!runningNormal())
               {
                   break;
               }
               
               DSSearchComputer.ComputerSummaryRow rowResult = (DSSearchComputer.ComputerSummaryRow)r.Row;
               CmdGetFinalResult cmdGetFinalResult = new CmdGetFinalResult();

                   bool bContinue = sendSearchCmd(listThreads,rowResult, cmdGetFinalResult);
                   if (!bContinue)
                       break;

                   if (GetFinalResult != null)
                       GetFinalResult(this, new CommandSentEventArgs(rowResult) );
           }
        }

        #endregion
    }
   
    public class CommandSentEventArgs : EventArgs
    {
        public DSSearchComputer.ComputerSummaryRow ComputerSummary = null;

        public CommandSentEventArgs(DSSearchComputer.ComputerSummaryRow row)
        {
            ComputerSummary = row;
        }
    }
}
