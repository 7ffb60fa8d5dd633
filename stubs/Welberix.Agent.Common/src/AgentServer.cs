// Stands in for the outside search agent's connection handling: the framing of the manager's
// NetworkMgr. A request is a 10-digit length in characters followed by that many UTF-8
// characters; a reply is 'S' (or 'F' for a bad request) + a 10-digit byte length + the data.
using System;
using System.IO;
using System.Text;

namespace Welberix.Agent.Common
{
    public static class AgentServer
    {
        /// <summary>
        /// Answers the requests on one connection, one after another, until the manager closes it.
        /// </summary>
        public static void serve(AgentEngine engine, Stream stream)
        {
            try
            {
                while (true)
                {
                    byte[] dataHeader = readBytes(stream, 10, true);
                    if (dataHeader == null)
                        return;
                    int nChars;
                    if (!int.TryParse(Encoding.ASCII.GetString(dataHeader), out nChars) || nChars < 0)
                    {
                        writeReply(stream, frame('F', Encoding.UTF8.GetBytes("Invalid request header")));
                        return;
                    }
                    // Each character takes at least one byte, so reading the characters still
                    // missing as bytes never reads past the request.
                    Decoder decoder = Encoding.UTF8.GetDecoder();
                    StringBuilder sbRequest = new StringBuilder(nChars);
                    while (sbRequest.Length < nChars)
                    {
                        byte[] data = readBytes(stream, nChars - sbRequest.Length, false);
                        char[] chars = new char[data.Length];
                        sbRequest.Append(chars, 0, decoder.GetChars(data, 0, data.Length, chars, 0));
                    }
                    writeReply(stream, frameReply(engine, sbRequest.ToString()));
                }
            }
            catch (IOException)
            {
                // The manager dropped the connection.
            }
        }

        /// <summary>
        /// The whole framed reply to one request, header included.
        /// </summary>
        public static byte[] frameReply(AgentEngine engine, string strRequest)
        {
            try
            {
                return frame('S', engine.handleRequest(strRequest));
            }
            catch (AgentRequestException ex)
            {
                return frame('F', Encoding.UTF8.GetBytes(ex.Message));
            }
        }

        private static byte[] frame(char cStatus, byte[] data)
        {
            byte[] dataHeader = Encoding.ASCII.GetBytes(cStatus + data.Length.ToString("d10"));
            byte[] dataOut = new byte[dataHeader.Length + data.Length];
            Buffer.BlockCopy(dataHeader, 0, dataOut, 0, dataHeader.Length);
            Buffer.BlockCopy(data, 0, dataOut, dataHeader.Length, data.Length);
            return dataOut;
        }

        private static void writeReply(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        /// <summary>
        /// Exactly nCount bytes; null when the stream ends before the first one and bEndAllowed.
        /// </summary>
        private static byte[] readBytes(Stream stream, int nCount, bool bEndAllowed)
        {
            byte[] data = new byte[nCount];
            int nRead = 0;
            while (nRead < nCount)
            {
                int n = stream.Read(data, nRead, nCount - nRead);
                if (n <= 0)
                {
                    if (nRead == 0 && bEndAllowed)
                        return null;
                    throw new EndOfStreamException("Connection closed within a request");
                }
                nRead += n;
            }
            return data;
        }
    }
}
