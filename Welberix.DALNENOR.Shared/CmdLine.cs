using System;
using System.Collections.Generic;

namespace Welberix.DALNENOR.Shared
{
    /// <summary>
    /// Parses "/name:value" and "/name" arguments. Names are case-insensitive, values are kept as
    /// given less surrounding quotes, and a flag may repeat.
    /// </summary>
    public class CmdLine
    {
        private List<KeyValuePair<string, string>> m_lstFlags = new List<KeyValuePair<string, string>>();

        public CmdLine(string[] args)
        {
            foreach (string strArg in args)
            {
                if (strArg.Length < 2 || strArg[0] != '/')
                    continue;
                int nColon = strArg.IndexOf(':');
                string strName = nColon < 0 ? strArg.Substring(1) : strArg.Substring(1, nColon - 1);
                string strValue = nColon < 0 ? "" : strArg.Substring(nColon + 1);
                if (strValue.Length >= 2 && strValue[0] == '"' && strValue[strValue.Length - 1] == '"')
                    strValue = strValue.Substring(1, strValue.Length - 2);
                m_lstFlags.Add(new KeyValuePair<string, string>(strName.ToLowerInvariant(), strValue));
            }
        }

        public bool isFlagged(string strName)
        {
            return getMultiFlaggedArg(strName).Length > 0;
        }

        public bool isFlaggedHelp()
        {
            return isFlagged("?") || isFlagged("help");
        }

        /// <summary>
        /// The value of the first occurrence, "" when the flag is absent.
        /// </summary>
        public string getFlaggedArg(string strName)
        {
            string[] values = getMultiFlaggedArg(strName);
            return values.Length > 0 ? values[0] : "";
        }

        public string[] getMultiFlaggedArg(string strName)
        {
            List<string> lstValues = new List<string>();
            foreach (KeyValuePair<string, string> flag in m_lstFlags)
            {
                if (flag.Key == strName.ToLowerInvariant())
                    lstValues.Add(flag.Value);
            }
            return lstValues.ToArray();
        }
    }
}
