using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: the runs of saved searches.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSSearchRun : DataSet
    {
        public DSSearchRun()
        {
            DataSetName = "DSSearchRun";
            Tables.Add(new SearchRunDataTable());
            Tables.Add(new SearchRunHistoryDataTable());
        }

        public SearchRunDataTable SearchRun { get { return (SearchRunDataTable)Tables["SearchRun"]; } }
        public SearchRunHistoryDataTable SearchRunHistory { get { return (SearchRunHistoryDataTable)Tables["SearchRunHistory"]; } }

        public partial class SearchRunDataTable : DataTable, IEnumerable
        {
            public SearchRunDataTable() : base("SearchRun")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("SearchRunId", typeof(int)) };
                Columns.Add("SearchId", typeof(int));
                Columns.Add("SearchRunStartDt", typeof(DateTime));
                Columns.Add("SearchRunEndDt", typeof(DateTime));
                Columns.Add("SearchRunCriteriaDs", typeof(string));
                Columns.Add("SearchRunStatusCd", typeof(int));
                Columns.Add("SearchRunTypeCd", typeof(int));
            }

            public SearchRunRow this[int index] { get { return (SearchRunRow)Rows[index]; } }

            public SearchRunRow NewSearchRunRow()
            {
                return (SearchRunRow)NewRow();
            }

            public void AddSearchRunRow(SearchRunRow row)
            {
                Rows.Add(row);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchRunDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchRunRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchRunRow);
            }
        }

        public partial class SearchRunRow : DataRow
        {
            internal SearchRunRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get { return (int)this["SearchRunId"]; } set { this["SearchRunId"] = value; } }
            public int SearchId { get { return (int)this["SearchId"]; } set { this["SearchId"] = value; } }
            public DateTime SearchRunStartDt { get { return (DateTime)this["SearchRunStartDt"]; } set { this["SearchRunStartDt"] = value; } }
            public DateTime SearchRunEndDt { get { return (DateTime)this["SearchRunEndDt"]; } set { this["SearchRunEndDt"] = value; } }
            public string SearchRunCriteriaDs { get { return (string)this["SearchRunCriteriaDs"]; } set { this["SearchRunCriteriaDs"] = value; } }
            public int SearchRunStatusCd { get { return (int)this["SearchRunStatusCd"]; } set { this["SearchRunStatusCd"] = value; } }
            public int SearchRunTypeCd { get { return (int)this["SearchRunTypeCd"]; } set { this["SearchRunTypeCd"] = value; } }
        }

        public partial class SearchRunHistoryDataTable : DataTable, IEnumerable
        {
            public SearchRunHistoryDataTable() : base("SearchRunHistory")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("SearchRunId", typeof(int)) };
                Columns.Add("SearchRunStartDt", typeof(DateTime));
                Columns.Add("TargetSuccessNr", typeof(int)).DefaultValue = 0;
                Columns.Add("TargetErrorNr", typeof(int)).DefaultValue = 0;
            }

            public SearchRunHistoryRow this[int index] { get { return (SearchRunHistoryRow)Rows[index]; } }

            public SearchRunHistoryRow FindBySearchRunId(int SearchRunId)
            {
                return (SearchRunHistoryRow)Rows.Find(SearchRunId);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchRunHistoryDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchRunHistoryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchRunHistoryRow);
            }
        }

        public partial class SearchRunHistoryRow : DataRow
        {
            internal SearchRunHistoryRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get { return (int)this["SearchRunId"]; } set { this["SearchRunId"] = value; } }
            public DateTime SearchRunStartDt { get { return (DateTime)this["SearchRunStartDt"]; } set { this["SearchRunStartDt"] = value; } }
            public int TargetSuccessNr { get { return (int)this["TargetSuccessNr"]; } set { this["TargetSuccessNr"] = value; } }
            public int TargetErrorNr { get { return (int)this["TargetErrorNr"]; } set { this["TargetErrorNr"] = value; } }
        }

        public partial class SearchRunTargetSummaryDataTable : DataTable, IEnumerable
        {
            public SearchRunTargetSummaryDataTable() : base("SearchRunTargetSummary")
            {
                Columns.Add("SearchRunId", typeof(int));
                Columns.Add("TargetSuccessNr", typeof(int));
                Columns.Add("TargetErrorNr", typeof(int));
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchRunTargetSummaryDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchRunTargetSummaryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchRunTargetSummaryRow);
            }
        }

        public partial class SearchRunTargetSummaryRow : DataRow
        {
            internal SearchRunTargetSummaryRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get { return (int)this["SearchRunId"]; } }
            public int TargetSuccessNr { get { return (int)this["TargetSuccessNr"]; } }
            public int TargetErrorNr { get { return (int)this["TargetErrorNr"]; } }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSSearchRunTableAdapters
{
    using Types;

    internal class SearchRunTableAdapter : DbTableAdapter
    {
        private const string Select = "SELECT SearchRunId, SearchId, SearchRunStartDt, SearchRunEndDt, SearchRunCriteriaDs, SearchRunStatusCd, SearchRunTypeCd FROM SearchRun WHERE SearchRunId = @p0";

        public SearchRunTableAdapter()
            : base("SearchRun", 1, "SearchRunId", "SearchId", "SearchRunStartDt", "SearchRunEndDt", "SearchRunCriteriaDs", "SearchRunStatusCd", "SearchRunTypeCd")
        {
        }

        public int Fill(DSSearchRun.SearchRunDataTable dataTable, int SearchRunId)
        {
            return fill(dataTable, Select, SearchRunId);
        }

        public DSSearchRun.SearchRunDataTable GetSearchRun(int SearchRunId)
        {
            return getData(new DSSearchRun.SearchRunDataTable(), Select, SearchRunId);
        }

        public DSSearchRun.SearchRunDataTable GetSearchRunExtra(int SearchRunId)
        {
            return GetSearchRun(SearchRunId);
        }
    }

    /// <summary>
    /// Runs that are not deleted.
    /// </summary>
    internal class SearchRunHistoryTableAdapter : DbTableAdapter
    {
        private const string Select = "SELECT SearchRunId, SearchRunStartDt FROM SearchRun r WHERE SearchRunStatusCd <> @p0";
        private const string BySearch = Select + " AND SearchId = @p1 ORDER BY SearchRunStartDt";

        public int Fill(DSSearchRun.SearchRunHistoryDataTable dataTable, int SearchId)
        {
            return fill(dataTable, BySearch, SearchRunStatus.Deleted, SearchId);
        }

        public DSSearchRun.SearchRunHistoryDataTable GetSearchRunHistory(int SearchId)
        {
            return getData(new DSSearchRun.SearchRunHistoryDataTable(), BySearch, SearchRunStatus.Deleted, SearchId);
        }

        /// <summary>
        /// The latest run of each search.
        /// </summary>
        public DSSearchRun.SearchRunHistoryDataTable GetRecentSearchRun()
        {
            return getData(new DSSearchRun.SearchRunHistoryDataTable(), Select + " AND SearchRunStartDt = (SELECT MAX(SearchRunStartDt) FROM SearchRun l" +
                " WHERE l.SearchId = r.SearchId AND l.SearchRunStatusCd <> @p0) ORDER BY SearchRunStartDt DESC", SearchRunStatus.Deleted);
        }

        public DSSearchRun.SearchRunHistoryDataTable GetActiveSearchRun()
        {
            return getData(new DSSearchRun.SearchRunHistoryDataTable(), Select + " AND SearchRunStatusCd IN (@p1, @p2) ORDER BY SearchRunStartDt",
                SearchRunStatus.Deleted, SearchRunStatus.Starting, SearchRunStatus.Running);
        }
    }

    /// <summary>
    /// Per run of a search: its computers that finished and those that failed.
    /// </summary>
    internal class SearchRunTargetSummaryTableAdapter : DbTableAdapter
    {
        public DSSearchRun.SearchRunTargetSummaryDataTable GetData(int SearchId)
        {
            return getData(new DSSearchRun.SearchRunTargetSummaryDataTable(),
                "SELECT c.SearchRunId, SUM(CASE WHEN c.SearchComputerStatusCd = @p1 THEN 1 ELSE 0 END) AS TargetSuccessNr," +
                " SUM(CASE WHEN c.SearchComputerStatusCd IN (@p2, @p3, @p4) THEN 1 ELSE 0 END) AS TargetErrorNr" +
                " FROM SearchComputer c INNER JOIN SearchRun r ON r.SearchRunId = c.SearchRunId WHERE r.SearchId = @p0 GROUP BY c.SearchRunId",
                SearchId, SearchComputerStatus.Finished, SearchComputerStatus.NotResponding, SearchComputerStatus.Error, SearchComputerStatus.ClientNotStarted);
        }
    }
}
