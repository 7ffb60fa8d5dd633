using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using ExtSearch = Welberix.DALNENOR.External.Search;
using TransportType = Welberix.DALNENOR.Data.Types.TransportType;
using Welberix.DALNENOR.Monitor.Command;
using Welberix.DALNENOR.Shared;
using Welberix.Search.Core;
using Welberix.Tests.Monitor;
using Xunit;

namespace Welberix.Tests.External
{
    [Collection("Database")]
    public class ExternalTests : SearchTestBase
    {
        // Besides "Docs", two saved searches named "Twin".
        public ExternalTests()
        {
            DSSearch.SearchDataTable tableSearch = new DSSearch.SearchDataTable();
            foreach (string strName in new[] { "Twin", "Twin" })
                tableSearch.Rows.Add(-tableSearch.Rows.Count, strName, "", (int)TransportType.AutoPipeService);
            UpdateMgr upd = new UpdateMgr();
            new SearchData().update(tableSearch, upd);
            upd.update();
        }

        [Fact]
        public void LoadRefusesUnknownAndDuplicatedName()
        {
            ExtSearch search = new ExtSearch();
            Assert.Equal("Search name not found", Assert.ThrowsAny<Exception>(() => search.Load("Nope")).Message);
            Assert.Equal("Search name is not unique", Assert.ThrowsAny<Exception>(() => search.Load("Twin")).Message);
        }

        [Fact]
        public void RunSearchStartsRunWithEditsAndExportsItOnceMonitored()
        {
            serveAgent();

            string strFiles = Path.Combine(m_dir, "files"), strOut = Path.Combine(m_dir, "out");
            ExtSearch search = new ExtSearch();
            search.Load("Docs");
            search.Targets.Add("stale");   // dropped by the next Load
            search.Load("Docs");
            Assert.Equal("Search has not been run", Assert.ThrowsAny<Exception>(() => search.ExportResults(strOut, ExportFormatType.CSV)).Message);
            search.Criteria.FileName = "*.txt";
            search.Criteria.ContainingText = "hello";
            search.Criteria.LookIn = strFiles;
            search.Criteria.SearchSubDirectory = false;
            search.Transport = TransportType.ManualSocket;
            search.Targets.Add("127.0.0.1");

            // RunSearch starts the run, then its monitor refuses at the licence check.
            Assert.StartsWith("Problem with registration code: ", Assert.ThrowsAny<Exception>(search.RunSearch).Message);
            int nRunId = (int)typeof(ExtSearch).GetField("m_nSearchRunId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(search);
            DSSearchRun.SearchRunRow rowRun = new SearchRunData().getSearchRun(nRunId)[0];
            Assert.Equal(4, rowRun.SearchRunStatusCd);
            SearchCriteria criteria = new SearchCriteria();
            criteria.LoadXML(rowRun.SearchRunCriteriaDs, true);
            Assert.Equal(new object[] { "*.txt", "hello", strFiles, false }, new object[] { criteria.FileName, criteria.ContainingText, criteria.LookIn, criteria.SearchSubDirectory });
            Assert.Equal(new[] { "127.0.0.1 1 10", "localhost 1 10" }, new SearchComputerData().getSearchComputerByRunId(nRunId).Cast<DSSearchComputer.SearchComputerRow>()
                .Select(r => r.SearchComputerNm + " " + r.TransportTypeCd + " " + r.SearchComputerStatusCd).OrderBy(s => s));

            // The started run, monitored by a monitor built past its check (as MonitorTests builds it).
            EventWaitHandle finished = new EventWaitHandle(false, EventResetMode.AutoReset);
            MonitorThread monitor = MonitorTests.newMonitor(new EventWaitHandle(false, EventResetMode.ManualReset), finished);
            new Thread(monitor.monitorSearchRun).Start(nRunId);
            Assert.True(finished.WaitOne(60000));

            foreach (ExportFormatType type in new[] { ExportFormatType.XML, ExportFormatType.CSV, ExportFormatType.TabSeparated, ExportFormatType.Text, ExportFormatType.HTML })
            {
                search.ExportResults(strOut, type);
                string strText = File.ReadAllText(strOut);
                Assert.True(strText.Split(new[] { "a.txt" }, StringSplitOptions.None).Length == 3 && strText.Contains("say hello") && !strText.Contains("b.txt"), type + ": " + strText);
            }
            File.WriteAllText(strOut + ".xsl", "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:r='" + Constant.FileLocatorRemoteURI +
                "'><xsl:output method='text'/><xsl:template match='/'><xsl:for-each select='//r:file'><xsl:value-of select='concat(../@statuscd,\":\",@name,\";\")'/></xsl:for-each></xsl:template></xsl:stylesheet>");
            search.ExportResults(strOut, strOut + ".xsl");
            Assert.Equal("4:a.txt;4:a.txt;", File.ReadAllText(strOut));
        }
    }
}
