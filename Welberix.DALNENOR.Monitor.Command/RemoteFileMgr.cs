using System;
using System.IO;
using System.Text.RegularExpressions;
using Welberix.Network;

namespace Welberix.DALNENOR.Monitor
{
    /// <summary>
    /// Reaches the files of a remote computer through its shares, logged on as the given user
    /// ("" for the current one): the file \\computer\share\rest is rest under the folder the share
    /// stands for.
    /// </summary>
    public class RemoteFileMgr
    {
        private string m_strUser;
        private string m_strPassword;
        private string m_strShareRoot;
        private WNetConnection m_connection;

        /// <summary>
        /// strShareRoot is the share the files are under, or "" when their paths name it.
        /// </summary>
        public RemoteFileMgr(string strComputer, string strUser, string strPassword, string strShareRoot)
        {
            RemoteComputer = strComputer;
            m_strUser = strUser;
            m_strPassword = strPassword;
            m_strShareRoot = strShareRoot ?? "";
            ConnectionMessage = "";
        }

        public string RemoteComputer { get; private set; }

        /// <summary>
        /// Why the last connect failed.
        /// </summary>
        public string ConnectionMessage { get; private set; }

        /// <summary>
        /// Connects to the share root, or to the computer itself (IPC$) when there is none.
        /// </summary>
        public bool connect()
        {
            disconnect();
            try
            {
                m_connection = new WNetConnection();
                m_connection.Connect(RemoteComputer, m_strShareRoot.Length > 0 ? m_strShareRoot : "IPC$", m_strUser, m_strPassword);
                ConnectionMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                disconnect();
                ConnectionMessage = ex.Message;
                return false;
            }
        }

        public void disconnect()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        /// <summary>
        /// Copies the remote file here, over strLocalFile if it exists.
        /// </summary>
        public void getFile(string strRemoteFile, string strLocalFile)
        {
            File.Copy(getLocalPath(strRemoteFile), strLocalFile, true);
        }

        public void deleteFile(string strRemoteFile)
        {
            string strPath = getLocalPath(strRemoteFile);
            if (!File.Exists(strPath))
                throw new FileNotFoundException("File not found: " + strRemoteFile, strRemoteFile);
            File.Delete(strPath);
        }

        /// <summary>
        /// Either separator is taken. A path naming no share (\\computer\/dir/x) or no computer (/dir/x,
        /// as the admin-share search reports it) is under the system drive's share C$.
        /// </summary>
        private string getLocalPath(string strRemoteFile)
        {
            if (m_connection == null)
                throw new InvalidOperationException("Not connected to " + RemoteComputer);
            string strPath = strRemoteFile.Replace('/', '\\');
            string strComputer = RemoteComputer, strShare = "", strRest = strPath;
            Match m = Regex.Match(strPath, @"^\\\\([^\\]+)\\([^\\]*)\\(.*)$");
            if (m.Success)
            {
                strComputer = m.Groups[1].Value;
                strShare = m.Groups[2].Value;
                strRest = m.Groups[3].Value;
            }
            else if (!strPath.StartsWith(@"\"))
                throw new IOException("Not a network path: " + strRemoteFile);
            string strRoot = m_connection.GetShareLocalPath(strComputer, strShare.Length > 0 ? strShare : "C$");
            return Path.Combine(strRoot, strRest.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
        }
    }
}
