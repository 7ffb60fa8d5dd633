using System;
using System.Data;
using System.Threading;

using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using static Welberix.DALNENOR.Data.DSSearchComputer;
using static Welberix.DALNENOR.Data.DSSearchRun;
using Welberix.Network;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Prototype for sending search command to a connected host.
    /// </summary>
    delegate void SendCommand(int nSearchRunId, DataView viewSearchComputer, CommandThreadList listThreads);

    /// <summary>
    /// Wrapper for managing a command sent to a remote computer.
    /// </summary>
    class CommandThread
    {
        /// <summary>
        /// Use network manager to manage low level I/O to the remote
        /// computer.
        /// </summary>
        NetworkMgr m_mgrNetwork = new NetworkMgr();

        /// <summary>
        /// Transport object. Has an open socket connection, and
        /// communication profile.
        /// </summary>
        Transport m_transportSend = null;

        /// <summary>
        /// Command object.
        /// </summary>
        IClientCmd m_cmdSend = null;

        /// <summary>
        /// Use for thread synchronization.
        /// </summary>
        volatile object m_objectCritical = new object();

        /// <summary>
        /// Flag to tell worker thread to continue executing.
        /// </summary>
        volatile bool m_bKeepRunning = true;

        /// <summary>
        /// When true, the command shall be cancelled.
        /// </summary>
        volatile bool m_bCancel = false;

        /// <summary>
        /// When true, this command thread is available to send a command.
        /// </summary>
        volatile bool m_bAvailable = true;

        /// <summary>
        /// Event for waiting until this thread is ready.
        /// </summary>
        EventWaitHandle m_eventInit = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventInit">Event signalled when the initial send has completed.</param>
        public CommandThread(EventWaitHandle eventInit)
        {
            // The event is shared by every thread in a CommandThreadList; sendCmd resets it, and
            // the worker sets it once the request is built.
            m_eventInit = eventInit;
        }

        /// <summary>
        /// Cancel the current command execution.
        /// </summary>
        public void cancelSend()
        {
            m_bCancel = true;
            // The flag is set first, so a response that arrives after cancelling is dropped in
            // runCommand.
            m_mgrNetwork.cancelSend();
        }

        /// <summary>
        /// Terminate the worker thread.
        /// </summary>
        public void stopThread()
        {
            // The loop checks this flag every 50 ms at most, after any running command finishes.
            m_bKeepRunning = false;
        }

        /// <summary>
        /// Returns true when this command thread is available to
        /// send a command.
        /// </summary>
        public bool isAvailable()
        {
            return m_bAvailable;
        }

        /// <summary>
        /// Returns true of the current command shall be cancelled.
        /// </summary>
        private bool isCancelSend()
        {
            return m_bCancel;
        }

        /// <summary>
        /// Send a command to the remote computer through this thread.
        /// </summary>
        /// <param name="transportSend">Transport object.</param>
        /// <param name="cmd">Command object.</param>
        public void sendCmd(Transport transportSend, IClientCmd cmd)
        {
            // Check and hand-off are not atomic; callers use a single dispatching thread and pick
            // only available threads.
            if (!m_bAvailable) throw new Exception("Thread is not available to send command");
            
            lock (m_objectCritical)
            {
                m_transportSend = transportSend;
                m_cmdSend = cmd;
                // Reset inside the lock so the worker cannot set the event before this caller
                // waits.
                m_eventInit.Reset();
            }

            // Wait until the thread notifies that the initial send
            // has completed.
            m_eventInit.WaitOne();
        }

        /// <summary>
        /// Run the command thread.
        /// </summary>
        public void RunThread()
        {
            while (m_bKeepRunning)
            {
                Transport transport = null;
                IClientCmd cmd = null;

                lock (m_objectCritical)
                {
                    if (m_cmdSend != null)
                    {
                        transport = m_transportSend;
                        cmd = m_cmdSend;

                        m_transportSend = null;
                        m_cmdSend = null;

                        // Cleared under the same lock that takes the command, so the list does not
                        // hand this thread a second command.
                        m_bAvailable = false;
                    }
                }

                if (cmd != null)
                {
                    // InUse marks the transport busy until the command finishes, including its
                    // response.
                    transport.InUse = true;
                    runCommand(cmd, transport, m_eventInit);
                    transport.InUse = false;
                    m_bAvailable = true;
                }
                else
                    Thread.Sleep(50);
            }

            ThreadObjectMgr.clearThreadCache();
        }

        /// <summary>
        /// Internal method to execute a batch.
        /// </summary>
        private void runCommand(IClientCmd cmd, Transport transport, EventWaitHandle eventInit)
        {
            string strCmd = "";

            try
            {
                if (cmd.init(transport))
                    strCmd = cmd.getRequestString();

                // Signalled after init and request building, even when nothing is sent, so sendCmd
                // returns.
                eventInit.Set();
                // Nulled so the final block does not signal again.
                eventInit = null;

                // An empty string means the row was cancelled in init, so nothing is sent.
                if (strCmd.Length > 0)
                {
                    using (CmdResponse response = m_mgrNetwork.sendCmd(transport, strCmd))
                    {
                        // After a cancel the response is still disposed but not written to the
                        // database.
                        if (!this.isCancelSend())
                        {
                            if (response.isSuccess())
                            {
                                cmd.processResponse(response);
                            }
                            else
                            {
                                cmd.processFailure(response);
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                ErrorMgr.reportException(String.Format("Sending command to remote computer: \r\n{0}", strCmd), excp);
            }

            try
            {
                // Important to close the connection if this command encountered a failure.
                // The connection will reopen upon the next request.
                if (cmd.isError()) transport.close(true);
            }
            catch (Exception excp)
            {
                ErrorMgr.reportException(String.Format("Closing connection following error: \r\n{0}", strCmd), excp);
            }

            // Signals if an exception came before the first Set, so sendCmd is not left waiting
            // forever.
            if (eventInit != null)
            {
                eventInit.Set();
                eventInit = null;
            }
        }
    }
}
