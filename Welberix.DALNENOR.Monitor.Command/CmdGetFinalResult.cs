using System;

using Welberix.Agent.Common;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Types;
using Welberix.Network;
using static Welberix.DALNENOR.Data.DSSearchComputer;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Command that fetches the files a client computer found that it has not sent yet, and ends
    /// its search session.
    /// </summary>
    class CmdGetFinalResult : ISearchComputerCmd
    {
        public string getCmdName()
        {
            return "Get final result";
        }

        public void init(Transport transport, SearchComputerRow rowResult)
        {
            rowResult.SearchComputerProgressDt = DateTime.Now;
            rowResult.SearchComputerDs = "Retrieving results...";
            rowResult.SearchComputerStatusCd = SearchComputerStatus.WaitingForResults;
        }

        public bool isFirstCmdInSession()
        {
            return false;
        }

        public bool isLastCmdInSession()
        {
            return true;
        }

        public string getCmdString(SearchComputerRow rowResult)
        {
            return CmdHelper.buildSearchXML(rowResult.SearchComputerGUIDDs, "results", null);
        }

        public void processResponse(CmdResponse response, SearchComputerRow rowResult, UpdateMgr mgrUpd)
        {
            CmdGetProgress.readSearchResponse(response, rowResult, mgrUpd, true, true);
        }
    }
}
