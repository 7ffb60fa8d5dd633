using System;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// Whether the database has the schema version this program expects.
    /// </summary>
    public class DatabaseVersion : MarshalByRefObject
    {
        private class VersionTableAdapter : DbTableAdapter
        {
            public object GetVersion()
            {
                return scalar("SELECT DatabaseVersionNr FROM DatabaseVersion");
            }
        }

        public bool isDatabaseUpgraded()
        {
            VersionTableAdapter adaptVersion = new VersionTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
            return Equals(adaptVersion.GetVersion(), Shared.Version.getVersion());
        }
    }
}
