// Stands in for the outside search agent program that runs on each target computer and searches
// its disks for the manager. Two modes:
//   SearchAgent.exe socket <port>                      a manually installed agent: TCP on 127.0.0.1:<port>
//   SearchAgent.exe pipe <pipeName> <publicKeyBase64>  the agent started as a service by the manager:
//                                                     serves the pipe and encrypts
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Welberix.Agent.Common;
using Welberix.Network.Host;

namespace Welberix.SearchAgent
{
    class Program
    {
        static int Main(string[] args)
        {
            int nPort;
            if (args.Length == 2 && args[0] == "socket" && int.TryParse(args[1], out nPort))
            {
                AgentEngine engine = new AgentEngine(null);
                TcpListener listener = new TcpListener(IPAddress.Loopback, nPort);
                listener.Start();
                Console.WriteLine("Search agent listening on 127.0.0.1:{0}", nPort);
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread thread = new Thread(() =>
                    {
                        using (client)
                            AgentServer.serve(engine, client.GetStream());
                    });
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            if (args.Length >= 2 && args[0] == "pipe")
            {
                byte[] dataKey = args.Length > 2 ? Convert.FromBase64String(args[2]) : null;
                AgentEngine engine = new AgentEngine(dataKey);
                while (true)
                {
                    using (Stream stream = PipeHost.acceptClient(args[1]))
                        AgentServer.serve(engine, stream);
                }
            }
            Console.Error.WriteLine("Usage: SearchAgent.exe socket <port>");
            Console.Error.WriteLine("       SearchAgent.exe pipe <pipeName> <publicKeyBase64>");
            return 1;
        }
    }
}
