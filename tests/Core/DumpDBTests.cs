using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Tests.Data;
using Xunit;

namespace Welberix.Tests.Core
{
    /// <summary>
    /// dumpdb's export, entered behind its licence check (doExport), on one search with two runs.
    /// </summary>
    [Collection("Database")]
    public class DumpDBTests : DataTestBase, IDisposable
    {
        const string Ns = "http://www.filelocator.example/FileLocator_16Aug2005";
        static readonly DateTime Run1 = new DateTime(2024, 1, 10, 9, 0, 0), Run2 = new DateTime(2024, 2, 20, 9, 0, 0);
        static readonly Type s_typeProgram = Type.GetType("DumpDB.Program, dumpdb", true);
        readonly string m_strDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "wbx-dump-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly int m_nSearchId;

        public DumpDBTests()
        {
            m_nSearchId = addSearch("Daily/Docs");
            // As the search library stand-in writes them; the first run's file has a hit line.
            addRunWithFile(Run1, "a.txt", "<rslt:line number=\"5\" hit=\"1\">the key word</rslt:line>");
            addRunWithFile(Run2, "b.log", "");
        }

        void IDisposable.Dispose()
        {
            Dispose();
            Directory.Delete(m_strDir, true);
        }

        void addRunWithFile(DateTime dt, string strFile, string strLines)
        {
            DSSearchComputer.SearchComputerDataTable table = new DSSearchComputer.SearchComputerDataTable();
            newComputer(table, addRun(m_nSearchId, dt, SearchRunStatus.Finished), SearchComputerStatus.Finished);
            new SearchComputerData().update(table);
            DSSearchComputerFile.SearchComputerFileDataTable tableFile = new DSSearchComputerFile.SearchComputerFileDataTable();
            tableFile.Rows.Add(null, strFile, "/data", "File", "0", dt, table[0].SearchComputerId, 1, string.Format(
                "<rslt:file name=\"{0}\" path=\"/data\" folder=\"0\" size=\"20\" modified=\"2024-01-01T00:00:00\" type=\"File\" hits=\"1\" xmlns:rslt=\"{1}\">{2}</rslt:file>",
                strFile, Ns, strLines), 20L);
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchComputerFileData().update(tableFile, mgrUpd);
            mgrUpd.update();
        }

        static string call(string strMethod, params string[] args)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try { s_typeProgram.GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args }); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        string read(string strFolder, DateTime dt, string strExt) =>
            File.ReadAllText(Path.Combine(strFolder, string.Format("{0}_Daily_Docs_{1:yy-MM-dd HH-mm-ss}.{2}", m_nSearchId, dt, strExt)));

        [Fact]
        public void ExportFolderWritesOneFilePerRunInEachFormat()
        {
            string strXsl = Path.Combine(m_strDir, "names.xsl");
            File.WriteAllText(strXsl, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:r='" + Ns +
                "'><xsl:output method='text'/><xsl:template match='/'><xsl:for-each select='//r:file'>file=<xsl:value-of select='@name'/>;</xsl:for-each></xsl:template></xsl:stylesheet>");
            // format, extension, how the first run's file shows in it
            foreach (string[] c in new[] { new[] { "text", "txt", "/data/a.txt" }, new[] { "html", "html", "<td>a.txt</td>" },
                new[] { "xml", "xml", "<file name=\"a.txt\"" }, new[] { "custom", "txt", "file=a.txt;" } })
            {
                string strFolder = Directory.CreateDirectory(Path.Combine(m_strDir, c[0])).FullName;
                call("doExport", "/exportfolder:" + strFolder, "/format:" + c[0], "/transform:" + strXsl);
                Assert.Equal(2, Directory.GetFiles(strFolder).Length);
                string str1 = read(strFolder, Run1, c[1]), str2 = read(strFolder, Run2, c[1]);
                Assert.Contains(c[2], str1);
                Assert.True(str2.Contains("b.log") && !str1.Contains("b.log") && (c[0] == "custom" || str1.Contains("the key word")));
                if (c[0] == "xml")
                    new XmlDocument().LoadXml(str1);
            }
        }

        [Fact]
        public void ExportFileHoldsEachRunAfterItsSeparatorAndDatesPickRuns()
        {
            string strFile = Path.Combine(m_strDir, "all.txt");
            Assert.Contains("Found 2 search runs", call("doExport", "/exportfile:" + strFile));
            string str = File.ReadAllText(strFile);
            int nSep1 = str.IndexOf(string.Format("** Run {0:g} **", Run1)), nSep2 = str.IndexOf(string.Format("** Run {0:g} **", Run2));
            Assert.True(nSep1 >= 0 && nSep1 < str.IndexOf("/data/a.txt"));
            Assert.True(str.IndexOf("the key word") < nSep2 && nSep2 < str.IndexOf("/data/b.log"), str);

            call("doExport", "/exportfile:" + strFile, "/after:2024-02-01");
            str = File.ReadAllText(strFile);
            Assert.True(str.Contains("b.log") && !str.Contains("a.txt"), str);
            call("doExport", "/exportfile:" + strFile, "/before:2024-02-01");
            str = File.ReadAllText(strFile);
            Assert.True(str.Contains("a.txt") && !str.Contains("b.log"), str);
        }

        [Fact]
        public void RefusalOrMissingDestinationWritesNothing()
        {
            string strFile = Path.Combine(m_strDir, "out.txt");
            Assert.Contains("Registration code could not be validated. No valid", call("Main", "/exportfolder:" + m_strDir));
            string strOut = call("doExport", "/format:html");
            Assert.Contains("usage: dumpdb.exe", strOut);
            Assert.Contains("Export destination file or folder not specified", strOut);
            Assert.Contains("not both", call("doExport", "/exportfolder:" + m_strDir, "/exportfile:" + strFile));
            Assert.Empty(Directory.GetFileSystemEntries(m_strDir));
        }
    }
}
