/*
 * Starts and cancels search runs. Both start methods build a StartSearchThread, call init to get
 * the run id, then call startSearch. The automatic path runs the search on a new thread, so its id
 * comes back before the search ends. Cancelling first records the cancellation through
 * SearchComputerData, then sets the run's named cancel event from EventMgr.
 */
using System;
using System.Threading;
using System.IO;

using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Core.Client
{
    public class SearchMgr
    {
        public int startSearchThread(int nSearchId, bool bUseLogin, string strUser, string strPassword)
        {
            StartSearchThread startSearch = new StartSearchThread();
            // init must come before startSearch, because it creates the run whose id the caller
            // later passes to the cancel methods.
            int nSearchRunId = startSearch.init(nSearchId, SearchRunType.Auto, bUseLogin, strUser, strPassword);
            // A new Thread is a foreground thread by default, so it keeps the process alive until
            // the search finishes.
            Thread thread = new Thread(startSearch.startSearch);
            thread.Start();

            return nSearchRunId;
        }

        public int startManualSearch(int nSearchId, string strCriteria, int nTransportTypeCd, DSSearchTarget.ResolvedTargetDataTable tableTarget, bool bUseLogin, string strUser, string strPassword)
        {
            StartSearchThread startSearch = new StartSearchThread();
            // Runs synchronously on the caller's thread, unlike startSearchThread.
            int nSearchRunId = startSearch.init(nSearchId, strCriteria, nTransportTypeCd, SearchRunType.Manual, tableTarget, bUseLogin, strUser, strPassword);
            startSearch.startSearch();

            return nSearchRunId;
        }

        public void cancelSearchRun(int nSearchRunId)
        {
            SearchComputerData comp = new SearchComputerData();
            comp.cancelSearchRun(nSearchRunId);

            // Marks the run as cancelled in data first, then signals the running search to notice.
            setCancelPending(nSearchRunId);
        }

        public void cancelSearchComputer(int nSearchRunId, int nSearchComputerId)
        {
            SearchComputerData comp = new SearchComputerData();
            // Only this one computer is cancelled in data, but the cancel event is per run, so the
            // whole run's event is signalled.
            comp.cancelSearchComputer(nSearchComputerId);

            setCancelPending(nSearchRunId);
        }

        private void setCancelPending(int nSearchRunId)
        {
            using (EventWaitHandle eCancelPending = EventMgr.getCancelRunEvent(nSearchRunId))
            {
                eCancelPending.Set();
            }
        }

        public static string[] loadComputersFromFile(string strFilePath)
        {
            string[] listComputers = new string[0];

            if (File.Exists(strFilePath))
            {
                using (StreamReader sr = File.OpenText(strFilePath))
                {
                    string strComputers = sr.ReadToEnd();
                    // Normalises line endings so one Split handles CRLF, CR and LF; blank
                    // lines are dropped. A missing file yields an empty array.
                    strComputers = strComputers.Replace("\r\n", "\r").Replace('\n', '\r');
                    // For example, "a\r\n\r\nb\nc" becomes "a\r\rb\rc" and splits to a, b, c.
                    // Names are not trimmed, so "pc1 " keeps its trailing space.
                    listComputers = strComputers.Split(new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }

            return listComputers;
        }
    }
}
