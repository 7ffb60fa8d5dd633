// Stands in for Windows networking: which computer names mean this machine, the shares it offers
// (IPC$, ADMIN$, C$ ...) and the network groups that browsing would list. Settings come from a
// small XML file named by the environment variable WELBERIX_NETHOST or the appSetting
// "Welberix.Network.Host.Settings":
//   <nethost>
//     <computer name="FILESERVER1"/>                 another name for this machine
//     <share name="DATA" path="/srv/data"/>          share -> local folder
//     <group name="WORKGROUP"><member name="localhost"/></group>
//     <agent path="/path/to/agent.exe"/>             program started as the search service
//     <agent computer="FILESERVER1" path="..."/>     the one started on that computer instead
//   </nethost>
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;

namespace Welberix.Network.Host
{
    public static class NetHost
    {
        public const string SettingsVariable = "WELBERIX_NETHOST";
        public const string SettingsAppKey = "Welberix.Network.Host.Settings";

        /// <summary>
        /// The settings file, or null when none is given or it does not exist.
        /// </summary>
        private static XmlDocument loadSettings()
        {
            string strPath = Environment.GetEnvironmentVariable(SettingsVariable);
            if (string.IsNullOrEmpty(strPath))
                strPath = ConfigurationManager.AppSettings[SettingsAppKey];
            if (string.IsNullOrEmpty(strPath))
                return null;
            strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath);
            if (!File.Exists(strPath))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            return doc;
        }

        private static IEnumerable<XmlElement> getElements(XmlNode node, string strXPath)
        {
            if (node != null)
                foreach (XmlNode n in node.SelectNodes(strXPath))
                    yield return (XmlElement)n;
        }

        public static bool isThisMachine(string strComputer)
        {
            if (string.IsNullOrEmpty(strComputer))
                return false;
            List<string> listNames = new List<string>(new string[] { "localhost", "127.0.0.1", Dns.GetHostName() });
            foreach (XmlElement e in getElements(loadSettings(), "/nethost/computer"))
                listNames.Add(e.GetAttribute("name"));
            foreach (string strName in listNames)
                if (string.Equals(strName, strComputer.TrimStart('\\'), StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Throws as Windows does for a path it cannot reach when the computer is not this machine.
        /// </summary>
        public static void checkComputer(string strComputer)
        {
            if (!isThisMachine(strComputer))
                throw new IOException(string.Format("The network path was not found ({0})", strComputer));
        }

        /// <summary>
        /// The address the computer name resolves to; names known only from the settings mean 127.0.0.1.
        /// </summary>
        public static string getAddress(string strComputer)
        {
            checkComputer(strComputer);
            try
            {
                foreach (IPAddress addr in Dns.GetHostAddresses(strComputer.TrimStart('\\')))
                    if (addr.AddressFamily == AddressFamily.InterNetwork)
                        return addr.ToString();
            }
            catch (SocketException)
            { }
            return "127.0.0.1";
        }

        /// <summary>
        /// Share name -> local folder. IPC$ has no folder; ADMIN$ and C$ are the root unless the settings say otherwise.
        /// </summary>
        public static Dictionary<string, string> getShares()
        {
            Dictionary<string, string> mapShares = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            mapShares["IPC$"] = "";
            mapShares["ADMIN$"] = "/";
            mapShares["C$"] = "/";
            foreach (XmlElement e in getElements(loadSettings(), "/nethost/share"))
                mapShares[e.GetAttribute("name")] = e.GetAttribute("path");
            return mapShares;
        }

        public static string getShareLocalPath(string strComputer, string strShare)
        {
            checkComputer(strComputer);
            string strPath;
            if (strShare == null || !getShares().TryGetValue(strShare, out strPath))
                throw new IOException(string.Format("The network name cannot be found (\\\\{0}\\{1})", strComputer, strShare));
            return strPath;
        }

        /// <summary>
        /// The computer names in a network group (case ignored); throws for an unknown group.
        /// </summary>
        public static List<string> getGroupMembers(string strGroup)
        {
            foreach (XmlElement e in getElements(loadSettings(), "/nethost/group"))
            {
                if (string.Equals(e.GetAttribute("name"), strGroup, StringComparison.OrdinalIgnoreCase))
                {
                    List<string> listMembers = new List<string>();
                    foreach (XmlElement m in getElements(e, "member"))
                        listMembers.Add(m.GetAttribute("name"));
                    return listMembers;
                }
            }
            throw new IOException(string.Format("The network group was not found ({0})", strGroup));
        }

        /// <summary>
        /// The program started as the search service on the computer: the agent naming that computer,
        /// else the first naming none; null when none is configured.
        /// </summary>
        public static string getAgentPath(string strComputer)
        {
            string strPath = null;
            foreach (XmlElement e in getElements(loadSettings(), "/nethost/agent"))
            {
                if (string.Equals(e.GetAttribute("computer"), strComputer, StringComparison.OrdinalIgnoreCase))
                    return e.GetAttribute("path");
                if (strPath == null && !e.HasAttribute("computer"))
                    strPath = e.GetAttribute("path");
            }
            return strPath;
        }
    }
}
