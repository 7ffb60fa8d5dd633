using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

using Welberix.Agent.Common;

namespace Welberix.Network
{
    /// <summary>
    /// Makes admin-share transports for a computer and the run's login.
    /// </summary>
    class AdminShareTransportFactory : ITransportFactory
    {
        private IConnectionInfo m_info = null;

        public AdminShareTransportFactory(IConnectionInfo infoConnect)
        {
            m_info = infoConnect;
        }

        public Transport createTransport()
        {
            return new AdminShareTransport(m_info);
        }
    }

    /// <summary>
    /// Searches a computer over its ADMIN$ share with no agent on it: the agent's engine runs in
    /// this process and answers each request as soon as the whole of it is sent. Nothing travels
    /// between processes, so nothing is encrypted.
    /// </summary>
    class AdminShareTransport : Transport
    {
        private IConnectionInfo m_info = null;
        private WNetConnection m_connectAdmin = null;
        private AgentEngine m_engine = null;
        private MemoryStream m_streamRequest = new MemoryStream();
        private byte[] m_dataReply = new byte[0];
        private int m_nReplyRead = 0;

        public AdminShareTransport(IConnectionInfo infoConnect)
        {
            m_info = infoConnect;
        }

        public override bool UsesEncryption
        {
            get { return false; }
        }

        public override string getTarget()
        {
            return m_info.RemoteComputer;
        }

        protected override void startSession()
        {
        }

        /// <summary>
        /// Stops the searches the engine still runs.
        /// </summary>
        protected override void endSession()
        {
            if (m_engine != null)
            {
                m_engine.Dispose();
                m_engine = null;
            }
        }

        protected override string connectSession()
        {
            m_connectAdmin = new WNetConnection();
            m_connectAdmin.Connect(m_info.RemoteComputer, "ADMIN$", m_info.User, m_info.Password);
            if (m_engine == null)
                m_engine = new AgentEngine(null);
            m_streamRequest.SetLength(0);
            m_dataReply = new byte[0];
            m_nReplyRead = 0;

            try
            {
                foreach (IPAddress addr in Dns.GetHostAddresses(m_info.RemoteComputer))
                    if (addr.AddressFamily == AddressFamily.InterNetwork)
                        return addr.ToString();
            }
            catch (SocketException)
            {
            }
            return m_info.RemoteComputer;
        }

        protected override void disconnectSession()
        {
            if (m_connectAdmin != null)
            {
                m_connectAdmin.Disconnect();
                m_connectAdmin.Dispose();
                m_connectAdmin = null;
            }
        }

        /// <summary>
        /// Collects the request (a 10-digit length in characters, then the characters); once it is
        /// all in, the engine's framed reply is ready to read.
        /// </summary>
        public override void send(byte[] listData)
        {
            m_streamRequest.Write(listData, 0, listData.Length);
            byte[] dataRequest = m_streamRequest.ToArray();
            if (dataRequest.Length < 10)
                return;
            string strRequest = Encoding.UTF8.GetString(dataRequest, 10, dataRequest.Length - 10);
            if (strRequest.Length < int.Parse(Encoding.ASCII.GetString(dataRequest, 0, 10)))
                return;
            m_streamRequest.SetLength(0);
            m_dataReply = AgentServer.frameReply(m_engine, strRequest);
            m_nReplyRead = 0;
        }

        public override int read(byte[] listData, int nOffset, int nRead)
        {
            int nCopy = Math.Min(nRead, m_dataReply.Length - m_nReplyRead);
            Buffer.BlockCopy(m_dataReply, m_nReplyRead, listData, nOffset, nCopy);
            m_nReplyRead += nCopy;
            return nCopy;
        }

        /// <summary>
        /// Nothing to interrupt: each reply is made within send.
        /// </summary>
        public override void cancelCurrentTransportRequest()
        {
        }
    }
}
