using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Welberix.Network.Host;

namespace Welberix.Network.Pipes
{
    /// <summary>
    /// Client end of the pipe \\computer\pipe\name served by the remote search service.
    /// </summary>
    public partial class NamedPipe
    {
        private const int CONNECT_TIMEOUT_MSECS = 30000;
        private const int READ_WAIT_MSECS = 500;

        private Stream m_stream = null;
        private byte[] m_bufRead = new byte[32768];
        private int m_nBufPos = 0;
        private int m_nBufLen = 0;
        private Task<int> m_taskRead = null;
        private ManualResetEvent m_eventCancel = new ManualResetEvent(false);

        /// <summary>
        /// Connects to the pipe, waiting for the service to come up; returns the computer's address.
        /// </summary>
        public string Connect(string strComputer, string strPipe)
        {
            if (m_stream != null)
                throw new InvalidOperationException("Pipe already connected");
            string strAddress = NetHost.getAddress(strComputer);
            m_stream = PipeHost.connect(strPipe, CONNECT_TIMEOUT_MSECS);
            return strAddress;
        }

        /// <summary>
        /// Returns what has arrived, up to nRead bytes; 0 when nothing arrived within a short wait
        /// or the operation was cancelled. A read left waiting goes on into the next call.
        /// </summary>
        public int Read(byte[] listData, int nOffset, int nRead)
        {
            if (m_nBufLen == 0)
            {
                if (m_taskRead == null)
                    m_taskRead = getStream().ReadAsync(m_bufRead, 0, m_bufRead.Length);

                WaitHandle[] listWait = new WaitHandle[] { ((IAsyncResult)m_taskRead).AsyncWaitHandle, m_eventCancel };
                int nSignalled = WaitHandle.WaitAny(listWait, READ_WAIT_MSECS);
                if (nSignalled != 0)
                {
                    m_eventCancel.Reset();
                    return 0;
                }

                Task<int> taskRead = m_taskRead;
                m_taskRead = null;
                m_nBufPos = 0;
                m_nBufLen = taskRead.GetAwaiter().GetResult();
                if (m_nBufLen == 0)
                    throw new IOException("The pipe has been ended");
            }

            int nCopy = Math.Min(nRead, m_nBufLen);
            Buffer.BlockCopy(m_bufRead, m_nBufPos, listData, nOffset, nCopy);
            m_nBufPos += nCopy;
            m_nBufLen -= nCopy;
            return nCopy;
        }

        public void Send(byte[] listData)
        {
            Stream stream = getStream();
            stream.Write(listData, 0, listData.Length);
            stream.Flush();
        }

        public void Close()
        {
            Stream stream = m_stream;
            m_stream = null;
            m_taskRead = null;
            m_nBufLen = 0;
            if (stream != null)
                stream.Dispose();
        }

        /// <summary>
        /// Makes a waiting Read return 0 at once.
        /// </summary>
        public void CancelCurrentOperation()
        {
            m_eventCancel.Set();
        }

        private Stream getStream()
        {
            if (m_stream == null)
                throw new InvalidOperationException("Pipe not connected");
            return m_stream;
        }
    }
}
