using System;
using System.Collections.Generic;

using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Monitor.Command;

namespace Welberix.Network
{
    /// <summary>
    /// The transports of one kind in a search run, one per computer, keyed by the computer's GUID.
    /// </summary>
    class TransportMgr : IDisposable
    {
        private Dictionary<string, Transport> m_mapTransports = new Dictionary<string, Transport>();

        /// <summary>
        /// How many computers may be busy or connected at once.
        /// </summary>
        private int m_nMaxTransports = int.MaxValue;

        public TransportMgr()
        {
        }

        public TransportMgr(int nMaxTransports)
        {
            m_nMaxTransports = nMaxTransports;
        }

        /// <summary>
        /// The computer's transport with cmd attached. Null while it is busy, or while the limit is
        /// reached and it is neither busy nor connected; the caller tries again on its next pass.
        /// </summary>
        public Transport getTransport(ITransportFactory factory, string strKey, IClientCmd cmd)
        {
            lock (m_mapTransports)
            {
                List<string> listFinished = new List<string>();
                int nActive = 0;
                foreach (KeyValuePair<string, Transport> pair in m_mapTransports)
                {
                    if (pair.Value.isFinished())
                        listFinished.Add(pair.Key);
                    else if (pair.Value.isActive())
                        nActive++;
                }
                foreach (string strFinished in listFinished)
                    m_mapTransports.Remove(strFinished);

                Transport transport;
                m_mapTransports.TryGetValue(strKey, out transport);
                if (transport != null && transport.InUse)
                    return null;
                if ((transport == null || !transport.isActive()) && nActive >= m_nMaxTransports)
                    return null;
                if (transport == null)
                {
                    transport = factory.createTransport();
                    m_mapTransports[strKey] = transport;
                }
                transport.setCommand(cmd);
                return transport;
            }
        }

        /// <summary>
        /// Stops the command running on the computer's transport, if any.
        /// </summary>
        public void cancelSearch(string strKey)
        {
            lock (m_mapTransports)
            {
                Transport transport;
                if (m_mapTransports.TryGetValue(strKey, out transport))
                    transport.cancelCommand();
            }
        }

        /// <summary>
        /// Disconnects every transport and ends its session.
        /// </summary>
        public void Dispose()
        {
            lock (m_mapTransports)
            {
                foreach (Transport transport in m_mapTransports.Values)
                {
                    try
                    {
                        transport.shutdown();
                    }
                    catch (Exception e)
                    {
                        ErrorMgr.reportException("Closing transport", e);
                    }
                }
                m_mapTransports.Clear();
            }
        }
    }
}
