using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using Welberix.Search.Core;
using TransportType = Welberix.DALNENOR.Data.Types.TransportType;

namespace Welberix.Tests.Monitor
{
    public abstract class SearchTestBase : IDisposable
    {
        protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "welberix-search-" + Guid.NewGuid().ToString("N"));
        protected readonly ProgramInit m_init;
        protected readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        protected readonly int m_nSearchId;

        // A fresh database holding the keys, the agent's port, a quick progress rate and the saved
        // search "Docs" (transport auto, target localhost), as the manager would have stored them.
        protected SearchTestBase()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "files", "sub"));
            File.WriteAllText(Path.Combine(m_dir, "files", "a.txt"), "say hello\n");
            File.WriteAllText(Path.Combine(m_dir, "files", "b.txt"), "nothing\n");
            File.WriteAllText(Path.Combine(m_dir, "files", "sub", "c.txt"), "hello again\n");
            DB.setDBLocation(Path.Combine(m_dir, "test.sdf"));
            m_init = new ProgramInit();
            m_listener.Start();
            ErrorMgr.clearLog();

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            UpdateMgr upd = new UpdateMgr();
            ApplicationConfigData config = new ApplicationConfigData();
            config.updateConfig(Constant.Config_PublicKey, rsa.ExportCspBlob(false), upd);
            config.updateConfig(Constant.Config_PrivateKey, rsa.ExportCspBlob(true), upd);
            config.updateConfig(Constant.Config_Port, ((IPEndPoint)m_listener.LocalEndpoint).Port, upd);
            config.updateConfig(Constant.Config_ProgressChecksPerMinute, 600, upd);
            DSSearch.SearchDataTable tableSearch = new DSSearch.SearchDataTable();
            tableSearch.Rows.Add(0, "Docs", new SearchCriteria { LookIn = "/nowhere", FileName = "*.doc" }.SaveXML(), (int)TransportType.AutoPipeService);
            new SearchData().update(tableSearch, upd);
            m_nSearchId = tableSearch[0].SearchId;
            DSSearchTarget.TargetDataTable tableTarget = new DSSearchTarget.TargetDataTable();
            tableTarget.Rows.Add(0, "localhost", TargetType.HostName, TargetStatus.Active);
            new SearchTargetData().update(tableTarget, upd, m_nSearchId);
            upd.update();
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_init.Dispose();
            Directory.Delete(m_dir, true);
        }

        // The stand-in agent's engine answering every connection to m_listener until it stops; with
        // eventHeld, the first connection's second reply (the first progress reply) is held after its
        // first 100 bytes for 5 s, and eventHeld set meanwhile.
        protected AgentEngine serveAgent(ManualResetEvent eventHeld = null)
        {
            AgentEngine engine = new AgentEngine(null);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = m_listener.AcceptTcpClient();
                        Stream stream = eventHeld == null ? (Stream)client.GetStream() : new HoldingStream(client.GetStream(), eventHeld);
                        eventHeld = null;
                        new Thread(() => { using (client) AgentServer.serve(engine, stream); }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }   // the listener stopped
            }) { IsBackground = true }.Start();
            return engine;
        }

        class HoldingStream : Stream
        {
            readonly Stream m_inner;
            readonly ManualResetEvent m_eventHeld;
            int m_nWrites;

            public HoldingStream(Stream inner, ManualResetEvent eventHeld)
            {
                m_inner = inner;
                m_eventHeld = eventHeld;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (++m_nWrites == 2)
                {
                    m_inner.Write(buffer, offset, 100);
                    m_eventHeld.Set();
                    Thread.Sleep(5000);
                    offset += 100;
                    count -= 100;
                }
                m_inner.Write(buffer, offset, count);
            }

            public override int Read(byte[] buffer, int offset, int count) { return m_inner.Read(buffer, offset, count); }
            public override void Flush() { m_inner.Flush(); }
            public override bool CanRead { get { return true; } }
            public override bool CanWrite { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
