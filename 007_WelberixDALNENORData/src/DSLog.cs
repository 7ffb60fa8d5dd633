using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: log messages, held in memory only.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSLog : DataSet
    {
        public DSLog()
        {
            DataSetName = "DSLog";
            Tables.Add(new LogDataTable());
        }

        public partial class LogDataTable : DataTable, IEnumerable
        {
            public LogDataTable() : base("Log")
            {
                Columns.Add("LogId", typeof(int));
                Columns.Add("LogDt", typeof(DateTime));
                Columns.Add("OriginalLogMsg", typeof(string));
                Columns.Add("LogMsg", typeof(string));
                Columns.Add("LogActivity", typeof(string));
                Columns.Add("UniqueId", typeof(int));
                Columns.Add("LogStatus", typeof(string));
            }

            public LogRow NewLogRow() => (LogRow)NewRow();
            public void AddLogRow(LogRow row) => Rows.Add(row);
            public IEnumerator GetEnumerator() => Rows.GetEnumerator();
            protected override DataTable CreateInstance() => new LogDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new LogRow(builder);
            protected override Type GetRowType() => typeof(LogRow);
        }

        public partial class LogRow : DataRow
        {
            internal LogRow(DataRowBuilder rb) : base(rb) { }

            public int LogId { get => (int)this["LogId"]; set => this["LogId"] = value; }
            public DateTime LogDt { get => (DateTime)this["LogDt"]; set => this["LogDt"] = value; }
            public string OriginalLogMsg { get => (string)this["OriginalLogMsg"]; set => this["OriginalLogMsg"] = value; }
            public string LogMsg { get => (string)this["LogMsg"]; set => this["LogMsg"] = value; }
            public string LogActivity { get => (string)this["LogActivity"]; set => this["LogActivity"] = value; }
            public int UniqueId { get => (int)this["UniqueId"]; set => this["UniqueId"] = value; }
            public string LogStatus { get => (string)this["LogStatus"]; set => this["LogStatus"] = value; }
        }
    }
}
