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

            public LogRow NewLogRow()
            {
                return (LogRow)NewRow();
            }

            public void AddLogRow(LogRow row)
            {
                Rows.Add(row);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new LogDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LogRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(LogRow);
            }
        }

        public partial class LogRow : DataRow
        {
            internal LogRow(DataRowBuilder rb) : base(rb) { }

            public int LogId { get { return (int)this["LogId"]; } set { this["LogId"] = value; } }
            public DateTime LogDt { get { return (DateTime)this["LogDt"]; } set { this["LogDt"] = value; } }
            public string OriginalLogMsg { get { return (string)this["OriginalLogMsg"]; } set { this["OriginalLogMsg"] = value; } }
            public string LogMsg { get { return (string)this["LogMsg"]; } set { this["LogMsg"] = value; } }
            public string LogActivity { get { return (string)this["LogActivity"]; } set { this["LogActivity"] = value; } }
            public int UniqueId { get { return (int)this["UniqueId"]; } set { this["UniqueId"] = value; } }
            public string LogStatus { get { return (string)this["LogStatus"]; } set { this["LogStatus"] = value; } }
        }
    }
}
