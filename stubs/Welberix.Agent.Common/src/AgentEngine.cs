// Stands in for the outside search agent's request engine (the program the manager talks to on
// each target computer): reads a request, keeps one search session per search id, runs the
// search of this machine on its own thread and answers start/progress/results/cancel. The
// stand-in agent program serves it over a socket or a pipe; the admin-share transport runs it in
// the manager's process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

using Welberix.Crypto;
using Welberix.Search.Core;

namespace Welberix.Agent.Common
{
    /// <summary>
    /// A request that is malformed; its message is the 'F' reply text.
    /// </summary>
    public class AgentRequestException : Exception
    {
        public AgentRequestException(string strMessage) : base(strMessage)
        {
        }
    }

    public class AgentEngine : IDisposable
    {
        private const int E_FAIL = unchecked((int)0x80004005);
        private const string Activity = "Search";

        private class LogMsg
        {
            public int m_nId;
            public int m_nHResult;
            public long m_nTimeFt;
            public string m_strText;
        }

        private class Session
        {
            public FileSearch m_search;
            public Thread m_thread;
            public byte[] m_dataKey;
            public volatile bool m_bDone;
            public bool m_bFailed;
            public bool m_bCancelled;
            public int m_nFilesSent;
            public int m_nErrorsRead;
            public int m_nMsgsSent;
            public List<LogMsg> m_listMsgs = new List<LogMsg>();

            public void addMsg(int nHResult, string strText)
            {
                lock (m_listMsgs)
                    m_listMsgs.Add(new LogMsg { m_nId = m_listMsgs.Count + 1, m_nHResult = nHResult, m_nTimeFt = DateTime.Now.ToFileTime(), m_strText = strText });
            }

            /// <summary>
            /// Moves the search's new errors into the log and returns the messages not sent yet.
            /// </summary>
            public List<LogMsg> takeNewMsgs()
            {
                lock (m_listMsgs)
                {
                    collectErrors();
                    List<LogMsg> list = m_listMsgs.GetRange(m_nMsgsSent, m_listMsgs.Count - m_nMsgsSent);
                    m_nMsgsSent = m_listMsgs.Count;
                    return list;
                }
            }

            public void collectErrors()
            {
                lock (m_listMsgs)
                {
                    foreach (string strErr in m_search.GetErrors(m_nErrorsRead))
                    {
                        addMsg(E_FAIL, strErr);
                        m_nErrorsRead++;
                    }
                }
            }

            public string getStatus()
            {
                if (!m_bDone)
                    return "running";
                return m_bFailed ? "error" : m_bCancelled ? "cancelled" : "finished";
            }

            public void stop()
            {
                m_search.Cancel();
                m_thread.Join();
            }

            /// <summary>
            /// Runs the search on the session's own thread.
            /// </summary>
            public void run()
            {
                try
                {
                    m_search.Run();
                    // Read here: stopping a session after its search has ended does not make it cancelled.
                    m_bCancelled = m_search.Cancelled;
                    collectErrors();
                    if (!m_bCancelled)
                        addMsg(0, string.Format("Search finished: {0} found, {1} searched", m_search.FileCount, m_search.FilesSearched));
                }
                catch (Exception ex)
                {
                    m_bFailed = true;
                    addMsg(E_FAIL, "Search failed: " + ex.Message);
                }
                m_bDone = true;
            }
        }

        /// <summary>
        /// Manager's public key (CryptoAPI blob); null when replies are not encrypted. The signature
        /// is not checked: the product's crypto library (005) has no routine to verify it.
        /// </summary>
        private readonly byte[] m_dataPublicKey;
        private readonly Dictionary<string, Session> m_mapSessions = new Dictionary<string, Session>();

        /// <param name="dataManagerPublicKey">With a key, each search's replies after the start
        /// reply are encrypted with a session key the start reply hands over under this key (pipe
        /// mode). Null or empty: no encryption.</param>
        public AgentEngine(byte[] dataManagerPublicKey)
        {
            if (dataManagerPublicKey != null && dataManagerPublicKey.Length > 0)
                m_dataPublicKey = dataManagerPublicKey;
        }

