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

        public SearchRunDataTable SearchRun => (SearchRunDataTable)Tables["SearchRun"];
        public SearchRunHistoryDataTable SearchRunHistory => (SearchRunHistoryDataTable)Tables["SearchRunHistory"];

        public partial class SearchRunDataTable : DataTable, IEnumerable
        {
            public SearchRunDataTable() : base("SearchRun")
            {
                PrimaryKey = new[] { Columns.Add("SearchRunId", typeof(int)) };
                Columns.Add("SearchId", typeof(int));
                Columns.Add("SearchRunStartDt", typeof(DateTime));
                Columns.Add("SearchRunEndDt", typeof(DateTime));
                Columns.Add("SearchRunCriteriaDs", typeof(string));
                Columns.Add("SearchRunStatusCd", typeof(int));
                Columns.Add("SearchRunTypeCd", typeof(int));
            }

            public SearchRunRow this[int index] => (SearchRunRow)Rows[index];
            public SearchRunRow NewSearchRunRow() => (SearchRunRow)NewRow();
            public void AddSearchRunRow(SearchRunRow row) => Rows.Add(row);
            public IEnumerator GetEnumerator() => Rows.GetEnumerator();
            protected override DataTable CreateInstance() => new SearchRunDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SearchRunRow(builder);
            protected override Type GetRowType() => typeof(SearchRunRow);
        }

        public partial class SearchRunRow : DataRow
        {
            internal SearchRunRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get => (int)this["SearchRunId"]; set => this["SearchRunId"] = value; }
            public int SearchId { get => (int)this["SearchId"]; set => this["SearchId"] = value; }
            public DateTime SearchRunStartDt { get => (DateTime)this["SearchRunStartDt"]; set => this["SearchRunStartDt"] = value; }
            public DateTime SearchRunEndDt { get => (DateTime)this["SearchRunEndDt"]; set => this["SearchRunEndDt"] = value; }
            public string SearchRunCriteriaDs { get => (string)this["SearchRunCriteriaDs"]; set => this["SearchRunCriteriaDs"] = value; }
            public int SearchRunStatusCd { get => (int)this["SearchRunStatusCd"]; set => this["SearchRunStatusCd"] = value; }
            public int SearchRunTypeCd { get => (int)this["SearchRunTypeCd"]; set => this["SearchRunTypeCd"] = value; }
        }

        public partial class SearchRunHistoryDataTable : DataTable, IEnumerable
        {
            public SearchRunHistoryDataTable() : base("SearchRunHistory")
            {
                PrimaryKey = new[] { Columns.Add("SearchRunId", typeof(int)) };
                Columns.Add("SearchRunStartDt", typeof(DateTime));
                Columns.Add("TargetSuccessNr", typeof(int)).DefaultValue = 0;
                Columns.Add("TargetErrorNr", typeof(int)).DefaultValue = 0;
            }

            public SearchRunHistoryRow this[int index] => (SearchRunHistoryRow)Rows[index];
            public SearchRunHistoryRow FindBySearchRunId(int SearchRunId) => (SearchRunHistoryRow)Rows.Find(SearchRunId);
            public IEnumerator GetEnumerator() => Rows.GetEnumerator();
            protected override DataTable CreateInstance() => new SearchRunHistoryDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SearchRunHistoryRow(builder);
            protected override Type GetRowType() => typeof(SearchRunHistoryRow);
        }

        public partial class SearchRunHistoryRow : DataRow
        {
            internal SearchRunHistoryRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get => (int)this["SearchRunId"]; set => this["SearchRunId"] = value; }
            public DateTime SearchRunStartDt { get => (DateTime)this["SearchRunStartDt"]; set => this["SearchRunStartDt"] = value; }
            public int TargetSuccessNr { get => (int)this["TargetSuccessNr"]; set => this["TargetSuccessNr"] = value; }
            public int TargetErrorNr { get => (int)this["TargetErrorNr"]; set => this["TargetErrorNr"] = value; }
        }

        public partial class SearchRunTargetSummaryDataTable : DataTable, IEnumerable
        {
            public SearchRunTargetSummaryDataTable() : base("SearchRunTargetSummary")
            {
                Columns.Add("SearchRunId", typeof(int));
                Columns.Add("TargetSuccessNr", typeof(int));
                Columns.Add("TargetErrorNr", typeof(int));
            }

            public IEnumerator GetEnumerator() => Rows.GetEnumerator();
            protected override DataTable CreateInstance() => new SearchRunTargetSummaryDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SearchRunTargetSummaryRow(builder);
            protected override Type GetRowType() => typeof(SearchRunTargetSummaryRow);
        }

        public partial class SearchRunTargetSummaryRow : DataRow
        {
            internal SearchRunTargetSummaryRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId => (int)this["SearchRunId"];
            public int TargetSuccessNr => (int)this["TargetSuccessNr"];
            public int TargetErrorNr => (int)this["TargetErrorNr"];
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

        public int Fill(DSSearchRun.SearchRunDataTable dataTable, int SearchRunId) => fill(dataTable, Select, SearchRunId);
        public DSSearchRun.SearchRunDataTable GetSearchRun(int SearchRunId) => getData(new DSSearchRun.SearchRunDataTable(), Select, SearchRunId);
        public DSSearchRun.SearchRunDataTable GetSearchRunExtra(int SearchRunId) => GetSearchRun(SearchRunId);
    }

    /// <summary>
    /// Runs that are not deleted.
    /// </summary>
    internal class SearchRunHistoryTableAdapter : DbTableAdapter
    {
        private const string Select = "SELECT SearchRunId, SearchRunStartDt FROM SearchRun r WHERE SearchRunStatusCd <> @p0";
        private const string BySearch = Select + " AND SearchId = @p1 ORDER BY SearchRunStartDt";

        public int Fill(DSSearchRun.SearchRunHistoryDataTable dataTable, int SearchId) =>
            fill(dataTable, BySearch, SearchRunStatus.Deleted, SearchId);

        public DSSearchRun.SearchRunHistoryDataTable GetSearchRunHistory(int SearchId) =>
            getData(new DSSearchRun.SearchRunHistoryDataTable(), BySearch, SearchRunStatus.Deleted, SearchId);

        /// <summary>
        /// The latest run of each search.
        /// </summary>
        public DSSearchRun.SearchRunHistoryDataTable GetRecentSearchRun() =>
            getData(new DSSearchRun.SearchRunHistoryDataTable(), Select + " AND SearchRunStartDt = (SELECT MAX(SearchRunStartDt) FROM SearchRun l" +
                " WHERE l.SearchId = r.SearchId AND l.SearchRunStatusCd <> @p0) ORDER BY SearchRunStartDt DESC", SearchRunStatus.Deleted);

        public DSSearchRun.SearchRunHistoryDataTable GetActiveSearchRun() =>
            getData(new DSSearchRun.SearchRunHistoryDataTable(), Select + " AND SearchRunStatusCd IN (@p1, @p2) ORDER BY SearchRunStartDt",
                SearchRunStatus.Deleted, SearchRunStatus.Starting, SearchRunStatus.Running);
    }

    /// <summary>
    /// Per run of a search: its computers that finished and those that failed.
    /// </summary>
    internal class SearchRunTargetSummaryTableAdapter : DbTableAdapter
    {
        public DSSearchRun.SearchRunTargetSummaryDataTable GetData(int SearchId) =>
            getData(new DSSearchRun.SearchRunTargetSummaryDataTable(),
                "SELECT c.SearchRunId, SUM(CASE WHEN c.SearchComputerStatusCd = @p1 THEN 1 ELSE 0 END) AS TargetSuccessNr," +
                " SUM(CASE WHEN c.SearchComputerStatusCd IN (@p2, @p3, @p4) THEN 1 ELSE 0 END) AS TargetErrorNr" +
                " FROM SearchComputer c INNER JOIN SearchRun r ON r.SearchRunId = c.SearchRunId WHERE r.SearchId = @p0 GROUP BY c.SearchRunId",
                SearchId, SearchComputerStatus.Finished, SearchComputerStatus.NotResponding, SearchComputerStatus.Error, SearchComputerStatus.ClientNotStarted);
    }
}
