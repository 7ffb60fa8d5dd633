using Welberix.Agent.Common;
using Welberix.DALNENOR.Data;
using Welberix.Network;
using static Welberix.DALNENOR.Data.DSSearchComputer;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// A search command on one SearchComputer row; CmdSearchComputerWrapper loads and saves the row.
    /// </summary>
    interface ISearchComputerCmd
    {
        string getCmdName();
        void init(Transport transport, SearchComputerRow rowResult);
        bool isFirstCmdInSession();
        bool isLastCmdInSession();
        string getCmdString(SearchComputerRow rowResult);
        void processResponse(CmdResponse response, SearchComputerRow rowResult, UpdateMgr mgrUpd);
    }
}
