using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: the files found on a search computer, each with its result XML.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSSearchComputerFile : DataSet
    {
        public DSSearchComputerFile()
        {
            DataSetName = "DSSearchComputerFile";
            Tables.Add(new SearchComputerFileDataTable());
        }

        public SearchComputerFileDataTable SearchComputerFile { get { return (SearchComputerFileDataTable)Tables["SearchComputerFile"]; } }

        public partial class SearchComputerFileDataTable : DataTable, IEnumerable
        {
            public SearchComputerFileDataTable() : base("SearchComputerFile")
            {
                DataColumn colId = Columns.Add("SearchComputerFileId", typeof(int));
                // New rows get ids -1, -2, ... until saving gives them real ones (which never move this count).
                colId.AutoIncrement = true;
                colId.AutoIncrementSeed = -1;
                colId.AutoIncrementStep = -1;
                PrimaryKey = new DataColumn[] { colId };
                foreach (string strName in new string[] { "SearchComputerFileNm", "SearchComputerFilePathNm", "SearchComputerFileTypeDs", "SearchComputerFileFolderIn" })
                    Columns.Add(strName, typeof(string));
                Columns.Add("SearchComputerFileModifiedDt", typeof(DateTime));
                Columns.Add("SearchComputerId", typeof(int));
                Columns.Add("SearchComputerFileHitCountNr", typeof(int));
                Columns.Add("SearchComputerFileDataDs", typeof(string));
                Columns.Add("SearchComputerFileSizeNr", typeof(long));
                Columns.Add("ComputeFileSizeKB", typeof(long), "SearchComputerFileSizeNr / 1024");
            }

            public SearchComputerFileRow this[int index] { get { return (SearchComputerFileRow)Rows[index]; } }

            public SearchComputerFileRow NewSearchComputerFileRow()
            {
                return (SearchComputerFileRow)NewRow();
            }

            public void AddSearchComputerFileRow(SearchComputerFileRow row)
            {
                Rows.Add(row);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new SearchComputerFileDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SearchComputerFileRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SearchComputerFileRow);
            }
        }

        public partial class SearchComputerFileRow : DataRow
        {
            internal SearchComputerFileRow(DataRowBuilder rb) : base(rb) { }

            public int SearchComputerFileId { get { return (int)this["SearchComputerFileId"]; } set { this["SearchComputerFileId"] = value; } }
            public string SearchComputerFileNm { get { return (string)this["SearchComputerFileNm"]; } set { this["SearchComputerFileNm"] = value; } }
            public string SearchComputerFilePathNm { get { return (string)this["SearchComputerFilePathNm"]; } set { this["SearchComputerFilePathNm"] = value; } }
            public string SearchComputerFileTypeDs { get { return (string)this["SearchComputerFileTypeDs"]; } set { this["SearchComputerFileTypeDs"] = value; } }
            public string SearchComputerFileFolderIn { get { return (string)this["SearchComputerFileFolderIn"]; } set { this["SearchComputerFileFolderIn"] = value; } }
            public DateTime SearchComputerFileModifiedDt { get { return (DateTime)this["SearchComputerFileModifiedDt"]; } set { this["SearchComputerFileModifiedDt"] = value; } }
            public int SearchComputerId { get { return (int)this["SearchComputerId"]; } set { this["SearchComputerId"] = value; } }
            public int SearchComputerFileHitCountNr { get { return (int)this["SearchComputerFileHitCountNr"]; } set { this["SearchComputerFileHitCountNr"] = value; } }
            public string SearchComputerFileDataDs { get { return (string)this["SearchComputerFileDataDs"]; } set { this["SearchComputerFileDataDs"] = value; } }
            public long SearchComputerFileSizeNr { get { return (long)this["SearchComputerFileSizeNr"]; } set { this["SearchComputerFileSizeNr"] = value; } }
        }
    }
}
