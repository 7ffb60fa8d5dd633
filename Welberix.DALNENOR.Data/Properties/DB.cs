/*
 * Static accessors over Settings.Default for the SQL CE flag, the connection string and the
 * database file path.
 */
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Properties;

namespace Welberix.DALNENOR.Data.Properties
{ 
    public class DB
    {
        public static bool isSqlCE()
        {
            return (Settings.Default.isSqlCE());
        }
       
        public static string getConnString()
        {
            return Settings.Default.fleConnectionString; 
        }

        public static void setDBLocation(string strDBSource)
        {
            // Replaces the stored connection string with the one a Settings built from strDBSource
            // produces, so later getConnString calls return it.
            Settings.Default["fleConnectionString"] = new Settings(strDBSource).fleConnectionString;       
        }
        
        public static string getDBLocation()
        {
            return Settings.Default.DBFilePath; 
        }
    }
}
