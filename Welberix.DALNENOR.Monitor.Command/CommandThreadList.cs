using System;
using System.Collections.Generic;
using System.Threading;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// List of command threads. Includes logic for allocating
    /// command threads to be sent.
    /// </summary>
    class CommandThreadList
    {
        /// <summary>
        /// Used by command thread to signal that it is ready to
        /// execute more commands.
        /// </summary>
        EventWaitHandle m_eventInit = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Targetted number of command threads.
        /// </summary>
        private int m_nMaxThreadCount = 0;

        /// <summary>
        /// List of virtual threads.
        /// </summary>
        private LinkedList<CommandThreadData> m_listCmdThread = new LinkedList<CommandThreadData>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public CommandThreadList(int nMaxThreads)
        {
            m_nMaxThreadCount = nMaxThreads;
        }

        /// <summary>
        /// Max thread count.
        /// </summary>
        public int MaxThreadCount
        {
            get { return m_nMaxThreadCount; }
            set { m_nMaxThreadCount = value; }
        }

        /// <summary>
        /// Count of threads currently in use.
        /// </summary>
        public int UsedThreadCount
        {
            // Counts threads not yet created as available, so this equals the threads running a
            // command.
            get { return m_nMaxThreadCount - getAvailableCount(); }
        }

        /// <summary>
        /// Remove all threads that have terminated.
        /// </summary>
        private void cleanUpFinishedThreads()
        {
            List<CommandThreadData> list = new List<CommandThreadData>();

            foreach (CommandThreadData cmdThread in m_listCmdThread)
                if (!cmdThread.m_thread.IsAlive)
                    list.Add(cmdThread);

            foreach (CommandThreadData cmdThread in list)
                m_listCmdThread.Remove(cmdThread);
        }

        /// <summary>
        /// Cancel all sends and terminate all threads.
        /// </summary>
        public void cancelAllThreads()
        {
            // Cancel all sends that are in progress.
            foreach (CommandThreadData cmdThread in m_listCmdThread)
            {
                // Threads that have already exited are skipped.
                if (cmdThread.m_thread.IsAlive)
                {
                    cmdThread.m_command.cancelSend();
                    cmdThread.m_command.stopThread();
                }
            }

            // Make sure that each thread has acknowledged the cancel 
            // call, so we don't close the connection
            // while it is still trying to process a response.
            while (!allThreadsFree())
            {
                Thread.Sleep(100);
            }

            // Waits until every worker has left its loop; it may take up to 50 ms after its
            // command ends.
            while (m_listCmdThread.Count > 0)
            {
                cleanUpFinishedThreads();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Sending command, waiting for available thread.
        /// </summary>
        public bool sendCmdToHostWait(Welberix.Network.Transport transport, IClientCmd cmd)
        {
            // Polls until at least one slot is free; the slot can still be taken before
            // sendCmdToHost runs.
            waitForFreeThread(1);
            return sendCmdToHost(transport, cmd);
        }

        /// <summary>
        /// Sending command, return false if no thread is available.
        /// </summary>
        public bool sendCmdToHost(Welberix.Network.Transport transport, IClientCmd cmd)
        {
            CommandThread cmdThread = getAvailableThread();
            if (cmdThread != null)
            {
                cmdThread.sendCmd(transport, cmd);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first thread available to send a command, or
        /// a new available thread if m_nMaxThreadCount has not been exceeded.
        /// </summary>
        private CommandThread getAvailableThread()
        {
            foreach (CommandThreadData cmdThreadData in m_listCmdThread)
            {
                if (cmdThreadData.m_command.isAvailable())
                    return cmdThreadData.m_command;
            }

            // Threads are created only as needed, up to the current maximum; if the maximum is
            // lowered, existing threads are kept.
            if (m_listCmdThread.Count < m_nMaxThreadCount)
            {
                CommandThread cmdThread = new CommandThread(m_eventInit);
                Thread thread = new Thread(new ThreadStart(cmdThread.RunThread));
                thread.Start();

                m_listCmdThread.AddLast(new CommandThreadData(cmdThread, thread));

                return cmdThread;
            }

            return null;
        }

        /// <summary>
        /// True, when all threads are free.
        /// </summary>
        public bool allThreadsFree()
        {
            return getAvailableCount() >= m_nMaxThreadCount;
        }

        /// <summary>
        /// Get count of available threads, including threads not yet created.
        /// </summary>
        private int getAvailableCount()
        {
            int nAvailCount = 0;

            foreach (CommandThreadData cmdThread in m_listCmdThread)
            {
                if (cmdThread.m_command.isAvailable())
                    nAvailCount++;
            }

            // Negative when the maximum is lowered below the number of created threads, so
            // availability can drop below zero.
            int nNotCreatedCount = m_nMaxThreadCount - m_listCmdThread.Count;

            return nAvailCount + nNotCreatedCount;
        }

        /// <summary>
        /// True, if nCount threads are available.
        /// </summary>
        public bool isThreadAvailable(int nCount)
        {
            return getAvailableCount() >= nCount;
        }

        /// <summary>
        /// Block until a thread is available.
        /// </summary>
        private void waitForFreeThread(int nWaitForCount)
        {
            while (!isThreadAvailable(nWaitForCount))
                Thread.Sleep(100);
        }

        private class CommandThreadData
        {
            public CommandThread m_command = null;
            public Thread m_thread = null;

            public CommandThreadData(CommandThread command, Thread thread)
            {
                m_command = command;
                m_thread = thread;
            }
        }
    }
}
