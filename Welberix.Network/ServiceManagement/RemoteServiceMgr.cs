using System;
using System.Collections.Generic;

using Welberix.Network.Host;

namespace Welberix.Network.ServiceManagement
{
    /// <summary>
    /// Runs the search agent on a computer as a service serving the pipe of the same name. The
    /// agent is started as: agent pipe &lt;serviceName&gt; &lt;publicKeyBase64&gt;.
    /// </summary>
    public class RemoteServiceMgr
    {
        // computer -> service installed there, so uninstallService knows which one to stop
        private Dictionary<string, string> m_mapServices = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void installService(IConnectionInfo info, string strServiceName, string strPublicKeyBase64, bool bTerminateExisting)
        {
            NetHost.checkComputer(info.RemoteComputer);
            string strAgent = NetHost.getAgentPath(info.RemoteComputer);
            if (string.IsNullOrEmpty(strAgent))
                throw new Exception("No search agent program is configured");

            if (bTerminateExisting)
                ServiceHost.stopService(strServiceName);
            if (!ServiceHost.isRunning(strServiceName))
                ServiceHost.startService(strServiceName, strAgent, "pipe", strServiceName, strPublicKeyBase64);
            m_mapServices[info.RemoteComputer] = strServiceName;
        }

        public void uninstallService(IConnectionInfo info)
        {
            string strServiceName;
            if (m_mapServices.TryGetValue(info.RemoteComputer, out strServiceName))
            {
                m_mapServices.Remove(info.RemoteComputer);
                ServiceHost.stopService(strServiceName);
            }
        }
    }
}
