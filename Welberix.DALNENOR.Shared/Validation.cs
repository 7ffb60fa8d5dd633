using System;
using System.Text.RegularExpressions;

namespace Welberix.DALNENOR.Shared
{
    public class Validation
    {
        // A drive path, a rooted path, \\computer\share, \share\rest or a %SpecialFolder% token.
        private static readonly Regex m_regexLocation = new Regex(@"^([a-zA-Z]:\\|[a-zA-Z]:$|/|\\\\[^\\]+\\[^\\]+|\\[^\\]+|%[a-zA-Z]+%)");

        /// <summary>
        /// Checks each ";"-separated entry of a look-in list; "" when all are valid, else the reason.
        /// </summary>
        public static string isValidLocation(string strLocation)
        {
            if (FileMgr.getSeparatedLocation(strLocation, ";").Count == 0)
                return "Please specify a location to look in";
            foreach (string strEntry in FileMgr.getSeparatedLocation(strLocation, ";"))
            {
                if (!m_regexLocation.IsMatch(strEntry) && !strEntry.StartsWith("="))
                    return string.Format("'{0}' is not a valid location", strEntry);
            }
            return "";
        }
    }
}
