using System;
using System.Collections.Generic;
using System.IO;

namespace Welberix.DALNENOR.Shared
{
    public class FileMgr
    {
        /// <summary>
        /// The entries of a separated list, trimmed, empty ones dropped.
        /// </summary>
        public static List<string> getSeparatedLocation(string strList, string strSeparator)
        {
            List<string> lstEntries = new List<string>();
            foreach (string strEntry in (strList ?? "").Split(new string[] { strSeparator }, StringSplitOptions.None))
            {
                if (strEntry.Trim().Length > 0)
                    lstEntries.Add(strEntry.Trim());
            }
            return lstEntries;
        }

        /// <summary>
        /// Copies from the source's current position to its end; neither stream is closed.
        /// </summary>
        public static void copyStream(Stream streamFrom, Stream streamTo, bool bFlush)
        {
            streamFrom.CopyTo(streamTo);
            if (bFlush)
                streamTo.Flush();
        }

        /// <summary>
        /// The extension without its dot, "" when there is none.
        /// </summary>
        public static string getExtension(string strFileName)
        {
            return Path.GetExtension(strFileName ?? "").TrimStart('.');
        }
    }
}
