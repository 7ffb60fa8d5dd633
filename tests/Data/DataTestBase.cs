using System;
using System.IO;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using Xunit;

namespace Welberix.Tests.Data
{
    /// <summary>
    /// Every test gets a new database file made from the schema. Tests using the database share this
    /// collection: the database location is one setting for the whole process.
    /// </summary>
    [Collection("Database")]
    public abstract class DataTestBase : IDisposable
    {
        protected readonly string m_strFile = Path.Combine(Path.GetTempPath(), "wbx-" + Guid.NewGuid().ToString("N") + ".sdf");

        protected DataTestBase()
        {
            DB.setDBLocation(m_strFile);
            ConnectionMgr.closeAllConnections();
            ConnectionMgr.init();
        }

        public void Dispose()
        {
            ConnectionMgr.closeAllConnections();
            File.Delete(m_strFile);
        }

        protected static int addSearch(string strName)
        {
            DSSearch.SearchDataTable table = new DSSearch.SearchDataTable();
            table.Rows.Add(0, strName, "<criteria/>", (int)TransportType.ManualSocket);
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchData().update(table, mgrUpd);
            mgrUpd.update();
            return table[0].SearchId;
        }

        protected static int addRun(int nSearchId, DateTime dtStart, int nStatus)
        {
            SearchRunData dataRun = new SearchRunData();
            DSSearchRun.SearchRunDataTable table = dataRun.addNewSearchRun(nSearchId, "<criteria/>", SearchRunType.Manual, null);
            table[0].SearchRunStartDt = dtStart;
            table[0].SearchRunStatusCd = nStatus;
            dataRun.update(table);
            return table[0].SearchRunId;
        }

        protected static DSSearchComputer.SearchComputerRow newComputer(DSSearchComputer.SearchComputerDataTable table, int nRunId, int nStatus)
        {
            DSSearchComputer.SearchComputerRow row = table.addNewSearchComputer(nRunId);
            row.SearchComputerNm = "localhost";
            row.SearchComputerDs = "";
            row.SearchComputerIPAddressDs = "";
            row.SearchComputerStatusCd = nStatus;
            row.SearchComputerProgressDt = DateTime.Now;
            row.TransportTypeCd = (int)TransportType.ManualSocket;
            return row;
        }

        protected static int addComputer(int nRunId, int nStatus)
        {
            DSSearchComputer.SearchComputerDataTable table = new DSSearchComputer.SearchComputerDataTable();
            newComputer(table, nRunId, nStatus);
            new SearchComputerData().update(table);
            return table[0].SearchComputerId;
        }

        /// <summary>
        /// Saves one found file per name, each with the result XML "&lt;name/&gt;"; gives back their ids.
        /// </summary>
        protected static int[] addFiles(int nComputerId, params string[] listNames)
        {
            DSSearchComputerFile.SearchComputerFileDataTable table = new DSSearchComputerFile.SearchComputerFileDataTable();
            foreach (string strName in listNames)
                table.Rows.Add(null, strName, "/data", "file", "0", DateTime.Now, nComputerId, 1, "<" + strName + "/>", 2048L);
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchComputerFileData().update(table, mgrUpd);
            mgrUpd.update();
            return Array.ConvertAll(table.Select(), r => (int)r["SearchComputerFileId"]);
        }
    }
}
