using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Welberix.Network;
using Welberix.Network.ServiceManagement;
using Welberix.Network.Pipes;

using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Shared;

using Welberix.Search.Core;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Makes one NamedPipeTransport per call, all sharing the same connection details, pipe name
    /// and public key.
    /// </summary>
    internal class NamedPipeTransportFactory : ITransportFactory
    {
        private string m_strPipeName;
        private string m_strPublicKey;

        private IConnectionInfo m_info = null;

        public NamedPipeTransportFactory(IConnectionInfo infoConnect, string strPipeName, string strPublicKey)
        {
            m_strPipeName = strPipeName;
            m_strPublicKey = strPublicKey;
            m_info = infoConnect;
        }

        public Transport createTransport()
        {
            return new NamedPipeTransport(m_info, m_strPipeName, m_strPublicKey);            
        }
    }

    internal class NamedPipeTransport : Transport, ITransformingTransport
    {
        private string m_strPipeName;
        private string m_strPublicKey;
        private bool m_bStopExistingSearch;

        private IConnectionInfo m_info = null;
        private NamedPipe m_pipe = null;

        private WNetConnection m_connectIPC = null;
        private RemoteServiceMgr m_mgrService = null;
        
        public  NamedPipeTransport(IConnectionInfo infoConnect, string strPipeName, string strPublicKey)
        {
            m_strPipeName = strPipeName;
            m_strPublicKey = strPublicKey;
            m_info = infoConnect;
            // A new transport asks installService to stop any existing search by default.
            TerminateExistingSearch = true;
        }

        /// <summary>
        /// Rewrites each ";"-separated LookIn entry of the form \share\rest into the share's local
        /// path on the remote computer; other entries are kept unchanged. One ADMIN$ connection is
        /// opened on first need and disposed at the end.
        /// </summary>
        public void prepareSearchCriteria(SearchCriteria criteria)
        {
            WNetConnection cAdminShare = null;
            try
            {
                List<string> listPathsToSearch = FileMgr.getSeparatedLocation(criteria.LookIn, ";");

                Regex reAdminShare = new Regex(@"^\\(?<share>[^\\]+)\\(?<rest>.*)$", RegexOptions.IgnoreCase);
                StringBuilder strSearchLocation = new StringBuilder();

                for (int i = 0; i < listPathsToSearch.Count; i++)
                {
                    string strPathToSearch = listPathsToSearch[i];
                    Match m = reAdminShare.Match(strPathToSearch);
                    if (m.Success)
                    {
                        if (cAdminShare == null)
                        {
                            cAdminShare = new WNetConnection();
                            cAdminShare.Connect(m_info.RemoteComputer, "ADMIN$", m_info.User, m_info.Password);
                        }
                        string strShare = m.Groups["share"].Captures[0].Value;
                        strPathToSearch = cAdminShare.GetShareLocalPath(m_info.RemoteComputer, strShare);
                        // Result is the share's local path, a backslash, then the rest, e.g.
                        // \data\logs becomes <local path of data>\logs.
                        strPathToSearch += "\\" + m.Groups["rest"].Captures[0];
                    }
                    if (strSearchLocation.Length > 0)
                        strSearchLocation.Append(";");
                    strSearchLocation.Append(strPathToSearch);
                }
                criteria.LookIn = strSearchLocation.ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (cAdminShare != null)
                    cAdminShare.Dispose();
            }
        }

        public bool TerminateExistingSearch
        {
            get { return m_bStopExistingSearch; }
            set { m_bStopExistingSearch = value; }
        }

        public override string getTarget()
        {
            return m_info.RemoteComputer;
        }

        public string PipeName
        {
            get
            {
                return m_strPipeName;
            }
        }

        /// <summary>
        /// Installs the remote service under the pipe name before any pipe connection; endSession
        /// uninstalls it.
        /// </summary>
        protected override void startSession()
        {
            m_mgrService = new RemoteServiceMgr();
            m_mgrService.installService(m_info, m_strPipeName, m_strPublicKey, TerminateExistingSearch);
        }

        protected override void endSession()
        {
            if (m_mgrService != null)
            {
                m_mgrService.uninstallService(m_info);
                m_mgrService = null;
            }
        }

        /// <summary>
        /// One pipe per transport at a time; disconnectSession must have cleared the previous one.
        /// </summary>
        protected override string connectSession()
        {
            if (m_pipe != null)
                throw new Exception("Pipe not closed by previous request");

            m_connectIPC = new WNetConnection();
            // The IPC$ session carries the credentials used by the pipe connection that follows.
            m_connectIPC.Connect(m_info.RemoteComputer, "IPC$", m_info.User, m_info.Password);
            
            m_pipe = new NamedPipe();
            return m_pipe.Connect(m_info.RemoteComputer, m_strPipeName);       
        }

        /// <summary>
        /// Each close is caught apart, so a failing pipe close still lets the IPC connection close.
        /// </summary>
        protected override void disconnectSession()
        {
            try
            {
                if (m_pipe != null)
                {
                    m_pipe.Close();
                    m_pipe.Dispose();
                    m_pipe = null;
                }
            }
            catch(Exception e)
            {
                ErrorMgr.reportException("Closing pipe", e);
            }
            
            try
            {
                if (m_connectIPC != null)
                {
                    m_connectIPC.Disconnect();
                    m_connectIPC.Dispose();
                    m_connectIPC = null;
                }
            }
            catch (Exception e)
            {
                ErrorMgr.reportException("Closing IPC connection", e);
            }
        }

        public override int read(byte[] listData, int nOffset, int nRead)
        {
            return m_pipe.Read(listData, nOffset, nRead);
        }

        public override void send(byte[] listData)
        {
            m_pipe.Send(listData);
        }

        public override void cancelCurrentTransportRequest()
        {
            if (m_pipe != null)
                m_pipe.CancelCurrentOperation();
        }
    }
}
