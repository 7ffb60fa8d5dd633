using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Welberix.Search.Core;
using Xunit;

namespace Welberix.Tests.SearchCore
{
    public class FileSearchTests : IDisposable
    {
        static readonly XNamespace Rslt = FileSearch.ResultNamespace;
        readonly string m_root = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));

        public FileSearchTests()
        {
            Directory.CreateDirectory(Path.Combine(m_root, "sub"));
            put("a.txt", "alpha\nbeta one\nx\ny\ngamma\nz");
            put("b.log", "beta\nomega");
            put("file1.dat", "nothing");
            put(Path.Combine("sub", "c.txt"), "gamma");
        }

        public void Dispose()
        {
            foreach (string f in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
                File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(m_root, true);
        }

        void put(string name, string text) { File.WriteAllText(Path.Combine(m_root, name), text); }

        FileSearch run(Action<SearchCriteria> set)
        {
            SearchCriteria c = new SearchCriteria { LookIn = m_root };
            set(c);
            FileSearch search = new FileSearch(c);
            search.Run();
            return search;
        }

        static List<XElement> files(FileSearch s) { return s.GetResults(0).Select(x => XElement.Parse(x)).ToList(); }

        static string names(FileSearch s)
        {
            return string.Join(",", files(s).Select(f => (string)f.Attribute("name")).OrderBy(n => n));
        }

        [Fact]
        public void CriteriaXml_RoundTripsEveryProperty_AndReadsAliasNames()
        {
            SearchCriteria c = new SearchCriteria { FileName = "*.txt", FileNameExprType = ExpressionType.BooleanRegularExpression,
                MatchFilenameCase = true, ContainingText = "a & <b>", ContentsExprType = ExpressionType.FileHash,
                MatchContentsCase = true, LookIn = "%AppData%; /tmp", LookInExprType = ExpressionType.RegularExpression,
                SearchSubDirectory = false };
            AttributeCriteria a = c.Attributes;
            a.Active = true; a.Archive = a.Encrypted = a.Hidden = a.ReadOnly = a.SystemFile = AttributeState.On;
            a.Compressed = a.Folder = a.Offline = a.Sparse = AttributeState.Off;
            string xml = c.SaveXML();
            Assert.DoesNotContain("<?xml", xml);

            SearchCriteria r = new SearchCriteria();
            r.LoadXML(xml, true);
            Assert.Equal(new object[] { "*.txt", ExpressionType.BooleanRegularExpression, true, "a & <b>", ExpressionType.FileHash,
                true, "%AppData%; /tmp", ExpressionType.RegularExpression, false },
                new object[] { r.FileName, r.FileNameExprType, r.MatchFilenameCase, r.ContainingText, r.ContentsExprType,
                r.MatchContentsCase, r.LookIn, r.LookInExprType, r.SearchSubDirectory });
            AttributeCriteria b = r.Attributes;
            Assert.Equal(new object[] { true, 2, 1, 2, 1, 2, 1, 2, 1, 2 }, new object[] { b.Active, (int)b.Archive, (int)b.Compressed,
                (int)b.Encrypted, (int)b.Folder, (int)b.Hidden, (int)b.Offline, (int)b.ReadOnly, (int)b.Sparse, (int)b.SystemFile });

            // "Regex" and "RegEx" differ only in case and name different values.
            SearchCriteria n = new SearchCriteria();
            n.LoadXML("<searchcriteria><filenameexprtype>Regex</filenameexprtype><contentsexprtype>RegEx</contentsexprtype></searchcriteria>", true);
            Assert.Equal(ExpressionType.BooleanRegularExpression, n.FileNameExprType);
            Assert.Equal(ExpressionType.RegularExpression, n.ContentsExprType);
            Assert.Equal(ExpressionType.ExactMatch, n.LookInExprType);
            Assert.True(n.SearchSubDirectory);
        }

        [Fact]
        public void DosWildcards_FollowSubfolderSetting()
        {
            Assert.Equal("a.txt,b.log,c.txt", names(run(c => c.FileName = "*.txt;*.LOG")));
            Assert.Equal("a.txt,b.log", names(run(c => { c.FileName = "(*.txt)|(?.log)"; c.SearchSubDirectory = false; })));
        }

        [Fact]
        public void BooleanContents_GiveHitLinesWithContext()
        {
            FileSearch s = run(c => c.ContainingText = "(beta OR gamma) AND NOT omega");
            Assert.Equal("a.txt,c.txt", names(s));
            XElement a = files(s).Single(f => (string)f.Attribute("name") == "a.txt");
            Assert.Equal("2", (string)a.Attribute("hits"));
            Assert.Equal("TXT File", (string)a.Attribute("type"));
            Assert.Equal(m_root, (string)a.Attribute("path"));
            Assert.Equal("1:0 2:1 3:0 4:0 5:1 6:0", string.Join(" ", a.Elements(Rslt + "line")
                .Select(l => l.Attribute("number").Value + ":" + l.Attribute("hit").Value)));
            Assert.Equal(3, s.HitCount);
            Assert.Contains("xmlns:rslt=\"" + FileSearch.ResultNamespace + "\"", s.GetResults(0)[0]);
        }

        [Fact]
        public void RegularExpression_MatchesNames()
        {
            Assert.Equal("file1.dat", names(run(c => { c.FileName = @"^file\d;^zz"; c.FileNameExprType = ExpressionType.RegEx; })));
        }

        [Fact]
        public void AttributeFilter_SelectsHiddenAndReadOnlyFiles()
        {
            put(".secret", "");
            Directory.CreateDirectory(Path.Combine(m_root, ".hid"));
            File.SetAttributes(Path.Combine(m_root, "b.log"), FileAttributes.ReadOnly);
            Assert.Equal(".secret", names(run(c => { c.Attributes.Active = true; c.Attributes.Hidden = AttributeState.On;
                c.Attributes.Folder = AttributeState.Off; })));
            Assert.Equal("b.log", names(run(c => { c.Attributes.Active = true; c.Attributes.ReadOnly = AttributeState.On; })));
        }

        [Fact]
        public void UnknownRoot_IsReportedAndSearchGoesOn()
        {
            string missing = Path.Combine(m_root, "nowhere");
            FileSearch s = run(c => { c.LookIn = missing + ";" + m_root; c.FileName = "b.log"; });
            Assert.Equal("b.log", names(s));
            Assert.Contains(missing, s.GetErrors(0).Single());
            Assert.Equal(2, s.RootsDone);
        }
    }
}
