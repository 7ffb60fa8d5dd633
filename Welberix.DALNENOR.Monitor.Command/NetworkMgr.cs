using System;
using System.IO;
using System.Text;
using System.Threading;

using Welberix.DALNENOR;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Shared;
using Welberix.Network;
using Welberix.Agent.Common;

namespace Welberix.DALNENOR.Monitor.Command
{
    class NetworkMgr
    {
        /// <summary>
        /// Larger replies are refused before any read.
        /// </summary>
        private const int MAXRECEIVE        = 314572800;    // 300Mb of data max
        private const int DATACHUNK_SIZE    = 32768;        // 32k data at a time (inf practice the API seems to return 16k at a time)
        /// <summary>
        /// One status letter followed by a 10-digit length.
        /// </summary>
        private const int    HEADER_LEN     = 11;           // size of header in bytes

        public NetworkMgr()
        {
        }
        
        volatile bool m_bCancel = false;
        private bool isCancel()
        {
            return m_bCancel;
        }
        public void cancelSend()
        {
            m_bCancel = true;
        }

        /// <summary>
        /// Returns null when fewer than nLength bytes arrive.
        /// </summary>
        private byte[] receiveSmallData(Transport transport, long nLength)
        {
            MemoryStream streamReceive = new MemoryStream();
            if( receiveData(transport, nLength, streamReceive) == nLength )
                return streamReceive.ToArray();
            else            
                return null;            
        }

        /// <summary>
        /// Sends the UTF-8 bytes in chunks of at most 32768, e.g. 70000 bytes go as 32768, 32768
        /// and 4464.
        /// </summary>
        private void sendData(Transport transport, string strData)
        {
            byte[] cCommandData = System.Text.Encoding.UTF8.GetBytes(strData);
            int nRemaining = cCommandData.Length;
            int nOffset = 0;

            while (nRemaining > 0)
            {
                int nSend = Math.Min(nRemaining, DATACHUNK_SIZE);

                byte[] pBytes = new byte[nSend];
                Array.Copy(cCommandData, nOffset, pBytes, 0, nSend);
                transport.send(pBytes);

                nOffset += nSend;
                nRemaining -= nSend;
            }
        }

        private long receiveData(Transport transport, long nLength, Stream streamData)
        {
            if (nLength > MAXRECEIVE)
                throw new Exception("Client data result too large");
            long nRequired = nLength;
            long nRead = 0;
           
            DateTime dtStart = DateTime.Now;
            byte[] pBytes = new byte[DATACHUNK_SIZE];
            
            while (nRequired > 0)
            {
                 // Checked before each read so a cancel ends a long transfer between chunks.
                 if (isCancel())
                    throw new Exception("Network session cancelled");
                 if (transport.isCommandCancelled())
                     throw new Exception("Command cancelled");

                 int nToRead = (int)Math.Min(nRequired, DATACHUNK_SIZE);
                 int nDataRead = transport.read(pBytes, 0, nToRead);
                 nRequired -= nDataRead;
                 nRead += nDataRead;

                 if (nDataRead > 0)
                 {
                     streamData.Write(pBytes, 0, nDataRead);
                     // The timeout counts from the last byte received, not from the start.
                     dtStart = DateTime.Now;                     
                 }
                 else
                 {
                     DateTime dtToCompare = dtStart.AddMinutes(Constant.ClientTimeOutMins);

                     if (dtToCompare < DateTime.Now)   
                     {
                         string strMessage = string.Format("Client timeout (no response for {0} mins)", Constant.ClientTimeOutMins);
                         throw new Exception(strMessage);
                     }
                 }
 
                 // Short pause after a partial or empty read so polling does not spin.
                 if (nRequired > 0 && nDataRead < nToRead)
                     Thread.Sleep(50);
            }

            return nRead;
        }

        public CmdResponse sendCmd(Transport transport, string strCmd)
        {    
            CmdResponse response = new CmdResponse();
            try
            {
                string strSource = transport.connect();

                // Length as 10 zero-padded digits, e.g. 42 is sent as "0000000042". It counts
                // characters, not the UTF-8 bytes sent next.
                string strCmdLength = string.Format("{0:d10}", strCmd.Length);

                sendData(transport, strCmdLength);
                sendData(transport, strCmd);

                byte[] pHeader = receiveSmallData(transport, HEADER_LEN);

                // Header is an "S" or "F" to indicate success/failure followed by the data length as 10 digits
                string strHeader = Encoding.UTF8.GetString(pHeader);
                long nDataLength = Convert.ToInt64(strHeader.Substring(1));

                long nRead = 0;
                if (nDataLength > 0)
                    nRead = receiveData(transport, nDataLength, response.getDataStream());

                // Success needs both an S header and at least one data byte.
                if (strHeader.StartsWith("S") && nRead > 0)
                {
                    response.setSuccess(transport.getTarget(), strSource);
                }
                else
                {
                    StringBuilder strMessage = new StringBuilder();
                    strMessage.Append("Unable to perform request");

                    if (nDataLength > 0)
                    {
                        // Reads from the stream's current position, as left by receiveData.
                        StreamReader sr = new StreamReader(response.getDataStream());
                        strMessage.AppendFormat(" (response: {0})", sr.ReadToEnd());
                    }

                    response.setFailure(transport.getTarget(), strMessage.ToString());
                }
            }
            catch (Exception e)
            {
                response.setFailure(transport.getTarget(), e.Message);
            }

            try
            {
                // The connection stays open after success or after a cancelled command; any other
                // failure closes it.
                bool bKeepConnectionOpen = (response.isSuccess() || transport.isCommandCancelled() );
                transport.close(!bKeepConnectionOpen);
            }
            catch
            { }

            return response;
        }
    }
}
