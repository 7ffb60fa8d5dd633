using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Welberix.DALNENOR.Shared
{
    /// <summary>
    /// Checks and expands IPv4 addresses, ranges ("x.x.x.x - x.x.x.x") and host or group names.
    /// </summary>
    public class IPMgr
    {
        private static readonly Regex m_regexName = new Regex("^[a-zA-Z0-9-]+$");

        public bool isValidIPAddress(string strAddress)
        {
            return toNumber(strAddress) >= 0;
        }

        public bool isValidHostName(string strName)
        {
            return strName != null && m_regexName.IsMatch(strName);
        }

        public bool isValidGroupName(string strName)
        {
            return isValidHostName(strName);
        }

        public bool isValidIPRange(string strRange)
        {
            string[] parts = splitRange(strRange);
            return parts != null && isValidIPAddress(parts[0]) && isValidIPAddress(parts[1]);
        }

        /// <summary>
        /// The number of addresses in the range, both ends included; 0 when the end is below the start.
        /// </summary>
        public long getIPAddressCount(string strRange)
        {
            string[] parts = splitRange(strRange);
            long lCount = toNumber(parts[1]) - toNumber(parts[0]) + 1;
            return lCount > 0 ? lCount : 0;
        }

        public List<string> getIPAddresses(string strRange)
        {
            string[] parts = splitRange(strRange);
            List<string> lstAddresses = new List<string>();
            for (long l = toNumber(parts[0]); l <= toNumber(parts[1]); l++)
            {
                lstAddresses.Add(string.Format("{0}.{1}.{2}.{3}", (l >> 24) & 255, (l >> 16) & 255, (l >> 8) & 255, l & 255));
            }
            return lstAddresses;
        }

        public bool isInRange(string strStart, string strEnd, string strAddress)
        {
            long lAddress = toNumber(strAddress);
            return lAddress >= 0 && lAddress >= toNumber(strStart) && lAddress <= toNumber(strEnd);
        }

        private static string[] splitRange(string strRange)
        {
            string[] parts = (strRange ?? "").Split('-');
            return parts.Length == 2 ? new string[] { parts[0].Trim(), parts[1].Trim() } : null;
        }

        /// <summary>
        /// The address as a number, or -1 when it is not a dotted quad.
        /// </summary>
        private static long toNumber(string strAddress)
        {
            string[] parts = (strAddress ?? "").Split('.');
            if (parts.Length != 4)
                return -1;
            long lNumber = 0;
            foreach (string strPart in parts)
            {
                int nPart;
                if (!Regex.IsMatch(strPart, "^[0-9]{1,3}$") || !int.TryParse(strPart, out nPart) || nPart > 255)
                    return -1;
                lNumber = (lNumber << 8) + nPart;
            }
            return lNumber;
        }
    }
}
