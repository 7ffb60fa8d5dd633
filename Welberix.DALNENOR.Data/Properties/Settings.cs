using System.Data.Common;
using System.Data.SqlServerCe;

namespace Welberix.DALNENOR.Data.Properties {
    
    /// <summary>
    /// The database connection setting. The default is a SQL Server Compact file beside the program; the
    /// program's .config can name another one (applicationSettings, Welberix.DALNENOR.Data.Properties.Settings).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        public Settings() {
        }

        /// <summary>
        /// Settings for the database file strDBSource.
        /// </summary>
        public Settings(string strDBSource) {
            this["fleConnectionString"] = new DbConnectionStringBuilder { { "Data Source", strDBSource } }.ConnectionString;
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=|DataDirectory|\\fle.sdf")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string fleConnectionString {
            get {
                return ((string)(this["fleConnectionString"]));
            }
        }

        /// <summary>
        /// The database file the connection string names.
        /// </summary>
        public string DBFilePath {
            get {
                using (SqlCeConnection conn = new SqlCeConnection(fleConnectionString))
                    return conn.DataSource;
            }
        }

        /// <summary>
        /// A connection string naming no server catalog is a SQL Server Compact file.
        /// </summary>
        public bool isSqlCE() {
            return !new DbConnectionStringBuilder { ConnectionString = fleConnectionString }.ContainsKey("Initial Catalog");
        }
    }
}
