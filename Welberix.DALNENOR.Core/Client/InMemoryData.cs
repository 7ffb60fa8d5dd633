/*
 * Keeps a process-wide, lock-guarded map from string keys to string values, used here to pass a
 * search run's login details to code that runs later. setSearchRunLogin writes three keys under
 * the prefix "SearchRun:{id}" and copies them under id -1. getLastSearchLogin reads the -1 copy
 * back, and getSearchRunLogin reports whether a User key exists for the prefix.
 */
using System.Collections.Specialized;

namespace Welberix.DALNENOR.Core.Client
{
    public class InMemoryData
    {
        /// <summary>
        /// StringDictionary matches keys without regard to case and throws on a null key. Every
        /// access takes the lock on this one instance.
        /// </summary>
        private static StringDictionary m_mapData = new StringDictionary();

        public static string getData( string strId )
        {
            lock( m_mapData )
            {
                if ( m_mapData.ContainsKey( strId ) )
                    return m_mapData[ strId ];
                // A missing key and a stored empty string both read as "", so callers that need to
                // tell them apart use IsDataAvailable.
                return "";
            }
        }

        public static void setData( string strId, string strValue )
        {
            lock( m_mapData )
            {
                m_mapData[ strId ] = strValue;
            }
        }

        public static bool IsDataAvailable( string strId )
        {
            lock( m_mapData )
            {
                return m_mapData.ContainsKey( strId );
            }
        }

        public static void setSearchRunLogin( int nSearchRunId, bool bUseLogin, string strUser, string strPass )
        {
            lock( m_mapData )
            {
                // Example: run 42 writes "SearchRun:42User", "SearchRun:42Password" and
                // "SearchRun:42UseLogin" ("1" or "0"). The nested setData calls and the recursive
                // call take the same lock again, which Monitor allows on the thread that already
                // owns it. Id 0 is not copied to -1.
                string strPrefix = string.Format( "SearchRun:{0}", nSearchRunId );
                setData( strPrefix + "User", strUser );
                setData( strPrefix + "Password", strPass );
                setData( strPrefix + "UseLogin", bUseLogin ? "1" : "0" );
                //Also store it for the last search so in-progress searches can use the data
                if ( nSearchRunId > 0 )
                    setSearchRunLogin( -1, bUseLogin, strUser, strPass );
            }
        }
        public static bool getLastSearchLogin( out bool bUseLogin, out string strUser, out string strPass )
        {
            return getSearchRunLogin( -1, out bUseLogin, out strUser, out strPass );
        }
        public static bool getSearchRunLogin( int nSearchRunId, out bool bUseLogin, out string strUser, out string strPass )
        {
            lock( m_mapData )
            {
                string strPrefix = string.Format( "SearchRun:{0}", nSearchRunId );
                // Only the User key decides whether a login is recorded. Password and UseLogin are
                // then read on the basis that setSearchRunLogin writes all three together.
                if ( InMemoryData.IsDataAvailable( strPrefix + "User" ) )
                {
                    strUser = InMemoryData.getData( strPrefix + "User" );
                    strPass = InMemoryData.getData( strPrefix + "Password" );
                    bUseLogin = InMemoryData.getData( strPrefix + "UseLogin" ) == "1";
                    return true;
                }
                else
                {
                    strUser = "";
                    strPass = "";
                    bUseLogin = false;
                    return false;
                }
            }
        }
    }
}
