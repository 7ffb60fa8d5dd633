using Welberix.Network.Host;

namespace Welberix.Network
{
    /// <summary>
    /// A connection to a share (\\computer\share) of a computer.
    /// </summary>
    public partial class WNetConnection
    {
        /// <summary>
        /// Refuses a computer that cannot be reached and a share it does not offer.
        /// </summary>
        public void Connect(string strComputer, string strShare, string strUser, string strPassword)
        {
            NetHost.getShareLocalPath(strComputer, strShare);
        }

        /// <summary>
        /// The folder on the computer that the share stands for.
        /// </summary>
        public string GetShareLocalPath(string strComputer, string strShare)
        {
            return NetHost.getShareLocalPath(strComputer, strShare);
        }

        /// <summary>
        /// Nothing is held open: connecting only checks the computer and the share.
        /// </summary>
        private void close()
        {
        }
    }
}
