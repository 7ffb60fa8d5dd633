/*
 * Exposes search-related settings from ApplicationConfigData as read-only properties and queries
 * the store on every access, so later config changes are seen. For integer settings, a stored
 * value of Constant.NoId counts as unset and falls back to a default constant. The boolean
 * defaults to false, and the key blobs are returned as stored.
 */
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Core.Client
{
    public class SearchConfig
    {
        private ApplicationConfigData m_dataConfig = new ApplicationConfigData();

        public int ProgressChecksPerMinutePerSearchRun
        {
            get
            {
                // Only Constant.NoId is mapped to DefaultProgressChecksPerMinutePerSearchRun.
                // Every other value, including 0 or a negative number, passes through unchanged,
                // and the same rule holds for the other integer properties.
                int nRet = m_dataConfig.getConfigInteger( Constant.Config_ProgressChecksPerMinute );
                return nRet == Constant.NoId ? Constant.DefaultProgressChecksPerMinutePerSearchRun : nRet;
            }
        }

        public int MaxCommThreads
        {
            get
            {
                int nRet = m_dataConfig.getConfigInteger( Constant.Config_MaxCommThreads );
                return nRet == Constant.NoId ? Constant.DefaultMaxCommThreads : nRet;
            }
        }

        public int MaxAdminShareSearches
        {
            get
            {
                int nRet = m_dataConfig.getConfigInteger( Constant.Config_MaxAdminShareSearches );
                return nRet == Constant.NoId ? Constant.DefaultMaxAdminSearches : nRet;
            }
        }

        public bool SearchListOrder
        {
            get
            {
                // false is the value used when the setting has nothing stored.
                return m_dataConfig.getConfigBoolean( Constant.Config_SearchListOrder, false );
            }
        }

        public byte[] PublicKey
        {
            get
            {
                // Returned as stored, with no default. Callers get whatever getConfigBinary yields
                // for a missing key.
                return m_dataConfig.getConfigBinary( Constant.Config_PublicKey );
            }
        }

        public byte[] PrivateKey
        {
            get
            {
                // The private half of PublicKey, stored beside it; used to sign commands.
                return m_dataConfig.getConfigBinary( Constant.Config_PrivateKey );
            }
        }

        public int Port
        {
            get
            {
                int nRet = m_dataConfig.getConfigInteger( Constant.Config_Port );
                return nRet == Constant.NoId ? Constant.DefaultPort : nRet;
            }
        }
    };
}
