using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Monitor.Command;

namespace Welberix.Network
{
    /// <summary>
    /// The link to one computer's agent. A session runs from the command that is first in a session
    /// to the one that is last; between commands the connection stays open unless a command fails or
    /// is cancelled, and the next command then reconnects.
    /// </summary>
    abstract class Transport
    {
        private IClientCmd m_cmdCurrent = null;
        private string m_strEndPoint = "";
        private bool m_bSessionStarted = false;
        private volatile bool m_bConnected = false;
        private volatile bool m_bFinished = false;
        private volatile bool m_bCmdCancelled = false;
        private volatile bool m_bInUse = false;

        /// <summary>
        /// Set while a command thread runs a command on this transport.
        /// </summary>
        public bool InUse
        {
            get { return m_bInUse; }
            set { m_bInUse = value; }
        }

        /// <summary>
        /// Replies after the start reply come encrypted under the session key it handed over.
        /// </summary>
        public virtual bool UsesEncryption
        {
            get { return true; }
        }

        /// <summary>
        /// The private key commands are signed with, read from config beside the public key.
        /// </summary>
        public CommandSecurity getCmdSecurity()
        {
            return new CommandSecurity(new SearchConfig().PrivateKey);
        }

        internal void setCommand(IClientCmd cmd)
        {
            m_cmdCurrent = cmd;
        }

        internal bool isFinished()
        {
            return m_bFinished;
        }

        /// <summary>
        /// Busy with a command or holding a connection to the computer.
        /// </summary>
        internal bool isActive()
        {
            return m_bInUse || m_bConnected;
        }

        /// <summary>
        /// Starts the session for its first command and connects when not connected; returns the
        /// computer's end point. After a cancelled command it connects anew, so the rest of that
        /// command's reply is not read as this one's.
        /// </summary>
        public string connect()
        {
            if (m_bCmdCancelled && m_bConnected)
            {
                m_bConnected = false;
                disconnectSession();
            }
            m_bCmdCancelled = false;
            if (!m_bSessionStarted && m_cmdCurrent != null && m_cmdCurrent.isFirstCmdInSession())
            {
                startSession();
                m_bSessionStarted = true;
            }
            if (!m_bConnected)
            {
                m_strEndPoint = connectSession();
                m_bConnected = true;
            }
            return m_strEndPoint;
        }

        /// <summary>
        /// Disconnects when asked; after the last command of the session it also ends the session,
        /// and the transport is finished. Calling it again does no harm.
        /// </summary>
        public void close(bool bDisconnect)
        {
            bool bLast = (m_cmdCurrent != null && m_cmdCurrent.isLastCmdInSession());
            if (bDisconnect || bLast)
            {
                m_bConnected = false;
                disconnectSession();
            }
            if (bLast && !m_bFinished)
            {
                m_bFinished = true;
                endSession();
            }
        }

        public bool isCommandCancelled()
        {
            return m_bCmdCancelled;
        }

        internal void cancelCommand()
        {
            m_bCmdCancelled = true;
            cancelCurrentTransportRequest();
        }

        /// <summary>
        /// Disconnects and ends the session, whatever command came last.
        /// </summary>
        internal void shutdown()
        {
            m_bConnected = false;
            disconnectSession();
            if (!m_bFinished)
            {
                m_bFinished = true;
                endSession();
            }
        }

        public abstract string getTarget();
        protected abstract void startSession();
        protected abstract void endSession();
        protected abstract string connectSession();
        protected abstract void disconnectSession();
        /// <summary>
        /// 0 when no data came within a short wait.
        /// </summary>
        public abstract int read(byte[] listData, int nOffset, int nRead);
        public abstract void send(byte[] listData);
        public abstract void cancelCurrentTransportRequest();
    }
}
