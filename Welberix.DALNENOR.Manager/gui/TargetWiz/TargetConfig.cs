/*
 * Holds the settings that the target wizard gathers for one stored search: logon credentials,
 * edition flags, a run flag and the transport type. Assigning SearchId reads that search's row and
 * seeds the user name, the current-user choice and the transport type from it. save reads the row
 * again and writes the transport type and user name back through the given update manager, so
 * SearchId must name an existing search before save is called.
 */
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using static Welberix.DALNENOR.Data.DSSearch;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.TargetWiz
{
    public class TargetConfig
    {
        private SearchData m_dataSearch = new SearchData();
        /// <summary>
        /// Starts as Constant.NoId. The setter reloads only when a different id is assigned, so
        /// setting the same id again keeps any edits made since the last load.
        /// </summary>
        private int m_nSearchId = Constant.NoId;

        public TargetConfig()
        {
            AuthenticateWithCurrentUser = true;
            LogonUser = "";
            LogonPassword = "";
        }

        public bool AuthenticateWithCurrentUser
        {
            get;
            set;
        }

        public string LogonUser
        {
            get;
            set;
        }

        public string LogonPassword
        {
            get;
            set;
        }

        public bool HomeVersion
        {
            get;
            set;
        }

        public bool EnterpriseVersion
        {
            get;
            set;
        }

        public bool RunSearch;

        public TransportType TransportType
        {
            get;
            set;
        }

        public int SearchId
        {
            get
            {
                return m_nSearchId;
            }

            set
            {
                if (m_nSearchId != value)
                {
                    m_nSearchId = value;
                    SearchDataTable tbl = m_dataSearch.getSearch(m_nSearchId);
                    if (!tbl[0].IsSearchUserNmNull())
                        LogonUser = tbl[0].SearchUserNm;
                    // This is derived from whatever LogonUser holds. A null stored name leaves the
                    // previous value in place. For example, an empty name gives true and "admin"
                    // gives false.
                    AuthenticateWithCurrentUser = (LogonUser.Length == 0);
                    TransportType = (Welberix.DALNENOR.Data.Types.TransportType)tbl[0].TransportTypeCd;
                }
            }
        }

        public void save(UpdateMgr mgrUpd)
        {            
            SearchDataTable tbl = m_dataSearch.getSearch(m_nSearchId);
            tbl[0].TransportTypeCd = (int)TransportType;
            // Choosing current-user authentication stores an empty name, which the SearchId setter
            // reads back as true. The password is not written by this method.
            tbl[0].SearchUserNm = (AuthenticateWithCurrentUser ? "" : LogonUser);
            m_dataSearch.update(tbl, mgrUpd);
        }
    }
}