        /// <summary>
        /// Answers one request (the XML CmdHelper.buildRequestXML makes) with the reply data;
        /// throws AgentRequestException when the request is malformed.
        /// </summary>
        public byte[] handleRequest(string strRequest)
        {
            string strId, strAction, strData;
            bool bStream = false;
            try
            {
                XmlDocument docRequest = new XmlDocument();
                docRequest.XmlResolver = null;
                docRequest.LoadXml(strRequest);
                byte[] dataCmd = Convert.FromBase64String(docRequest["request"]["cmd"].InnerText);

                XmlDocument docCmd = new XmlDocument();
                docCmd.XmlResolver = null;
                docCmd.LoadXml(Encoding.UTF8.GetString(dataCmd));
                XmlElement nodeSearch = docCmd["search"];
                strId = nodeSearch.GetAttribute("id");
                strAction = nodeSearch.GetAttribute("action");
                XmlElement nodeData = nodeSearch["data"];
                strData = nodeData == null ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(nodeData.InnerText));
                if (strAction == "progress" && strData.Length > 0)
                {
                    XmlDocument docData = new XmlDocument();
                    docData.LoadXml(strData);
                    bStream = docData.DocumentElement.GetAttribute("streamresults") == "1";
                }
            }
            catch (Exception ex)
            {
                if (ex is AgentRequestException)
                    throw;
                throw new AgentRequestException("Invalid request: " + ex.Message);
            }

            if (strAction == "start")
                return startSearch(strId, strData);
            if (strAction != "progress" && strAction != "results" && strAction != "cancel")
                throw new AgentRequestException("Unknown action: " + strAction);

            Session session;
            lock (m_mapSessions)
            {
                // Results and cancel end the session.
                if (m_mapSessions.TryGetValue(strId, out session) && strAction != "progress")
                    m_mapSessions.Remove(strId);
            }
            if (session == null)
            {
                LogMsg msg = new LogMsg { m_nId = 1, m_nHResult = E_FAIL, m_nTimeFt = DateTime.Now.ToFileTime(), m_strText = "Unknown search id " + strId };
                return buildResponse(strId, "unknown", null, null, null, new List<LogMsg> { msg });
            }

            string strStatus;
            List<string> listFiles = null;
            bool bProgress = true;
            if (strAction == "cancel")
            {
                session.stop();
                session.addMsg(0, "Search cancelled");
                strStatus = "cancelled";
                bProgress = false;
            }
            else if (strAction == "results")
            {
                session.stop();
                strStatus = session.getStatus();
                listFiles = session.m_search.GetResults(session.m_nFilesSent);
            }
            else
            {
                // The status is read first, so "finished" always comes with every file and message.
                strStatus = session.getStatus();
                if (bStream)
                    listFiles = session.m_search.GetResults(session.m_nFilesSent);
            }
            if (listFiles != null)
                session.m_nFilesSent += listFiles.Count;
            byte[] dataReply = buildResponse(strId, strStatus, null, bProgress ? session : null, listFiles, session.takeNewMsgs());
            return session.m_dataKey == null ? dataReply : SessionCipher.encrypt(session.m_dataKey, dataReply);
        }

        /// <summary>
        /// Stops every search still running.
        /// </summary>
        public void Dispose()
        {
            List<Session> listSessions;
            lock (m_mapSessions)
            {
                listSessions = new List<Session>(m_mapSessions.Values);
                m_mapSessions.Clear();
            }
            foreach (Session session in listSessions)
                session.stop();
        }

