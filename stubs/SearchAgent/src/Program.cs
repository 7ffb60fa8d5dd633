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
                    new Connection(engine, listener.AcceptTcpClient().GetStream()).start();
            }
            if (args.Length >= 2 && args[0] == "pipe")
            {
                byte[] dataKey = args.Length > 2 ? Convert.FromBase64String(args[2]) : null;
                AgentEngine engine = new AgentEngine(dataKey);
                while (true)
                    new Connection(engine, PipeHost.acceptClient(args[1])).start();
            }
            Console.Error.WriteLine("Usage: SearchAgent.exe socket <port>");
            Console.Error.WriteLine("       SearchAgent.exe pipe <pipeName> <publicKeyBase64>");
            return 1;
        }
    }

    /// <summary>
    /// One connection, served on a thread of its own so that the next is taken meanwhile: a
    /// manager that gives up on a reply connects anew while the old reply is still being written.
    /// </summary>
    class Connection
    {
        private AgentEngine m_engine;
        private Stream m_stream;

        public Connection(AgentEngine engine, Stream stream)
        {
            m_engine = engine;
            m_stream = stream;
        }

        public void start()
        {
            Thread thread = new Thread(new ThreadStart(serve));
            thread.IsBackground = true;
            thread.Start();
        }

        private void serve()
        {
            using (m_stream)
                AgentServer.serve(m_engine, m_stream);
        }
    }
}
