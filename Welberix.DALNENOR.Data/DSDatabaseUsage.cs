using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: how much of the database each search run and computer takes: its found files
    /// (FileCountNr), their stored result XML (FileContentSizeNr), their names and paths (FileDataSizeNr) and
    /// the other data kept per computer (OtherDataSizeNr). Sizes count characters of text and bytes of data.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSDatabaseUsage : DataSet
    {
        public DSDatabaseUsage()
        {
            DataSetName = "DSDatabaseUsage";
            Tables.Add(new SearchUsageDataTable());
            Tables.Add(new FileUsageDataTable());
            Tables.Add(new OtherUsageDataTable());
            Tables.Add(new SearchRunUsageDataTable());
        }

        public SearchUsageDataTable SearchUsage { get { return (SearchUsageDataTable)Tables["SearchUsage"]; } }
        public FileUsageDataTable FileUsage { get { return (FileUsageDataTable)Tables["FileUsage"]; } }
        public OtherUsageDataTable OtherUsage { get { return (OtherUsageDataTable)Tables["OtherUsage"]; } }
        public SearchRunUsageDataTable SearchRunUsage { get { return (SearchRunUsageDataTable)Tables["SearchRunUsage"]; } }

        /// <summary>
        /// A usage table keyed by strKey with the usage columns; zero when bZero, else null until known.
        /// </summary>
        private static void initUsage(DataTable table, string strKey, bool bZero, bool bFiles, bool bOther)
        {
            table.PrimaryKey = new DataColumn[] { table.Columns.Add(strKey, typeof(int)) };
            if (bFiles)
            {
                table.Columns.Add("FileCountNr", typeof(int));
                table.Columns.Add("FileContentSizeNr", typeof(long));
                table.Columns.Add("FileDataSizeNr", typeof(long));
            }
            if (bOther)
                table.Columns.Add("OtherDataSizeNr", typeof(long));
            if (bZero)
                foreach (DataColumn col in table.Columns)
                    if (col.ColumnName != strKey)
                        col.DefaultValue = 0;
        }

        public partial class SearchUsageDataTable : DataTable, IEnumerable
        {
            public SearchUsageDataTable() : base("SearchUsage")
            {
                initUsage(this, "SearchRunId", true, true, true);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchUsageDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchUsageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchUsageRow);
            }
        }

        public partial class SearchUsageRow : DataRow
        {
            internal SearchUsageRow(DataRowBuilder rb) : base(rb) { }

            public int SearchRunId { get { return (int)this["SearchRunId"]; } }
            public int FileCountNr { get { return (int)this["FileCountNr"]; } set { this["FileCountNr"] = value; } }
            public long FileContentSizeNr { get { return (long)this["FileContentSizeNr"]; } set { this["FileContentSizeNr"] = value; } }
            public long FileDataSizeNr { get { return (long)this["FileDataSizeNr"]; } set { this["FileDataSizeNr"] = value; } }
            public long OtherDataSizeNr { get { return (long)this["OtherDataSizeNr"]; } set { this["OtherDataSizeNr"] = value; } }
        }

        public partial class FileUsageDataTable : DataTable
        {
            public FileUsageDataTable() : base("FileUsage")
            {
                initUsage(this, "SearchRunId", false, true, false);
            }

            public FileUsageRow FindBySearchRunId(int SearchRunId)
            {
                return (FileUsageRow)Rows.Find(SearchRunId);
            }

            protected override DataTable CreateInstance()
            {
                return new FileUsageDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FileUsageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FileUsageRow);
            }
        }

        public partial class FileUsageRow : DataRow
        {
            internal FileUsageRow(DataRowBuilder rb) : base(rb) { }

            public int FileCountNr { get { return (int)this["FileCountNr"]; } }
            public long FileContentSizeNr { get { return (long)this["FileContentSizeNr"]; } }
            public long FileDataSizeNr { get { return (long)this["FileDataSizeNr"]; } }

            public bool IsFileCountNrNull()
            {
                return IsNull("FileCountNr");
            }

            public bool IsFileContentSizeNrNull()
            {
                return IsNull("FileContentSizeNr");
            }

            public bool IsFileDataSizeNrNull()
            {
                return IsNull("FileDataSizeNr");
            }
        }

        public partial class OtherUsageDataTable : DataTable
        {
            public OtherUsageDataTable() : base("OtherUsage")
            {
                initUsage(this, "SearchRunId", false, false, true);
            }

            public OtherUsageRow FindBySearchRunId(int SearchRunId)
            {
                return (OtherUsageRow)Rows.Find(SearchRunId);
            }

            protected override DataTable CreateInstance()
            {
                return new OtherUsageDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OtherUsageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(OtherUsageRow);
            }
        }

        public partial class OtherUsageRow : DataRow
        {
            internal OtherUsageRow(DataRowBuilder rb) : base(rb) { }

            public long OtherDataSizeNr { get { return (long)this["OtherDataSizeNr"]; } }

            public bool IsOtherDataSizeNrNull()
            {
                return IsNull("OtherDataSizeNr");
            }
        }

        public partial class SearchRunUsageDataTable : DataTable, IEnumerable
        {
            public SearchRunUsageDataTable() : base("SearchRunUsage")
            {
                initUsage(this, "SearchComputerId", true, true, false);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchRunUsageDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchRunUsageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchRunUsageRow);
            }
        }

        public partial class SearchRunUsageRow : DataRow
        {
            internal SearchRunUsageRow(DataRowBuilder rb) : base(rb) { }

            public int SearchComputerId { get { return (int)this["SearchComputerId"]; } }
            public int FileCountNr { get { return (int)this["FileCountNr"]; } set { this["FileCountNr"] = value; } }
            public long FileContentSizeNr { get { return (long)this["FileContentSizeNr"]; } set { this["FileContentSizeNr"] = value; } }
            public long FileDataSizeNr { get { return (long)this["FileDataSizeNr"]; } set { this["FileDataSizeNr"] = value; } }
        }

        public partial class ComputerFileUsageDataTable : DataTable
        {
            public ComputerFileUsageDataTable() : base("ComputerFileUsage")
            {
                initUsage(this, "SearchComputerId", false, true, false);
            }

            public ComputerFileUsageRow FindBySearchComputerId(int SearchComputerId)
            {
                return (ComputerFileUsageRow)Rows.Find(SearchComputerId);
            }

            protected override DataTable CreateInstance()
            {
                return new ComputerFileUsageDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ComputerFileUsageRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ComputerFileUsageRow);
            }
        }

        public partial class ComputerFileUsageRow : DataRow
        {
            internal ComputerFileUsageRow(DataRowBuilder rb) : base(rb) { }

            public int FileCountNr { get { return (int)this["FileCountNr"]; } }
            public long FileContentSizeNr { get { return (long)this["FileContentSizeNr"]; } }
            public long FileDataSizeNr { get { return (long)this["FileDataSizeNr"]; } }

            public bool IsFileCountNrNull()
            {
                return IsNull("FileCountNr");
            }

            public bool IsFileContentSizeNrNull()
            {
                return IsNull("FileContentSizeNr");
            }

            public bool IsFileDataSizeNrNull()
            {
                return IsNull("FileDataSizeNr");
            }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSDatabaseUsageTableAdapters
{
    /// <summary>
    /// The usage queries; files count by run (SearchRunId) or by computer (SearchComputerId).
    /// </summary>
    internal class UsageTableAdapter : DbTableAdapter
    {
        protected const string FileUsage = ", COUNT(*) AS FileCountNr, SUM(LENGTH(f.SearchComputerFileDataDs)) AS FileContentSizeNr," +
            " SUM(LENGTH(f.SearchComputerFileNm) + LENGTH(f.SearchComputerFilePathNm)) AS FileDataSizeNr" +
            " FROM SearchComputerFile f INNER JOIN SearchComputer c ON c.SearchComputerId = f.SearchComputerId";
    }

    internal class SearchUsageTableAdapter : UsageTableAdapter
    {
        public int Fill(DSDatabaseUsage.SearchUsageDataTable dataTable)
        {
            return fill(dataTable, "SELECT SearchRunId FROM SearchRun ORDER BY SearchRunId");
        }
    }

    internal class FileUsageTableAdapter : UsageTableAdapter
    {
        public int Fill(DSDatabaseUsage.FileUsageDataTable dataTable)
        {
            return fill(dataTable, "SELECT c.SearchRunId" + FileUsage + " GROUP BY c.SearchRunId");
        }
    }

    internal class OtherUsageTableAdapter : UsageTableAdapter
    {
        public int Fill(DSDatabaseUsage.OtherUsageDataTable dataTable)
        {
            return fill(dataTable, "SELECT c.SearchRunId, SUM(LENGTH(d.SearchComputerDataDs)) AS OtherDataSizeNr FROM SearchComputerData d" +
                " INNER JOIN SearchComputer c ON c.SearchComputerId = d.SearchComputerId GROUP BY c.SearchRunId");
        }
    }

    internal class SearchRunUsageTableAdapter : UsageTableAdapter
    {
        public int Fill(DSDatabaseUsage.SearchRunUsageDataTable dataTable, int SearchRunId)
        {
            return fill(dataTable, "SELECT SearchComputerId FROM SearchComputer WHERE SearchRunId = @p0 ORDER BY SearchComputerId", SearchRunId);
        }
    }

    internal class ComputerFileUsageTableAdapter : UsageTableAdapter
    {
        public DSDatabaseUsage.ComputerFileUsageDataTable GetData(int SearchRunId)
        {
            return getData(new DSDatabaseUsage.ComputerFileUsageDataTable(), "SELECT f.SearchComputerId" + FileUsage +
                " WHERE c.SearchRunId = @p0 GROUP BY f.SearchComputerId", SearchRunId);
        }
    }
}
