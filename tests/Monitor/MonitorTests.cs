using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Monitor.Command;
using Welberix.DALNENOR.Shared;
using Welberix.Network;
using Welberix.Search.Core;
using FlnSearch = Welberix.DALNENOR.Manager.CommandLine.Search;
using TransportType = Welberix.DALNENOR.Data.Types.TransportType;
using Xunit;

namespace Welberix.Tests.Monitor
{
    [Collection("Database")]
    public class MonitorTests : SearchTestBase
    {
        static object call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        // The monitor's constructor refuses (licence check); this one has what its field initializers
        // and the constructor body after the check would set.
        internal static MonitorThread newMonitor(EventWaitHandle stop, EventWaitHandle finished)
        {
            MonitorThread monitor = (MonitorThread)FormatterServices.GetUninitializedObject(typeof(MonitorThread));
            SearchConfig config = new SearchConfig();
            int nChecks = config.ProgressChecksPerMinutePerSearchRun;
            Dictionary<string, object> fields = new Dictionary<string, object> {
                { "m_listThreadPools", new PoolList() }, { "m_configSearch", config }, { "m_mapTransportMgrs", new Dictionary<int, TransportMgr>() },
                { "m_dtNextProgressSend", DateTime.Now }, { "m_bRunning", true }, { "m_nProgressChecksPerMinute", nChecks },
                { "m_bSearchListOrder", config.SearchListOrder }, { "m_eventStop", stop }, { "m_eventFinished", finished },
                { "m_nProgressDelayMSecs", Math.Max(1, (int)(60000.0 / nChecks)) }, { "m_nPort", config.Port },
                { "m_strPubKeyBase64", Convert.ToBase64String(config.PublicKey) } };
            foreach (KeyValuePair<string, object> field in fields)
                typeof(MonitorThread).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, field.Value);
            return monitor;
        }

