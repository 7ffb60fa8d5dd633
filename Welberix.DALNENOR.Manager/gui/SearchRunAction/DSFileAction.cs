using System;
using System.Data;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
    /// <summary>
    /// Typed DataSet held in memory: one FileStatus row for each file a copy or delete run acted on.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSFileAction : DataSet
    {
        public DSFileAction()
        {
            DataSetName = "DSFileAction";
            Tables.Add(new FileStatusDataTable());
        }

        public FileStatusDataTable FileStatus { get { return (FileStatusDataTable)Tables["FileStatus"]; } }

        public partial class FileStatusDataTable : DataTable
        {
            public FileStatusDataTable() : base("FileStatus")
            {
                Columns.Add("SearchComputerId", typeof(int));
                Columns.Add("SearchComputerFileId", typeof(int));
                Columns.Add("RemoteFileDs", typeof(string));
                Columns.Add("LocalFileDs", typeof(string));
                Columns.Add("MessageDs", typeof(string));
                Columns.Add("FileCopiedIn", typeof(bool)).DefaultValue = false;
                Columns.Add("FileDeletedIn", typeof(bool)).DefaultValue = false;
            }

            public FileStatusRow NewFileStatusRow()
            {
                return (FileStatusRow)NewRow();
            }

            public void AddFileStatusRow(FileStatusRow row)
            {
                Rows.Add(row);
            }

            protected override DataTable CreateInstance()
            {
                return new FileStatusDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FileStatusRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(FileStatusRow);
            }
        }

        public partial class FileStatusRow : DataRow
        {
            internal FileStatusRow(DataRowBuilder rb) : base(rb) { }

            public int SearchComputerId { get { return (int)this["SearchComputerId"]; } set { this["SearchComputerId"] = value; } }
            public int SearchComputerFileId { get { return (int)this["SearchComputerFileId"]; } set { this["SearchComputerFileId"] = value; } }
            public string RemoteFileDs { get { return (string)this["RemoteFileDs"]; } set { this["RemoteFileDs"] = value; } }
            public string LocalFileDs { get { return (string)this["LocalFileDs"]; } set { this["LocalFileDs"] = value; } }
            public string MessageDs { get { return (string)this["MessageDs"]; } set { this["MessageDs"] = value; } }
            public bool FileCopiedIn { get { return (bool)this["FileCopiedIn"]; } set { this["FileCopiedIn"] = value; } }
            public bool FileDeletedIn { get { return (bool)this["FileDeletedIn"]; } set { this["FileDeletedIn"] = value; } }
        }
    }
}
