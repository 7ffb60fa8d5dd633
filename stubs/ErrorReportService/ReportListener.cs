// Stands in for the outside error-report web service (errorreporting.asmx) that ErrorMgr.sendErrorReport
// calls: answers the SOAP 1.1 ReportError call on 127.0.0.1, unpacks the LZMA copy of the message,
// checks it against the plain copy and appends accepted reports to a log file.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using SharpCompress.Compressors.LZMA;

namespace ErrorReportService
{
    public class ReportListener
    {
        const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ServiceNamespace = "http://www.errorreports.example/webservice/";
        const int MaxPlainLength = 102400;   // ErrorMgr sends at most this many characters in plain

        HttpListener m_listener = new HttpListener();
        string m_strLogFile;
        int m_nReports = 0;

        public ReportListener(int nPort, string strLogFile)
        {
            m_strLogFile = strLogFile;
            m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nPort));
        }

        /// <summary>Starts listening and serves requests on a background thread.</summary>
        public void start()
        {
            m_listener.Start();
            Thread thread = new Thread(new ThreadStart(serve));
            thread.IsBackground = true;
            thread.Start();
        }

        private void serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;   // stopped
                }
                answer(context);
            }
        }

        private void answer(HttpListenerContext context)
        {
            string strResult = null, strFault = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(context.Request.InputStream);
                strResult = reportError(doc);
            }
            catch (Exception e)
            {
                strFault = e.Message;
            }

            context.Response.StatusCode = strFault == null ? 200 : 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter w = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNamespace);
                w.WriteStartElement("soap", "Body", SoapNamespace);
                if (strFault == null)
                {
                    w.WriteStartElement("ReportErrorResponse", ServiceNamespace);
                    w.WriteElementString("ReportErrorResult", ServiceNamespace, strResult);
                }
                else
                {
                    w.WriteStartElement("soap", "Fault", SoapNamespace);
                    w.WriteElementString("faultcode", "soap:Client");
                    w.WriteElementString("faultstring", strFault);
                }
                w.WriteEndDocument();
            }
            context.Response.Close();
        }

        private string reportError(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("r", ServiceNamespace);
            XmlNode call = doc.SelectSingleNode("/soap:Envelope/soap:Body/r:ReportError", ns);
            if (call == null)
                throw new Exception("No ReportError call in the request");
            string strFrom = element(call, ns, "strFromEmail");
            int nProductId = XmlConvert.ToInt32(element(call, ns, "nProductId"));
            string strMsg = element(call, ns, "strMsg");
            string strFull = decompress(Convert.FromBase64String(element(call, ns, "byteCompressedMsg")));

            // The plain copy went through XML, which turns \r\n and \r into \n.
            string strExpected = strFull.Substring(0, Math.Min(strFull.Length, MaxPlainLength));
            if (normalise(strExpected) != normalise(strMsg))
                return "Report rejected: compressed copy does not match";

            lock (this)
            {
                m_nReports++;
                File.AppendAllText(m_strLogFile, string.Format("---- Report {0} at {1:s} from {2}, product {3}\n{4}\n",
                    m_nReports, DateTime.Now, strFrom, nProductId, strFull));
                return string.Format("Report {0} received", m_nReports);
            }
        }

        private static string element(XmlNode call, XmlNamespaceManager ns, string strName)
        {
            XmlNode node = call.SelectSingleNode("r:" + strName, ns);
            if (node == null)
                throw new Exception("Missing element " + strName);
            return node.InnerText;
        }

        private static string normalise(string str)
        {
            return str.Replace("\r\n", "\n").Replace("\r", "\n");
        }

        /// <summary>.lzma alone layout: 5 property bytes, 8-byte little-endian size (-1: unknown), LZMA data.</summary>
        private static string decompress(byte[] data)
        {
            if (data.Length < 13)
                throw new Exception("Compressed message is too short");
            byte[] props = new byte[5];
            Array.Copy(data, props, 5);
            long nSize = BitConverter.ToInt64(data, 5);
            MemoryStream msOut = new MemoryStream();
            using (LzmaStream lzma = new LzmaStream(props, new MemoryStream(data, 13, data.Length - 13), data.Length - 13, nSize))
                lzma.CopyTo(msOut);
            if (nSize != -1 && msOut.Length != nSize)
                throw new Exception("Compressed message is truncated");
            return Encoding.UTF8.GetString(msOut.ToArray());
        }
    }
}
