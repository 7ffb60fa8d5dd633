using System.IO;
using System.Xml;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data.Types;
using Xunit;

namespace Welberix.Tests.Core
{
    public class ExportTransformTests
    {
        // The shape ExportMgr writes: search > computer > the agent's file XML with "rslt:" stripped.
        const string Doc = @"<?xml version='1.0' encoding='UTF-8'?>
<search xmlns=""http://www.filelocator.example/FileLocator_16Aug2005"" startdt=""2024-01-31T14:05:00"" enddt=""2024-01-31T14:06:00"" statuscd=""4"">
  <computer name=""pc1"" ip=""127.0.0.1"" totalfilecount=""2"" totalhitcount=""1"" totalfilesize=""30"" errorsinlog=""0"" lastprogressdt="""" statuscd=""4"" progress="""">
<file  name=""notes, &quot;v2&quot;.txt"" path=""/data/my docs"" folder=""0"" size=""20"" modified=""2024-01-30T10:00:00"" type=""TXT File"" hits=""1""><line number=""4"" hit=""0"">before</line><line number=""5"" hit=""1"">the &lt;key&gt; word</line></file>
<file  name=""b.log"" path=""/"" folder=""0"" size=""10"" modified=""2024-01-30T10:00:00"" type=""LOG File"" hits=""0"" />
  </computer>
</search>";

        static string export(ExportFormat format)
        {
            StringWriter sw = new StringWriter();
            format.getTransform().Transform(XmlReader.Create(new StringReader(Doc)), format.getArgList(), sw);
            return sw.ToString().Replace("\r\n", "\n");
        }

        [Fact]
        public void SeparatorFormatsGiveOneLinePerFileWithHitLines()
        {
            Assert.Equal("pc1,127.0.0.1,/data/my docs,\"notes, \"\"v2\"\".txt\"\n5,the <key> word\npc1,127.0.0.1,/,b.log\n",
                export(new ExportFormat { FormatType = ExportFormatType.CSV }));
            Assert.Equal("\"/data/my docs/notes, \"\"v2\"\".txt\"\n4 before\n5 \"the <key> word\"\n/b.log\n",
                export(new ExportFormat { FormatType = ExportFormatType.Text, IncludeComputer = false, IncludeSurrounding = true }));
            Assert.Equal("pc1\t127.0.0.1\n5\tthe <key> word\npc1\t127.0.0.1\n",
                export(new ExportFormat { FormatType = ExportFormatType.TabSeparated, IncludeFileName = false }));
        }

        [Fact]
        public void HtmlFormatGivesTablePerComputerWithHitLines()
        {
            string html = export(new ExportFormat { FormatType = ExportFormatType.HTML });
            Assert.Contains("<h2>pc1 (127.0.0.1)</h2>", html);
            Assert.Contains("<td>notes, \"v2\".txt</td>", html);
            Assert.Contains("<td>b.log</td>", html);
            Assert.Contains("<b>5: the &lt;key&gt; word</b>", html);
            Assert.DoesNotContain("before", html);
        }
    }
}
