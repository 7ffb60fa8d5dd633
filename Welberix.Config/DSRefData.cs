using System;
using System.Data;

namespace Welberix.Config
{
   /// <summary>
   /// Typed DataSet holding the flattened reference data rows (one per item or value).
   /// </summary>
   [Serializable]
   public partial class DSRefData : DataSet
   {
      private RefDataDataTable tableRefData;

      public DSRefData()
      {
         DataSetName = "DSRefData";
         tableRefData = new RefDataDataTable();
         Tables.Add(tableRefData);
      }

      public RefDataDataTable RefData
      {
         get { return tableRefData; }
      }

      [Serializable]
      public partial class RefDataDataTable : DataTable
      {
         public RefDataDataTable() : base("RefData")
         {
            Columns.Add("Section", typeof(string));
            Columns.Add("Key", typeof(string));
            Columns.Add("Value", typeof(string));
            Columns.Add("Order", typeof(int));
         }

         public RefDataRow AddRefDataRow(string Section, string Key, string Value, int Order)
         {
            RefDataRow row = (RefDataRow)NewRow();
            row.ItemArray = new object[] { Section, Key, Value, Order };
            Rows.Add(row);
            return row;
         }

         protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
         {
            return new RefDataRow(builder);
         }

         protected override Type GetRowType()
         {
            return typeof(RefDataRow);
         }
      }

      public partial class RefDataRow : DataRow
      {
         internal RefDataRow(DataRowBuilder rb) : base(rb) { }

         public string Section { get { return (string)this["Section"]; } set { this["Section"] = value; } }
         public string Key { get { return (string)this["Key"]; } set { this["Key"] = value; } }
         public string Value { get { return (string)this["Value"]; } set { this["Value"] = value; } }
         public int Order { get { return (int)this["Order"]; } set { this["Order"] = value; } }
      }
   }
}
