using System;
using System.Collections;
using System.Data;

namespace Welberix.DALNENOR.Data
{
    /// <summary>
    /// Typed DataSet: the kinds of target.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DSTargetType : DataSet
    {
        public DSTargetType()
        {
            DataSetName = "DSTargetType";
            Tables.Add(new TargetTypeDataTable());
        }

        public partial class TargetTypeDataTable : DataTable, IEnumerable
        {
            public TargetTypeDataTable() : base("TargetType")
            {
                PrimaryKey = new DataColumn[] { Columns.Add("TargetTypeCd", typeof(int)) };
                Columns.Add("TargetTypeShortDs", typeof(string));
            }

            public TargetTypeRow FindByTargetTypeCd(int TargetTypeCd)
            {
                return (TargetTypeRow)Rows.Find(TargetTypeCd);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override DataTable CreateInstance()
            {
                return new TargetTypeDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TargetTypeRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TargetTypeRow);
            }
        }

        public partial class TargetTypeRow : DataRow
        {
            internal TargetTypeRow(DataRowBuilder rb) : base(rb) { }

            public int TargetTypeCd { get { return (int)this["TargetTypeCd"]; } }
            public string TargetTypeShortDs { get { return (string)this["TargetTypeShortDs"]; } }
        }
    }
}

namespace Welberix.DALNENOR.Data.DSTargetTypeTableAdapters
{
    internal class TargetTypeTableAdapter : DbTableAdapter
    {
        public DSTargetType.TargetTypeDataTable GetData()
        {
            return getData(new DSTargetType.TargetTypeDataTable(), "SELECT TargetTypeCd, TargetTypeShortDs FROM TargetType ORDER BY TargetTypeCd");
        }
    }
}
