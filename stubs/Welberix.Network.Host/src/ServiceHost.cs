// Stands in for the Windows service control manager: a program is started as a named "service"
// and stopped again by that name. Services are known to the process that started them.
// A .exe is started through mono when not on Windows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Welberix.Network.Host
{
    public static class ServiceHost
    {
        private static Dictionary<string, Process> m_mapServices = new Dictionary<string, Process>(StringComparer.OrdinalIgnoreCase);

        public static bool isRunning(string strService)
        {
            lock (m_mapServices)
            {
                Process proc;
                return m_mapServices.TryGetValue(strService, out proc) && !proc.HasExited;
            }
        }

        public static void startService(string strService, string strProgram, params string[] listArgs)
        {
            StringBuilder strArgs = new StringBuilder();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT && strProgram.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                strArgs.Append(quote(strProgram));
                strProgram = "mono";
            }
            foreach (string strArg in listArgs)
                strArgs.Append(strArgs.Length > 0 ? " " : "").Append(quote(strArg));

            ProcessStartInfo info = new ProcessStartInfo(strProgram, strArgs.ToString());
            info.UseShellExecute = false;
            lock (m_mapServices)
            {
                if (isRunning(strService))
                    throw new InvalidOperationException(string.Format("The service {0} is already running", strService));
                m_mapServices[strService] = Process.Start(info);
            }
        }

        /// <summary>
        /// Kills the service's program and waits for it to end; nothing happens for an unknown service.
        /// </summary>
        public static void stopService(string strService)
        {
            Process proc;
            lock (m_mapServices)
            {
                if (!m_mapServices.TryGetValue(strService, out proc))
                    return;
                m_mapServices.Remove(strService);
            }
            try
            {
                if (!proc.HasExited)
                {
                    proc.Kill();
                    proc.WaitForExit(10000);
                }
            }
            finally
            {
                proc.Dispose();
            }
        }

        private static string quote(string strArg)
        {
            if (strArg.Length > 0 && strArg.IndexOfAny(new char[] { ' ', '\t', '"' }) < 0)
                return strArg;
            return "\"" + strArg.Replace("\"", "\\\"") + "\"";
        }
    }
}
