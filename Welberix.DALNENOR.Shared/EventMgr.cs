using System;
using System.Threading;

namespace Welberix.DALNENOR.Shared
{
    /// <summary>
    /// Named events shared by the parts of the product that run in one process.
    /// </summary>
    public class EventMgr
    {
        private const string EventPrefix = "Welberix.DALNENOR.";

        public static EventWaitHandle getCancelRunEvent(int nSearchRunId)
        {
            return new EventWaitHandle(false, EventResetMode.ManualReset, EventPrefix + "CancelRun" + nSearchRunId);
        }

        public static EventWaitHandle getNewSearchStartedEvent()
        {
            return new EventWaitHandle(false, EventResetMode.AutoReset, EventPrefix + "NewSearchStarted");
        }

        public static EventWaitHandle getServerRunningEvent()
        {
            return new EventWaitHandle(false, EventResetMode.ManualReset, EventPrefix + "ServerRunning");
        }
    }
}