        private byte[] startSearch(string strId, string strCriteria)
        {
            Session sessionOld;
            lock (m_mapSessions)
            {
                if (m_mapSessions.TryGetValue(strId, out sessionOld))
                    m_mapSessions.Remove(strId);
            }
            if (sessionOld != null)
                sessionOld.stop();

            LogMsg msgFail = new LogMsg { m_nId = 1, m_nHResult = E_FAIL, m_nTimeFt = DateTime.Now.ToFileTime() };
            SearchCriteria criteria = new SearchCriteria();
            FileSearch search;
            try
            {
                criteria.LoadXML(strCriteria, true);
                search = new FileSearch(criteria);
            }
            catch (Exception ex)
            {
                if (!(ex is XmlException || ex is ArgumentException || ex is FormatException))
                    throw;
                msgFail.m_strText = "Invalid search criteria: " + ex.Message;
                return buildResponse(strId, "error", null, null, null, new List<LogMsg> { msgFail });
            }
            if (!anyLocationExists(criteria.LookIn))
            {
                msgFail.m_strText = "No location to search exists: " + criteria.LookIn;
                return buildResponse(strId, "not started", null, null, null, new List<LogMsg> { msgFail });
            }

            Session session = new Session { m_search = search };
            session.addMsg(0, "Search started on " + Environment.MachineName);
            string strKey = null;
            if (m_dataPublicKey != null)
            {
                session.m_dataKey = SessionCipher.newKey();
                using (CRSACryptography rsa = new CRSACryptography())
                {
                    MemoryStream msKey = new MemoryStream();
                    if (!rsa.SetPublicKey(m_dataPublicKey) || !rsa.Encrypt(new MemoryStream(session.m_dataKey), session.m_dataKey.Length, msKey))
                        throw new AgentRequestException("The manager's public key cannot encrypt");
                    strKey = Convert.ToBase64String(msKey.ToArray());
                }
            }
            session.m_thread = new Thread(new ThreadStart(session.run));
            session.m_thread.IsBackground = true;
            lock (m_mapSessions)
                m_mapSessions[strId] = session;
            session.m_thread.Start();
            return buildResponse(strId, "running", strKey, null, null, session.takeNewMsgs());
        }

        /// <summary>
        /// Entries with a special folder name (%Name%) are expanded by the search, so they count
        /// as existing; an empty LookIn means every fixed drive.
        /// </summary>
        private static bool anyLocationExists(string strLookIn)
        {
            if (strLookIn.Trim().Length == 0)
                return true;
            foreach (string strEntry in strLookIn.Split(';'))
            {
                string strPath = strEntry.Trim();
                if (Path.DirectorySeparatorChar == '/')
                    strPath = strPath.Replace('\\', '/');
                if (strPath.Length > 0 && (strPath.IndexOf('%') >= 0 || Directory.Exists(strPath)))
                    return true;
            }
            return false;
        }

        private static byte[] buildResponse(string strId, string strStatus, string strKey, Session sessionProgress, List<string> listFiles, List<LogMsg> listMsgs)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("response");
                w.WriteStartElement("host");
                w.WriteElementString("computernm", Environment.MachineName);
                w.WriteEndElement();
                w.WriteStartElement("search");
                w.WriteAttributeString("id", strId);
                w.WriteElementString("status", strStatus);
                if (strKey != null)
                    w.WriteElementString("key", strKey);
                if (sessionProgress != null)
                {
                    FileSearch search = sessionProgress.m_search;
                    w.WriteStartElement("progress");
                    w.WriteAttributeString("current", search.RootsDone.ToString());
                    w.WriteAttributeString("total", search.RootCount.ToString());
                    w.WriteAttributeString("files", search.FileCount.ToString());
                    w.WriteAttributeString("hits", search.HitCount.ToString());
                    w.WriteAttributeString("size", search.TotalSize.ToString());
                    w.WriteString(string.Format("{0} found, {1} searched", search.FileCount, search.FilesSearched));
                    w.WriteEndElement();
                }
                // Each file element carries its own xmlns:rslt declaration, so it is copied as is.
                if (listFiles != null)
                    foreach (string strFile in listFiles)
                        w.WriteRaw(strFile);
                w.WriteStartElement("masterlog");
                if (listMsgs.Count > 0)
                {
                    w.WriteStartElement("activity");
                    w.WriteAttributeString("name", Activity);
                    w.WriteStartElement("log");
                    foreach (LogMsg msg in listMsgs)
                    {
                        w.WriteStartElement("msg");
                        w.WriteElementString("id", msg.m_nId.ToString());
                        w.WriteElementString("hr", msg.m_nHResult.ToString());
                        w.WriteElementString("timeft", msg.m_nTimeFt.ToString());
                        w.WriteElementString("text", msg.m_strText);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
