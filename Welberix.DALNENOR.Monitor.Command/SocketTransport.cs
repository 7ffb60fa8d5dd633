using System;
using System.Net;
using System.Net.Sockets;

namespace Welberix.Network
{
    /// <summary>
    /// Makes transports to an agent installed by hand on a computer, listening on a port.
    /// </summary>
    class SocketTransportFactory : ITransportFactory
    {
        private string m_strHost;
        private int m_nPort;

        public SocketTransportFactory(string strHost, int nPort)
        {
            m_strHost = strHost;
            m_nPort = nPort;
        }

        public Transport createTransport()
        {
            return new SocketTransport(m_strHost, m_nPort);
        }
    }

    /// <summary>
    /// A TCP connection to the agent. The agent was given no key, so nothing is encrypted.
    /// </summary>
    class SocketTransport : Transport
    {
        private const int ReadWaitMSecs = 1000;
        private const int PollMSecs = 50;

        private string m_strHost;
        private int m_nPort;
        private TcpClient m_client = null;

        public SocketTransport(string strHost, int nPort)
        {
            m_strHost = strHost;
            m_nPort = nPort;
        }

        public override bool UsesEncryption
        {
            get { return false; }
        }

        public override string getTarget()
        {
            return m_strHost;
        }

        protected override void startSession()
        {
        }

        protected override void endSession()
        {
        }

        protected override string connectSession()
        {
            m_client = new TcpClient();
            m_client.Connect(m_strHost, m_nPort);
            return ((IPEndPoint)m_client.Client.RemoteEndPoint).Address.ToString();
        }

        protected override void disconnectSession()
        {
            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }
        }

        /// <summary>
        /// Waits up to a second for data, less once the command is cancelled; throws when the agent
        /// has closed the connection.
        /// </summary>
        public override int read(byte[] listData, int nOffset, int nRead)
        {
            for (int nWaited = 0; nWaited < ReadWaitMSecs && !isCommandCancelled(); nWaited += PollMSecs)
            {
                if (m_client.Client.Poll(PollMSecs * 1000, SelectMode.SelectRead))
                {
                    int nDataRead = m_client.Client.Receive(listData, nOffset, nRead, SocketFlags.None);
                    if (nDataRead == 0)
                        throw new Exception("Connection closed by " + m_strHost);
                    return nDataRead;
                }
            }
            return 0;
        }

        public override void send(byte[] listData)
        {
            m_client.GetStream().Write(listData, 0, listData.Length);
        }

        /// <summary>
        /// Nothing to interrupt: read stops waiting once the command is flagged cancelled.
        /// </summary>
        public override void cancelCurrentTransportRequest()
        {
        }
    }
}
