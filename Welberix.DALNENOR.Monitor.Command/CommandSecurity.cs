using System;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Object of command security.
    /// </summary>
    class CommandSecurity
    {
        /// <summary>
        /// Kept as given; the same array is returned to callers.
        /// </summary>
        private byte[] m_dataPrivKey = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataPrivateKey">Private key used to secure commands.</param>
        public CommandSecurity(byte[] dataPrivateKey)
        {
            m_dataPrivKey = dataPrivateKey;
        }

        public byte[] getPrivateKey()
        {
            return m_dataPrivKey;
        }
    }
}
