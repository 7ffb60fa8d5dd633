using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: the targets of saved searches.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSSearchTarget : DataSet
    {
        public partial class TargetDataTable : DataTable, IEnumerable
        {
            public TargetDataTable() : base("Target")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("TargetId", typeof(int)) };
                Columns.Add("TargetNm", typeof(string));
                Columns.Add("TargetTypeCd", typeof(int));
                Columns.Add("TargetStatusCd", typeof(int));
                Columns.Add("TargetGroupStatusCd", typeof(int)).DefaultValue = Types.TargetGroupStatus.None;
            }

            public TargetRow this[int index] { get { return (TargetRow)Rows[index]; } }

            public TargetRow NewTargetRow()
            {
                return (TargetRow)NewRow();
            }

            public void AddTargetRow(TargetRow row)
            {
                Rows.Add(row);
            }

            public TargetRow FindByTargetId(int TargetId)
            {
                return (TargetRow)Rows.Find(TargetId);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new TargetDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TargetRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TargetRow);
            }
        }

        /// <summary>
        /// The targets of a search with its groups resolved: each row also names its group (TargetGroupId) and
        /// the look-in locations it overrides ("" when none).
        /// </summary>
        public partial class ResolvedTargetDataTable : TargetDataTable
        {
            public ResolvedTargetDataTable()
            {
                Columns.Add("TargetGroupId", typeof(int));
                Columns.Add("ResolvedTargetLookInDs", typeof(string)).DefaultValue = "";
            }

            public DataColumn columnResolvedTargetLookInDs { get { return Columns["ResolvedTargetLookInDs"]; } }

            protected override DataTable CreateInstance()
            {
                return new ResolvedTargetDataTable();
            }
        }

        public partial class TargetRow : DataRow
        {
            internal TargetRow(DataRowBuilder rb) : base(rb) { }

            public int TargetId { get { return (int)this["TargetId"]; } set { this["TargetId"] = value; } }
            public string TargetNm { get { return (string)this["TargetNm"]; } set { this["TargetNm"] = value; } }
            public int TargetTypeCd { get { return (int)this["TargetTypeCd"]; } set { this["TargetTypeCd"] = value; } }
            public int TargetStatusCd { get { return (int)this["TargetStatusCd"]; } set { this["TargetStatusCd"] = value; } }
            public int TargetGroupStatusCd { get { return (int)this["TargetGroupStatusCd"]; } set { this["TargetGroupStatusCd"] = value; } }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSSearchTargetTableAdapters
{
    /// <summary>
    /// Writes rows of a search (SearchId) into one group (TargetGroupId), both given by setValue.
    /// </summary>
    internal class TargetTableAdapter : DbTableAdapter
    {
        private const string TopLevelGroup = "SELECT TargetId FROM Target WHERE SearchId = @p0 AND TargetGroupId IS NULL";

        public TargetTableAdapter()
            : base("Target", 1, "TargetId", "=SearchId", "=TargetGroupId", "TargetNm", "TargetTypeCd", "TargetStatusCd", "TargetGroupStatusCd")
        {
        }

        /// <summary>
        /// The search's top-level group, or null when it has none.
        /// </summary>
        public object GetTopLevelGroupId(int SearchId)
        {
            return scalar(TopLevelGroup, SearchId);
        }

        public DSSearchTarget.TargetDataTable GetSearchTarget(int SearchId)
        {
            return getData(new DSSearchTarget.TargetDataTable(), "SELECT TargetId, TargetNm, TargetTypeCd, TargetStatusCd, TargetGroupStatusCd FROM Target" +
                " WHERE TargetGroupId IN (" + TopLevelGroup + ") ORDER BY TargetId", SearchId);
        }

        /// <summary>
        /// The top-level group of the search and, level by level, the rows of each group in it, leaving out
        /// deleted rows.
        /// </summary>
        public DSSearchTarget.ResolvedTargetDataTable GetResolvedTarget(int SearchId)
        {
            return getData(new DSSearchTarget.ResolvedTargetDataTable(), "WITH RECURSIVE Resolved (TargetId) AS (" + TopLevelGroup +
                " UNION SELECT t.TargetId FROM Target t INNER JOIN Resolved r ON t.TargetGroupId = r.TargetId WHERE t.TargetStatusCd <> @p1)" +
                " SELECT t.TargetId, t.TargetNm, t.TargetTypeCd, t.TargetStatusCd, t.TargetGroupStatusCd, t.TargetGroupId," +
                " IFNULL(t.TargetLookInDs, '') AS ResolvedTargetLookInDs FROM Target t INNER JOIN Resolved r ON r.TargetId = t.TargetId ORDER BY t.TargetId",
                SearchId, Types.TargetStatus.Deleted);
        }
    }
}
