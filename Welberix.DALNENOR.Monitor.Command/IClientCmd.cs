using Welberix.Agent.Common;
using Welberix.Network;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// A command a command thread sends to one remote computer: init, then the request string,
    /// then processResponse or processFailure with the reply.
    /// </summary>
    interface IClientCmd
    {
        /// <summary>
        /// False when there is nothing to send.
        /// </summary>
        bool init(Transport transport);
        string getRequestString();
        void processResponse(CmdResponse response);
        void processFailure(CmdResponse response);
        bool isError();
        bool isFirstCmdInSession();
        bool isLastCmdInSession();
    }
}
