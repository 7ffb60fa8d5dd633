using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: saved searches.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSSearch : DataSet
    {
        public partial class SearchDataTable : DataTable, IEnumerable
        {
            public SearchDataTable() : base("Search")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("SearchId", typeof(int)) };
                Columns.Add("SearchNm", typeof(string));
                Columns.Add("SearchCriteriaDs", typeof(string));
                Columns.Add("TransportTypeCd", typeof(int));
                Columns.Add("SearchUserNm", typeof(string));
                Columns.Add("SearchStatusCd", typeof(int)).DefaultValue = Types.SearchStatus.Active;
            }

            public SearchRow this[int index] { get { return (SearchRow)Rows[index]; } }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchRow);
            }
        }

        public partial class SearchRow : DataRow
        {
            internal SearchRow(DataRowBuilder rb) : base(rb) { }

            public int SearchId { get { return (int)this["SearchId"]; } set { this["SearchId"] = value; } }
            public string SearchNm { get { return (string)this["SearchNm"]; } set { this["SearchNm"] = value; } }
            public string SearchCriteriaDs { get { return (string)this["SearchCriteriaDs"]; } set { this["SearchCriteriaDs"] = value; } }
            public int TransportTypeCd { get { return (int)this["TransportTypeCd"]; } set { this["TransportTypeCd"] = value; } }
            public string SearchUserNm { get { return (string)this["SearchUserNm"]; } set { this["SearchUserNm"] = value; } }

            public bool IsSearchUserNmNull()
            {
                return IsNull("SearchUserNm");
            }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSSearchTableAdapters
{
    internal class SearchTableAdapter : DbTableAdapter
    {
        private const string Select = "SELECT SearchId, SearchNm, SearchCriteriaDs, TransportTypeCd, SearchUserNm, SearchStatusCd FROM Search";

        public SearchTableAdapter()
            : base("Search", 1, "SearchId", "SearchNm", "SearchCriteriaDs", "TransportTypeCd", "SearchUserNm", "SearchStatusCd")
        {
        }

        public DSSearch.SearchDataTable GetSearch(int SearchId)
        {
            return getData(new DSSearch.SearchDataTable(), Select + " WHERE SearchId = @p0", SearchId);
        }

        /// <summary>
        /// Searches not deleted whose name is LIKE the pattern.
        /// </summary>
        public DSSearch.SearchDataTable GetSearchByName(string SearchNm)
        {
            return getData(new DSSearch.SearchDataTable(), Select + " WHERE SearchNm LIKE @p0 AND SearchStatusCd <> @p1 ORDER BY SearchNm",
                SearchNm, Types.SearchStatus.Deleted);
        }
    }
}
