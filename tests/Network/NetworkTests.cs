using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Welberix.Network;
using Welberix.Network.Host;
using Welberix.Network.Pipes;
using Welberix.Network.ServiceManagement;
using Xunit;

namespace Welberix.Tests.Network
{
    public class NetworkTests
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "welberix-net-" + Guid.NewGuid().ToString("N"));

        static NetworkTests()
        {
            Directory.CreateDirectory(Dir);
            string agent = Path.Combine(Dir, "agent.sh");
            File.WriteAllText(agent, "#!/bin/sh\necho $$ \"$@\" > \"" + Dir + "/$2.txt\"\nexec sleep 60\n");
            Process.Start("chmod", "+x " + agent).WaitForExit();
            File.WriteAllText(Path.Combine(Dir, "nethost.xml"), "<nethost><computer name='fileserver1'/><share name='DATA' path='" + Dir + "'/>"
                + "<group name='Workgroup'><member name='a'/><member name='b'/><member name='c'/><member name='d'/><member name='e'/><member name='f'/><member name='g'/></group>"
                + "<agent path='" + agent + "'/></nethost>");
            Environment.SetEnvironmentVariable(NetHost.SettingsVariable, Path.Combine(Dir, "nethost.xml"));
        }

        [Fact]
        public void PipeRoundTrip()
        {
            string name = Guid.NewGuid().ToString();
            var reply = new ManualResetEvent(false);
            var server = new Thread(() =>
            {
                using (Stream s = PipeHost.acceptClient(name))
                {
                    var buf = new byte[4];
                    s.Read(buf, 0, 4);
                    reply.WaitOne();
                    s.Write(buf, 0, 4);
                    s.Flush();
                }
            });
            server.Start();
            var pipe = new NamedPipe();
            Assert.Equal("127.0.0.1", pipe.Connect("localhost", name));
            pipe.Send(Encoding.ASCII.GetBytes("ping"));
            var data = new byte[10];
            Assert.Equal(0, pipe.Read(data, 0, 10));
            reply.Set();
            int n = 0;
            for (int i = 0; i < 20 && n < 4; i++)
                n += pipe.Read(data, n, 10 - n);
            Assert.Equal("ping", Encoding.ASCII.GetString(data, 0, n));
            server.Join();
            Assert.Throws<IOException>(() => pipe.Read(data, 0, 10));
            pipe.Close();
            pipe.Close();
            pipe.Dispose();
        }

        [Fact]
        public void OtherComputerAndUnknownShareAreRefused()
        {
            using (var c = new WNetConnection())
            {
                Assert.Throws<IOException>(() => c.Connect("otherhost", "IPC$", "u", "p"));
                Assert.Throws<IOException>(() => c.Connect("localhost", "NOSUCH$", "u", "p"));
                c.Connect(System.Net.Dns.GetHostName(), "IPC$", "u", "p");
                c.Disconnect();
            }
        }

        [Fact]
        public void ShareMapsToLocalPath()
        {
            using (var c = new WNetConnection())
            {
                c.Connect("FILESERVER1", "ADMIN$", "", "");
                Assert.Equal(Dir, c.GetShareLocalPath("FILESERVER1", "data"));
            }
        }

        [Fact]
        public void GroupEnumeratesInBatches()
        {
            using (var c = new WNetContainer())
            {
                c.Open("WORKGROUP");
                Assert.Equal(new[] { "a", "b", "c", "d", "e" }, c.EnumNext(5));
                Assert.Equal(new[] { "f", "g" }, c.EnumNext(5));
                Assert.Empty(c.EnumNext(5));
                c.Close();
                // Disposing twice is allowed; the second time frees nothing again.
                c.Dispose();
            }
        }

        [Fact]
        public void InstallStartsAgentAndUninstallStopsIt()
        {
            var info = new BasicConnectionInfo("localhost", "", "");
            string svc = Guid.NewGuid().ToString();
            var first = new RemoteServiceMgr();
            first.installService(info, svc, "KEY+/=", true);
            string pid1 = WaitForAgent(svc);
            Assert.EndsWith(" pipe " + svc + " KEY+/=", File.ReadAllText(Path.Combine(Dir, svc + ".txt")).Trim());
            File.Delete(Path.Combine(Dir, svc + ".txt"));

            var second = new RemoteServiceMgr();
            second.installService(info, svc, "KEY+/=", true);
            string pid2 = WaitForAgent(svc);
            Assert.False(Directory.Exists("/proc/" + pid1));
            second.uninstallService(info);
            Assert.False(Directory.Exists("/proc/" + pid2));
        }

        static string WaitForAgent(string svc)
        {
            string file = Path.Combine(Dir, svc + ".txt");
            for (int i = 0; i < 100 && !(File.Exists(file) && File.ReadAllText(file).EndsWith("\n")); i++)
                Thread.Sleep(100);
            string pid = File.ReadAllText(file).Split(' ')[0];
            Assert.True(Directory.Exists("/proc/" + pid));
            return pid;
        }
    }
}
