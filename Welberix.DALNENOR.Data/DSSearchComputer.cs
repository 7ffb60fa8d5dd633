using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: the computers of search runs, with their status.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSSearchComputer : DataSet
    {
        private static void addColumns(DataTable table, Type type, params string[] listNames)
        {
            foreach (string strName in listNames)
                table.Columns.Add(strName, type);
        }

        public partial class SearchComputerDataTable : DataTable, IEnumerable
        {
            public SearchComputerDataTable() : base("SearchComputer")
            {
                DataColumn colId = Columns.Add("SearchComputerId", typeof(int));
                // New rows get ids -1, -2, ... until saving gives them real ones (which never move this count).
                colId.AutoIncrement = true;
                colId.AutoIncrementSeed = -1;
                colId.AutoIncrementStep = -1;
                PrimaryKey = new DataColumn[] { colId };
                addColumns(this, typeof(int), "SearchRunId", "SearchComputerStatusCd", "TransportTypeCd", "SearchComputerTotalFileCountNr",
                    "SearchComputerTotalFileHitNr", "SearchComputerProgressCurrentNr", "SearchComputerProgressTotalNr");
                addColumns(this, typeof(string), "SearchComputerNm", "SearchComputerDs", "SearchComputerGUIDDs", "SearchComputerIPAddressDs",
                    "SearchComputerResponsiveIn", "SearchComputerLogHasErrorsIn");
                Columns["SearchComputerDs"].MaxLength = 4000;
                Columns.Add("SearchComputerTotalFileSizeNr", typeof(long));
                Columns.Add("SearchComputerProgressDt", typeof(DateTime));
            }

            public SearchComputerRow this[int index] { get { return (SearchComputerRow)Rows[index]; } }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchComputerDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchComputerRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchComputerRow);
            }

            /// <summary>
            /// Adds a computer to the run: a new row with a placeholder id (real ids are given when it is
            /// saved), a new GUID as its command address, nothing counted and no errors logged.
            /// </summary>
            public SearchComputerRow addNewSearchComputer(int nSearchRunId)
            {
                SearchComputerRow row = (SearchComputerRow)NewRow();
                row.SearchRunId = nSearchRunId;
                row.SearchComputerGUIDDs = Guid.NewGuid().ToString();
                row.SearchComputerResponsiveIn = "0";
                row.SearchComputerLogHasErrorsIn = "0";
                row.SearchComputerTotalFileCountNr = 0;
                row.SearchComputerTotalFileHitNr = 0;
                row.SearchComputerTotalFileSizeNr = 0;
                row["SearchComputerProgressCurrentNr"] = 0;
                row["SearchComputerProgressTotalNr"] = 0;
                Rows.Add(row);
                return row;
            }
        }

        public partial class SearchComputerRow : DataRow
        {
            internal SearchComputerRow(DataRowBuilder rb) : base(rb) { }

            public int SearchComputerId { get { return (int)this["SearchComputerId"]; } set { this["SearchComputerId"] = value; } }
            public int SearchRunId { get { return (int)this["SearchRunId"]; } set { this["SearchRunId"] = value; } }
            public string SearchComputerNm { get { return (string)this["SearchComputerNm"]; } set { this["SearchComputerNm"] = value; } }
            public string SearchComputerDs { get { return (string)this["SearchComputerDs"]; } set { this["SearchComputerDs"] = value; } }
            public string SearchComputerGUIDDs { get { return (string)this["SearchComputerGUIDDs"]; } set { this["SearchComputerGUIDDs"] = value; } }
            public string SearchComputerIPAddressDs { get { return (string)this["SearchComputerIPAddressDs"]; } set { this["SearchComputerIPAddressDs"] = value; } }
            public int SearchComputerStatusCd { get { return (int)this["SearchComputerStatusCd"]; } set { this["SearchComputerStatusCd"] = value; } }
            public DateTime SearchComputerProgressDt { get { return (DateTime)this["SearchComputerProgressDt"]; } set { this["SearchComputerProgressDt"] = value; } }
            public string SearchComputerResponsiveIn { get { return (string)this["SearchComputerResponsiveIn"]; } set { this["SearchComputerResponsiveIn"] = value; } }
            public string SearchComputerLogHasErrorsIn { get { return (string)this["SearchComputerLogHasErrorsIn"]; } set { this["SearchComputerLogHasErrorsIn"] = value; } }
            public int TransportTypeCd { get { return (int)this["TransportTypeCd"]; } set { this["TransportTypeCd"] = value; } }
            public int SearchComputerTotalFileCountNr { get { return (int)this["SearchComputerTotalFileCountNr"]; } set { this["SearchComputerTotalFileCountNr"] = value; } }
            public int SearchComputerTotalFileHitNr { get { return (int)this["SearchComputerTotalFileHitNr"]; } set { this["SearchComputerTotalFileHitNr"] = value; } }
            public long SearchComputerTotalFileSizeNr { get { return (long)this["SearchComputerTotalFileSizeNr"]; } set { this["SearchComputerTotalFileSizeNr"] = value; } }
        }

        /// <summary>
        /// The computers of a run with their status text, read only.
        /// </summary>
        public partial class ComputerSummaryDataTable : DataTable, IEnumerable
        {
            public ComputerSummaryDataTable() : base("ComputerSummary")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("SearchComputerId", typeof(int)) };
                addColumns(this, typeof(int), "SearchRunId", "SearchComputerStatusCd", "TransportTypeCd", "SearchComputerTotalFileCountNr",
                    "SearchComputerTotalFileHitNr", "SearchComputerProgressCurrentNr", "SearchComputerProgressTotalNr");
                addColumns(this, typeof(string), "SearchComputerNm", "SearchComputerDs", "SearchComputerGUIDDs", "SearchComputerResponsiveIn",
                    "SearchComputerStatusShortDs");
                Columns.Add("SearchComputerProgressDt", typeof(DateTime));
            }

            public ComputerSummaryRow this[int index] { get { return (ComputerSummaryRow)Rows[index]; } }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new ComputerSummaryDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ComputerSummaryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ComputerSummaryRow);
            }
        }

        public partial class ComputerSummaryRow : DataRow
        {
            internal ComputerSummaryRow(DataRowBuilder rb) : base(rb) { }

            public int SearchComputerId { get { return (int)this["SearchComputerId"]; } }
            public int SearchRunId { get { return (int)this["SearchRunId"]; } }
            public string SearchComputerNm { get { return (string)this["SearchComputerNm"]; } }
            public string SearchComputerDs { get { return (string)this["SearchComputerDs"]; } }
            public string SearchComputerGUIDDs { get { return (string)this["SearchComputerGUIDDs"]; } }
            public int SearchComputerStatusCd { get { return (int)this["SearchComputerStatusCd"]; } }
            public string SearchComputerStatusShortDs { get { return (string)this["SearchComputerStatusShortDs"]; } }
            public DateTime SearchComputerProgressDt { get { return (DateTime)this["SearchComputerProgressDt"]; } }
            public int SearchComputerProgressCurrentNr { get { return (int)this["SearchComputerProgressCurrentNr"]; } }
            public int SearchComputerProgressTotalNr { get { return (int)this["SearchComputerProgressTotalNr"]; } }
            public int SearchComputerTotalFileCountNr { get { return (int)this["SearchComputerTotalFileCountNr"]; } }
            public int SearchComputerTotalFileHitNr { get { return (int)this["SearchComputerTotalFileHitNr"]; } }
            public int TransportTypeCd { get { return (int)this["TransportTypeCd"]; } }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSSearchComputerTableAdapters
{
    internal class SearchComputerTableAdapter : DbTableAdapter
    {
        private const string Select = "SELECT SearchComputerId, SearchRunId, SearchComputerNm, SearchComputerDs, SearchComputerGUIDDs, SearchComputerIPAddressDs," +
            " SearchComputerStatusCd, SearchComputerProgressDt, SearchComputerResponsiveIn, SearchComputerLogHasErrorsIn, TransportTypeCd, SearchComputerTotalFileCountNr," +
            " SearchComputerTotalFileHitNr, SearchComputerTotalFileSizeNr, SearchComputerProgressCurrentNr, SearchComputerProgressTotalNr FROM SearchComputer";

        public SearchComputerTableAdapter()
            : base("SearchComputer", 1, "SearchComputerId", "SearchRunId", "SearchComputerNm", "SearchComputerDs", "SearchComputerGUIDDs", "SearchComputerIPAddressDs",
                  "SearchComputerStatusCd", "SearchComputerProgressDt", "SearchComputerResponsiveIn", "SearchComputerLogHasErrorsIn", "TransportTypeCd",
                  "SearchComputerTotalFileCountNr", "SearchComputerTotalFileHitNr", "SearchComputerTotalFileSizeNr", "SearchComputerProgressCurrentNr",
                  "SearchComputerProgressTotalNr")
        {
        }

        protected override bool CheckConcurrency { get { return true; } }

        public DSSearchComputer.SearchComputerDataTable GetSearchComputer(int SearchComputerId)
        {
            return getData(new DSSearchComputer.SearchComputerDataTable(), Select + " WHERE SearchComputerId = @p0", SearchComputerId);
        }

        public DSSearchComputer.SearchComputerDataTable GetSearchComputerByRunId(int SearchRunId)
        {
            return getData(new DSSearchComputer.SearchComputerDataTable(), Select + " WHERE SearchRunId = @p0 ORDER BY SearchComputerId", SearchRunId);
        }

        public DSSearchComputer.ComputerSummaryDataTable GetComputerSummary(int SearchRunId)
        {
            return getData(new DSSearchComputer.ComputerSummaryDataTable(),
                "SELECT c.SearchComputerId, c.SearchRunId, c.SearchComputerNm, c.SearchComputerDs, c.SearchComputerGUIDDs, c.SearchComputerStatusCd," +
                " s.SearchComputerStatusShortDs, c.SearchComputerProgressDt, c.SearchComputerProgressCurrentNr, c.SearchComputerProgressTotalNr," +
                " c.SearchComputerTotalFileCountNr, c.SearchComputerTotalFileHitNr, c.SearchComputerResponsiveIn, c.TransportTypeCd FROM SearchComputer c" +
                " LEFT JOIN SearchComputerStatus s ON s.SearchComputerStatusCd = c.SearchComputerStatusCd WHERE c.SearchRunId = @p0 ORDER BY c.SearchComputerId",
                SearchRunId);
        }

        /// <summary>
        /// Sets the status of the computers (those with the id in column strIdColumn) that are in one of the given statuses.
        /// </summary>
        public int UpdateStatus(string strIdColumn, int nId, int nNewStatus, int[] listOldStatus)
        {
            return execute("UPDATE SearchComputer SET SearchComputerStatusCd = @p1 WHERE " + strIdColumn + " = @p0 AND SearchComputerStatusCd IN (" +
                Types.Util.getFilterString(listOldStatus) + ")", nId, nNewStatus);
        }
    }
}