        // flnsearch's Search.run as far as its monitor, then that monitor on its thread until it
        // signals the end; returns the run id and what was printed.
        static int runFlnsearch(out string strOutput, params string[] args)
        {
            FlnSearch search = new FlnSearch();
            CmdLine cmdLine = new CmdLine(args);
            DSSearch.SearchRow rowSearch = (DSSearch.SearchRow)call(search, "getSearch", cmdLine);
            DSSearchTarget.ResolvedTargetDataTable tableTargets = (DSSearchTarget.ResolvedTargetDataTable)call(search, "getTargets", rowSearch, cmdLine);
            int nRunId = new SearchMgr().startManualSearch(rowSearch.SearchId, rowSearch.SearchCriteriaDs, rowSearch.TransportTypeCd, tableTargets, false, "", "");
            EventWaitHandle finished = new EventWaitHandle(false, EventResetMode.AutoReset);
            MonitorThread monitor = newMonitor(new EventWaitHandle(false, EventResetMode.ManualReset), finished);
            TextWriter writerOld = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                call(search, "setupEvents", monitor, cmdLine);
                new Thread(monitor.monitorSearchRun).Start(nRunId);
                Assert.True(finished.WaitOne(60000));
            }
            finally
            {
                Console.SetOut(writerOld);
            }
            strOutput = writer.ToString();
            return nRunId;
        }

        [Fact]
        public void FlnsearchRunsSavedSearchOverSocket()
        {
            serveAgent();

            string strFiles = Path.Combine(m_dir, "files");
            int nRunId = runFlnsearch(out string strOutput, "/search:Docs", "/file:*.txt", "/fileexpr:dos", "/containing:hello", "/lookin:" + strFiles,
                "/subfolders:no", "/transport:manual", "/addtarget:127.0.0.1", "/info:verbose");

            DSSearchRun.SearchRunRow rowRun = new SearchRunData().getSearchRun(nRunId)[0];
            Assert.Equal(2, rowRun.SearchRunStatusCd);
            SearchCriteria criteria = new SearchCriteria();
            criteria.LoadXML(rowRun.SearchRunCriteriaDs, true);
            Assert.Equal(new object[] { "*.txt", ExpressionType.DosExpression, "hello", strFiles, false },
                new object[] { criteria.FileName, criteria.FileNameExprType, criteria.ContainingText, criteria.LookIn, criteria.SearchSubDirectory });

            DSSearchComputer.ComputerSummaryDataTable tableSummary = new SearchComputerData().getSearchComputerSummary(nRunId);
            Assert.Equal(2, tableSummary.Rows.Count);   // the saved localhost and the added 127.0.0.1
            foreach (DSSearchComputer.ComputerSummaryRow row in tableSummary)
            {
                Assert.True(SearchComputerStatus.Finished == row.SearchComputerStatusCd, row.SearchComputerDs + ErrorMgr.getErrorLog());
                Assert.Equal(new[] { 1, 1, 1 }, new[] { row.TransportTypeCd, row.SearchComputerTotalFileCountNr, row.SearchComputerTotalFileHitNr });
                DSSearchComputerFile.SearchComputerFileDataTable tableFiles = new SearchComputerFileData().getSearchComputerFileList(row.SearchComputerId);
                DSSearchComputerFile.SearchComputerFileRow rowFile = Assert.Single(tableFiles.Cast<DSSearchComputerFile.SearchComputerFileRow>());
                Assert.Equal(new object[] { "a.txt", strFiles, 1 }, new object[] { rowFile.SearchComputerFileNm, rowFile.SearchComputerFilePathNm, rowFile.SearchComputerFileHitCountNr });
                Assert.StartsWith("<rslt:file ", rowFile.SearchComputerFileDataDs);
                Assert.Contains("xmlns:rslt=\"" + Constant.FileLocatorRemoteURI + "\"", rowFile.SearchComputerFileDataDs);
                Assert.Contains("say hello", rowFile.SearchComputerFileDataDs);
                string strLog = Encoding.UTF8.GetString(new SearchComputerData().getComputerData(row.SearchComputerId, SearchComputerDataType.ClientLog));
                Assert.Contains("Search started", strLog);
                Assert.Contains("Search finished", strLog);
            }
            foreach (string strEvent in new[] { "Search start: localhost", "Search start: 127.0.0.1", "Progress: ", "Final Result: " })
                Assert.Contains(strEvent, strOutput);
        }

        [Fact]
        public void UnreachableAgentEndsComputerInError()
        {
            m_listener.Stop();
            int nRunId = runFlnsearch(out string strOutput, "/search:Docs", "/lookin:" + m_dir, "/transport:manual", "/info:none");

            Assert.Equal(2, new SearchRunData().getSearchRun(nRunId)[0].SearchRunStatusCd);
            DSSearchComputer.ComputerSummaryRow row = new SearchComputerData().getSearchComputerSummary(nRunId)[0];
            Assert.Equal(SearchComputerStatus.Error, row.SearchComputerStatusCd);
            Assert.Matches("^Start search failed: .+", row.SearchComputerDs);
            Assert.DoesNotContain("Search start", strOutput);   // /info:none attaches no handlers
        }

        [Fact]
        public void CancelWhileProgressReplyInFlightEndsCancelled()
        {
            ManualResetEvent eventHeld = new ManualResetEvent(false);
            AgentEngine engine = serveAgent(eventHeld);
            string strFiles = Path.Combine(m_dir, "many");
            Directory.CreateDirectory(strFiles);
            for (int i = 0; i < 1500; i++)
                File.WriteAllText(Path.Combine(strFiles, i + ".txt"), "hello");
            DSSearchTarget.ResolvedTargetDataTable tableTargets = new DSSearchTarget.ResolvedTargetDataTable();
            tableTargets.Rows.Add(1, "", TargetType.TargetGroup, TargetStatus.Active, TargetGroupStatus.Private, null, "");
            tableTargets.Rows.Add(2, "127.0.0.1", TargetType.HostName, TargetStatus.Active, 0, 1, "");
            int nRunId = new SearchMgr().startManualSearch(m_nSearchId, new SearchCriteria { LookIn = strFiles, FileName = "*.txt", ContainingText = "hello" }.SaveXML(),
                (int)TransportType.ManualSocket, tableTargets, false, "", "");
            EventWaitHandle finished = new EventWaitHandle(false, EventResetMode.AutoReset);
            new Thread(newMonitor(new EventWaitHandle(false, EventResetMode.ManualReset), finished).monitorSearchRun).Start(nRunId);

            Assert.True(eventHeld.WaitOne(30000));
            DSSearchComputer.ComputerSummaryRow row = new SearchComputerData().getSearchComputerSummary(nRunId)[0];
            new SearchMgr().cancelSearchComputer(nRunId, row.SearchComputerId);
            Assert.True(finished.WaitOne(60000));

            row = new SearchComputerData().getSearchComputerSummary(nRunId)[0];
            Assert.Equal(new object[] { SearchComputerStatus.Cancelled, "Search cancelled" }, new object[] { row.SearchComputerStatusCd, row.SearchComputerDs });
            // The cancel reached the agent, which stopped the search and ended its session.
            string strProgress = CmdHelper.buildRequestXML(CmdHelper.buildSearchXML(row.SearchComputerGUIDDs, "progress", null), new SearchConfig().PrivateKey);
            XmlDocument docReply = new XmlDocument();
            docReply.LoadXml(Encoding.UTF8.GetString(engine.handleRequest(strProgress)));
            Assert.Equal("unknown", docReply["response"]["search"]["status"].InnerText);
        }

        [Fact]
        public void FlnsearchAddsTargetsAndRefusesUnknownExpression()
        {
            FlnSearch search = new FlnSearch();
            CmdLine cmdLine = new CmdLine(new[] { "/search:Docs", "/addtargetiprange:127.0.0.1 - 127.0.0.2", "/addtargetfile:/tmp/hosts.txt",
                "/addtargetnetgroup:WG1", "/addtargetnetgroup:WG2" });
            DSSearch.SearchRow rowSearch = (DSSearch.SearchRow)call(search, "getSearch", cmdLine);
            DSSearchTarget.ResolvedTargetDataTable tableTargets = (DSSearchTarget.ResolvedTargetDataTable)call(search, "getTargets", rowSearch, cmdLine);

            new SearchTargetData().getActiveTargetsForSearch(m_nSearchId, out int nTopLevelGroup);
            string[] listAdded = tableTargets.Select("TargetId < 0", "TargetId DESC").Select(r => string.Join(",", r["TargetId"], r["TargetNm"], r["TargetTypeCd"],
                r["TargetStatusCd"], r["TargetGroupId"], r["TargetGroupStatusCd"])).ToArray();
            Assert.Equal(new[] { "-1001,127.0.0.1 - 127.0.0.2,3,1," + nTopLevelGroup + ",2", "-1002,/tmp/hosts.txt,6,1," + nTopLevelGroup + ",2",
                "-1003,WG1,5,1," + nTopLevelGroup + ",2", "-1004,WG2,5,1," + nTopLevelGroup + ",2" }, listAdded);

            Exception e = Assert.ThrowsAny<Exception>(() => call(search, "getSearch", new CmdLine(new[] { "/search:Docs", "/fileexpr:glob" })));
            Assert.Equal("Unknown expression type: glob", e.Message);
        }
    }
}
