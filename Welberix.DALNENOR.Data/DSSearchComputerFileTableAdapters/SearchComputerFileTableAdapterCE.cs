using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Welberix.DALNENOR.Data.DSSearchComputerFileTableAdapters
{
    /// <summary>
    /// The SearchComputerFile adapter behind SearchComputerFileTableAdapter; CE and CESQL differ only in provider
    /// and in how they ask for the first row.
    /// </summary>
    internal abstract class SearchComputerFileTableAdapterBase : DbTableAdapter
    {
        private const string Select = "SELECT SearchComputerFileId, SearchComputerFileNm, SearchComputerFilePathNm, SearchComputerFileTypeDs, SearchComputerFileFolderIn," +
            " SearchComputerFileModifiedDt, SearchComputerId, SearchComputerFileHitCountNr, SearchComputerFileDataDs, SearchComputerFileSizeNr FROM SearchComputerFile";
        private const string ById = Select + " WHERE SearchComputerFileId = @p0";
        private const string After = Select + " WHERE SearchComputerId = @p0 AND SearchComputerFileId > @p1 ORDER BY SearchComputerFileId";

        protected SearchComputerFileTableAdapterBase()
            : base("SearchComputerFile", 1, "SearchComputerFileId", "SearchComputerFileNm", "SearchComputerFilePathNm", "SearchComputerFileTypeDs",
                  "SearchComputerFileFolderIn", "SearchComputerFileModifiedDt", "SearchComputerId", "SearchComputerFileHitCountNr",
                  "SearchComputerFileDataDs", "SearchComputerFileSizeNr")
        {
        }

        /// <summary>
        /// strQuery limited to its first row.
        /// </summary>
        protected abstract string first(string strQuery);

        public int Fill(DSSearchComputerFile.SearchComputerFileDataTable dataTable, int SearchComputerFileId)
        {
            return fill(dataTable, ById, SearchComputerFileId);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable GetSearchComputerFile(int SearchComputerFileId)
        {
            return getData(new DSSearchComputerFile.SearchComputerFileDataTable(), ById, SearchComputerFileId);
        }

        public int FillBy(DSSearchComputerFile.SearchComputerFileDataTable dataTable, int SearchComputerId, int AfterFileId)
        {
            return fill(dataTable, After, SearchComputerId, AfterFileId);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable GetComputerFileList(int SearchComputerId, int AfterFileId)
        {
            return getData(new DSSearchComputerFile.SearchComputerFileDataTable(), After, SearchComputerId, AfterFileId);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable GetFirstSearchComputerFile(int SearchComputerId)
        {
            return GetNextSearchComputerFile(SearchComputerId, int.MinValue);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable GetNextSearchComputerFile(int SearchComputerId, int SearchComputerFileId)
        {
            return getData(new DSSearchComputerFile.SearchComputerFileDataTable(), first(After), SearchComputerId, SearchComputerFileId);
        }

        public int Update(DSSearchComputerFile.SearchComputerFileDataTable dataTable)
        {
            return Adapter.Update(dataTable);
        }

        public int Update(DSSearchComputerFile dataSet)
        {
            return Adapter.Update(dataSet, "SearchComputerFile");
        }

        public int Update(DataRow dataRow)
        {
            return Adapter.Update(new DataRow[] { dataRow });
        }

        public int Update(DataRow[] dataRows)
        {
            return Adapter.Update(dataRows);
        }

        public int Delete(int p1)
        {
            return run(Adapter.DeleteCommand, p1);
        }

        public int Insert(int p1, string p2, string p3, string p4, string p5, DateTime p6, int p7, int p8, string p9, long p10)
        {
            return run(Adapter.InsertCommand, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
        }

        public int Update(int p1, string p2, string p3, string p4, string p5, DateTime p6, int p7, int p8, string p9, long p10, int p11)
        {
            return run(Adapter.UpdateCommand, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
        }

        public int Update(string p2, string p3, string p4, string p5, DateTime p6, int p7, int p8, string p9, long p10, int p11)
        {
            return run(Adapter.UpdateCommand, p11, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
        }
    }

    /// <summary>
    /// Over a SQL Server Compact connection.
    /// </summary>
    internal class SearchComputerFileTableAdapterCE : SearchComputerFileTableAdapterBase
    {
        protected override string first(string strQuery)
        {
            return strQuery + " LIMIT 1";
        }
    }

    /// <summary>
    /// Over a SQL Server connection.
    /// </summary>
    internal class SearchComputerFileTableAdapterCESQL : SearchComputerFileTableAdapterBase
    {
        protected override DbDataAdapter createAdapter()
        {
            return new SqlDataAdapter();
        }

        protected override DbCommand createCommand()
        {
            return new SqlCommand();
        }

        protected override string first(string strQuery)
        {
            return strQuery.Replace("SELECT ", "SELECT TOP 1 ");
        }
    }
}
