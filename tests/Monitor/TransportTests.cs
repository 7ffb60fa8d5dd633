using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Monitor.Command;
using Welberix.DALNENOR.Shared;
using Welberix.Network.Host;
using Welberix.Search.Core;
using Welberix.Tests.Network;
using Xunit;
using Summary = Welberix.DALNENOR.Data.DSSearchComputer.ComputerSummaryDataTable;

namespace Welberix.Tests.Monitor
{
    [Collection("Database")]
    public class TransportTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "welberix-transport-" + Guid.NewGuid().ToString("N"));
        readonly string m_dir = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
        readonly ProgramInit m_init;
        readonly int m_nSearchId;

        // The settings file NetworkTests makes (the variable is process-wide), with this class's computer, its
        // agent (bin/SearchAgent.exe), a share and a group added, so one file serves both classes.
        static TransportTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(NetworkTests).TypeHandle);
            Directory.CreateDirectory(Path.Combine(Dir, "files", "sub"));
            File.WriteAllText(Path.Combine(Dir, "files", "a.txt"), "say hello\n");
            File.WriteAllText(Path.Combine(Dir, "files", "sub", "b.txt"), "hello again\n");
            File.WriteAllText(Path.Combine(Dir, "files", "sub", "c.txt"), "nothing\n");
            XmlDocument doc = new XmlDocument();
            doc.Load(Environment.GetEnvironmentVariable(NetHost.SettingsVariable));
            doc.DocumentElement.InnerXml += "<computer name='agenthost'/><agent computer='agenthost' path='" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchAgent.exe")
                + "'/><share name='WBXFILES' path='" + Path.Combine(Dir, "files") + "'/><group name='WBXGROUP'>"
                + "<member name='127.0.0.2'/><member name='hostA'/><member name='hostB'/><member name='HOSTC'/></group>";
            doc.Save(Path.Combine(Dir, "nethost.xml"));
            Environment.SetEnvironmentVariable(NetHost.SettingsVariable, Path.Combine(Dir, "nethost.xml"));
        }

        public TransportTests()
        {
            Directory.CreateDirectory(m_dir);
            DB.setDBLocation(Path.Combine(m_dir, "test.sdf"));
            m_init = new ProgramInit();
            ErrorMgr.clearLog();
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            setConfig(Constant.Config_PublicKey, rsa.ExportCspBlob(false));
            setConfig(Constant.Config_PrivateKey, rsa.ExportCspBlob(true));
            DSSearch.SearchDataTable tableSearch = new DSSearch.SearchDataTable();
            tableSearch.Rows.Add(0, "Docs", "", 2);
            UpdateMgr upd = new UpdateMgr();
            new SearchData().update(tableSearch, upd);
            upd.update();
            m_nSearchId = tableSearch[0].SearchId;
        }

        public void Dispose()
        {
            m_init.Dispose();
            Directory.Delete(m_dir, true);
        }

        static void setConfig(int nKey, object value)
        {
            UpdateMgr upd = new UpdateMgr();
            if (value is int)
                new ApplicationConfigData().updateConfig(nKey, (int)value, upd);
            else
                new ApplicationConfigData().updateConfig(nKey, (byte[])value, upd);
            upd.update();
        }

        // A run of the saved search with these criteria over the transport, its targets being the hosts
        // (as 008's RunSearch starts it).
        int startRun(int nTransport, SearchCriteria criteria, params string[] listHosts)
        {
            DSSearchTarget.ResolvedTargetDataTable table = new DSSearchTarget.ResolvedTargetDataTable();
            table.Rows.Add(1, "", TargetType.TargetGroup, TargetStatus.Active, TargetGroupStatus.Private, null, "");
            foreach (string strHost in listHosts)
                table.Rows.Add(table.Rows.Count + 1, strHost, TargetType.HostName, TargetStatus.Active, 0, 1, "");
            return new SearchMgr().startManualSearch(m_nSearchId, criteria.SaveXML(), nTransport, table, false, "", "");
        }

        // Monitors the run on its own thread until it signals the end, handing poll the computers meanwhile.
        static Summary run(int nRunId, Action<MonitorThread> setup, Action<Summary> poll)
        {
            ManualResetEvent finished = new ManualResetEvent(false);
            MonitorThread monitor = MonitorTests.newMonitor(new ManualResetEvent(false), finished);
            setup?.Invoke(monitor);
            new Thread(monitor.monitorSearchRun).Start(nRunId);
            SearchComputerData data = new SearchComputerData();
            for (DateTime dtEnd = DateTime.Now.AddSeconds(90); !finished.WaitOne(50); )
            {
                Assert.True(DateTime.Now < dtEnd, "run not over");
                poll?.Invoke(data.getSearchComputerSummary(nRunId));
            }
            Assert.Equal(2, new SearchRunData().getSearchRun(nRunId)[0].SearchRunStatusCd);
            return data.getSearchComputerSummary(nRunId);
        }

        static DSSearchComputerFile.SearchComputerFileRow[] files(DSSearchComputer.ComputerSummaryRow row)
        {
            Assert.True(SearchComputerStatus.Finished == row.SearchComputerStatusCd, row.SearchComputerDs + ErrorMgr.getErrorLog());
            return new SearchComputerFileData().getSearchComputerFileList(row.SearchComputerId).Cast<DSSearchComputerFile.SearchComputerFileRow>()
                .OrderBy(f => f.SearchComputerFileNm).ToArray();
        }

        [Fact]
        public void PipeSearchKeepsSessionKeyAndDecryptsReplies()
        {
            setConfig(Constant.Config_ProgressChecksPerMinute, 600);
            // \share\rest goes through the share map to the share's folder on the computer.
            int nRunId = startRun(2, new SearchCriteria { LookIn = @"\WBXFILES\sub", FileName = "*.txt", ContainingText = "hello" }, "agenthost");
            DSSearchComputer.ComputerSummaryRow row = Assert.Single(run(nRunId, null, null).Cast<DSSearchComputer.ComputerSummaryRow>());

            DSSearchComputerFile.SearchComputerFileRow file = Assert.Single(files(row));
            Assert.Equal(new object[] { "b.txt", Path.Combine(Dir, "files", "sub"), 1 }, new object[] { file.SearchComputerFileNm, file.SearchComputerFilePathNm, file.SearchComputerFileHitCountNr });
            SearchComputerData data = new SearchComputerData();
            Assert.Equal(32, data.getComputerData(row.SearchComputerId, SearchComputerDataType.CryptoKey).Length);
            Assert.Contains("Search finished", Encoding.UTF8.GetString(data.getComputerData(row.SearchComputerId, SearchComputerDataType.ClientLog)));
            Assert.False(ServiceHost.isRunning(row.SearchComputerGUIDDs));   // uninstalled at the session's end
        }

        [Fact]
        public void PipeKeyNotDecryptingEndsInError()
        {
            // The agent hands the session key over under the public key; the private key does not match it.
            setConfig(Constant.Config_PrivateKey, new RSACryptoServiceProvider(1024).ExportCspBlob(true));
            int nRunId = startRun(2, new SearchCriteria { LookIn = Path.Combine(Dir, "files"), FileName = "*.txt" }, "agenthost");
            DSSearchComputer.ComputerSummaryRow row = run(nRunId, null, null)[0];

            Assert.Equal(new object[] { SearchComputerStatus.Error, "Invalid communication key" }, new object[] { row.SearchComputerStatusCd, row.SearchComputerDs });
            Assert.Null(new SearchComputerData().getComputerData(row.SearchComputerId, SearchComputerDataType.CryptoKey));
            Assert.False(ServiceHost.isRunning(row.SearchComputerGUIDDs));
        }

        [Fact]
        public void AdminShareSearchesRunNoMoreAtOnceThanAllowed()
        {
            setConfig(Constant.Config_ProgressChecksPerMinute, 60);
            setConfig(Constant.Config_MaxAdminShareSearches, 1);
            int nRunId = startRun(3, new SearchCriteria { LookIn = Path.Combine(Dir, "files"), FileName = "*.txt", SearchSubDirectory = true }, "localhost", "127.0.0.1");
            int nMostAtOnce = 0;
            Summary tableEnd = run(nRunId, null, t => nMostAtOnce = Math.Max(nMostAtOnce, t.Select("SearchComputerStatusCd IN (1, 2, 3, 9, 14)").Length));

            Assert.Equal(1, nMostAtOnce);
            foreach (DSSearchComputer.ComputerSummaryRow row in tableEnd)
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, files(row).Select(f => f.SearchComputerFileNm));
        }

        [Fact]
        public void CancelEndsRunningComputersCancelled()
        {
            setConfig(Constant.Config_ProgressChecksPerMinute, 1);
            int nRunId = startRun(3, new SearchCriteria { LookIn = Path.Combine(Dir, "files"), FileName = "*.txt" }, "localhost", "127.0.0.1");
            int nStep = 0;
            Summary tableEnd = run(nRunId, null, t =>
            {
                if (nStep == 0 && t.Select("SearchComputerStatusCd = 3").Length == 2)
                {
                    new SearchMgr().cancelSearchComputer(nRunId, t[0].SearchComputerId);
                    nStep++;
                }
                else if (nStep == 1 && t[0].SearchComputerStatusCd == SearchComputerStatus.Cancelled)
                {
                    Assert.Equal(SearchComputerStatus.Running, t[1].SearchComputerStatusCd);
                    new SearchMgr().cancelSearchRun(nRunId);
                    nStep++;
                }
            });

            foreach (DSSearchComputer.ComputerSummaryRow row in tableEnd)
                Assert.Equal(new object[] { SearchComputerStatus.Cancelled, "Search cancelled" }, new object[] { row.SearchComputerStatusCd, row.SearchComputerDs });
        }

        [Fact]
        public void RangeGroupAndFileListQueueEachComputerOnce()
        {
            string strList = Path.Combine(m_dir, "hosts.txt");
            File.WriteAllText(strList, "hostA\n127.0.0.3\nhostc\nhostD\n");
            DSSearchTarget.ResolvedTargetDataTable table = new DSSearchTarget.ResolvedTargetDataTable();
            table.Rows.Add(1, "", TargetType.TargetGroup, TargetStatus.Active, TargetGroupStatus.Private, null, "");
            table.Rows.Add(2, "127.0.0.1 - 127.0.0.3", TargetType.IPRange, TargetStatus.Active, 0, 1, "");
            table.Rows.Add(3, "wbxgroup", TargetType.NetContainer, TargetStatus.Active, 0, 1, "");
            table.Rows.Add(4, "hostA", TargetType.HostName, TargetStatus.Active, 0, 3, "/lookA");   // the group's own rows for
            table.Rows.Add(5, "hostB", TargetType.HostName, TargetStatus.Inactive, 0, 3, "");       // two of its computers
            table.Rows.Add(6, strList, TargetType.FileList, TargetStatus.Active, 0, 1, "");
            int nRunId = new SearchMgr().startManualSearch(m_nSearchId, new SearchCriteria { LookIn = "/" }.SaveXML(), 3, table, false, "", "");

            Summary tableQueued = new SearchComputerData().getSearchComputerSummary(nRunId);
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3", "hostA", "HOSTC", "hostD" }, tableQueued.Cast<DSSearchComputer.ComputerSummaryRow>().Select(r => r.SearchComputerNm));
            Assert.All(tableQueued.Cast<DSSearchComputer.ComputerSummaryRow>(), r => Assert.Equal(SearchComputerStatus.Queueing, r.SearchComputerStatusCd));
            Assert.Equal("/lookA", Encoding.UTF8.GetString(new SearchComputerData().getComputerData(tableQueued[3].SearchComputerId, SearchComputerDataType.LookIn)));

            // A look-in entry made only of backslashes still lets the run be queued and started.
            int nRootRunId = startRun(3, new SearchCriteria { LookIn = "/tmp;\\" }, "localhost");
            Assert.Equal(4, new SearchRunData().getSearchRun(nRootRunId)[0].SearchRunStatusCd);
            Assert.Single(new SearchComputerData().getSearchComputerSummary(nRootRunId).Rows.Cast<object>());
        }
    }
}
