using System;
using System.Linq;
using System.Text;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Tests.Data;
using Xunit;

namespace Welberix.Tests.Core
{
    [Collection("Database")]
    public class CoreTests : DataTestBase
    {
        static string values(ExportFormat format) =>
            string.Join("|", typeof(ExportFormat).GetProperties().Select(p => p.Name + "=" + p.GetValue(format)));

        [Fact]
        public void ExportFormatRoundTripsThroughXmlAndNamesItsExtension()
        {
            ExportFormat format = new ExportFormat
            {
                FormatType = ExportFormatType.CSV, IncludeContents = false, IncludeSurrounding = true, IncludeComputer = false,
                IncludeFileName = false, ExportAllComputers = false, ExportAllFiles = false, ExportToClipboard = false,
                OverwriteFile = false, StandardFormat = false, ExportFile = "/tmp/a&b]]>.csv", CustomTransform = "/tmp/<x>.xsl"
            };
            ExportFormat copy = new ExportFormat();
            copy.loadXml(format.saveXml());
            Assert.Equal(values(format), values(copy));

            Assert.Equal("txt", format.getFormatExtension());
            Assert.Equal(new[] { "csv", "txt", "txt", "html", "xml" }, new[] { ExportFormatType.CSV, ExportFormatType.Text,
                ExportFormatType.TabSeparated, ExportFormatType.HTML, ExportFormatType.XML }.Select(t => new ExportFormat { FormatType = t }.getFormatExtension()));
            Assert.ThrowsAny<Exception>(() => new ExportFormat { FormatType = ExportFormatType.None }.getFormatExtension());
        }

        static string msg(int nId, int nHResult, string strText) => string.Format(
            "<msg><id>{0}</id><hr>{1}</hr><timeft>{2}</timeft><text>{3}</text></msg>", nId, nHResult, new DateTime(2024, 1, 1).ToFileTime(), strText);

        static string activity(string strName, params string[] listMsgs) =>
            "<activity name=\"" + strName + "\"><log>" + string.Concat(listMsgs) + "</log></activity>";

        [Fact]
        public void LogMgrMergesLaterLogsIntoTheStoredOneAndFlagsErrors()
        {
            int nComputerId = addComputer(addRun(addSearch("s"), DateTime.Now, SearchRunStatus.Running), SearchComputerStatus.Running);
            SearchComputerData dataComputer = new SearchComputerData();
            DSSearchComputer.SearchComputerRow row = dataComputer.getSearchComputer(nComputerId)[0];
            Action<string> process = strLog =>
            {
                row.SearchComputerDs = "Searching";
                UpdateMgr mgrUpd = new UpdateMgr();
                LogMgr.processLog("<masterlog>" + strLog + "</masterlog>", row, mgrUpd);
                mgrUpd.update();
            };

            // An activity name with quotes and an ampersand is merged like any other.
            const string Name = "Search &quot;C:&quot; &amp; D:";
            process(activity(Name, msg(1, 0, "started")) + activity("Results", msg(2, 0, "sent")));
            Assert.Equal("0|Searching", row.SearchComputerLogHasErrorsIn + "|" + row.SearchComputerDs);
            process(activity(Name, msg(3, -2147024891, "access\ndenied")));
            Assert.Equal("1|Searching (client reported errors, see log for details)", row.SearchComputerLogHasErrorsIn + "|" + row.SearchComputerDs);
            process(activity("Copy", msg(4, 0, "done")));
            Assert.Equal("1", row.SearchComputerLogHasErrorsIn);

            DSLog.LogDataTable tableLog = LogMgr.fillLog(Encoding.UTF8.GetString(dataComputer.getComputerData(nComputerId, SearchComputerDataType.ClientLog)));
            Assert.Equal(new[] { "Search \"C:\" & D::1:Information:started", "Search \"C:\" & D::3:Error:access denied", "Results:2:Information:sent", "Copy:4:Information:done" },
                tableLog.Rows.Cast<DSLog.LogRow>().Select(r => r.LogActivity + ":" + r.LogId + ":" + r.LogStatus + ":" + r.LogMsg));
        }
    }
}
