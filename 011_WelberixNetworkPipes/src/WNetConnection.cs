using Welberix.Network.Host;

namespace Welberix.Network
{
    /// <summary>
    /// A connection to a share (\\computer\share) of a computer.
    /// </summary>
    public partial class WNetConnection
    {
        private string m_strRemoteName = null;

        /// <summary>
        /// Refuses a computer that cannot be reached and a share it does not offer.
        /// </summary>
        public void Connect(string strComputer, string strShare, string strUser, string strPassword)
        {
            close();
            NetHost.getShareLocalPath(strComputer, strShare);
            m_strRemoteName = string.Format(@"\\{0}\{1}", strComputer, strShare);
        }

        /// <summary>
        /// The folder on the computer that the share stands for.
        /// </summary>
        public string GetShareLocalPath(string strComputer, string strShare)
        {
            return NetHost.getShareLocalPath(strComputer, strShare);
        }

        private void close()
        {
            m_strRemoteName = null;
        }
    }
}
