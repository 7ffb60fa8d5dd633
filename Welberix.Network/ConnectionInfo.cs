namespace Welberix.Network
{
    /// <summary>
    /// The computer to reach and the credentials to reach it with.
    /// </summary>
    public interface IConnectionInfo
    {
        string RemoteComputer { get; }
        string User { get; }
        string Password { get; }
    }

    public class BasicConnectionInfo : IConnectionInfo
    {
        private string m_strRemoteComputer;
        private string m_strUser;
        private string m_strPassword;

        public BasicConnectionInfo(string strRemoteComputer, string strUser, string strPassword)
        {
            m_strRemoteComputer = strRemoteComputer;
            m_strUser = strUser;
            m_strPassword = strPassword;
        }

        public string RemoteComputer
        {
            get { return m_strRemoteComputer; }
        }

        public string User
        {
            get { return m_strUser; }
        }

        public string Password
        {
            get { return m_strPassword; }
        }
    }
}
