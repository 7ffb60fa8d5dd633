// Stands in for the outside agent library Welberix.Agent.Common: one reply from an agent.
using System;
using System.IO;

namespace Welberix.Agent.Common
{
    public class CmdResponse : IDisposable
    {
        private MemoryStream m_streamData = new MemoryStream();
        private bool m_bSuccess = false;
        private string m_strTarget = "";
        private string m_strEndPoint = "";
        private string m_strErr = "";

        /// <summary>
        /// The reply data, rewound to its start.
        /// </summary>
        public Stream getDataStream()
        {
            m_streamData.Seek(0, SeekOrigin.Begin);
            return m_streamData;
        }

        public void setSuccess(string strTarget, string strEndPoint)
        {
            m_bSuccess = true;
            m_strTarget = strTarget;
            m_strEndPoint = strEndPoint;
        }

        public void setFailure(string strTarget, string strErr)
        {
            m_bSuccess = false;
            m_strTarget = strTarget;
            m_strErr = strErr;
        }

        public bool isSuccess()
        {
            return m_bSuccess;
        }

        public string getEndPoint()
        {
            return m_strEndPoint;
        }

        public string getTargetHost()
        {
            return m_strTarget;
        }

        public string getResponseErr()
        {
            return m_strErr;
        }

        /// <summary>
        /// Replaces the data with its decryption under the session key the agent sent with its
        /// start reply; throws when the data does not decrypt.
        /// </summary>
        public void decryptResponseData(byte[] dataKey)
        {
            byte[] dataPlain = SessionCipher.decrypt(dataKey, m_streamData.ToArray());
            m_streamData.SetLength(0);
            m_streamData.Write(dataPlain, 0, dataPlain.Length);
        }

        public void Dispose()
        {
            m_streamData.Dispose();
        }
    }
}
