using System.Data;

namespace Welberix.DALNENOR.Data.Common
{
    public class Util
    {
        /// <summary>
        /// Appends copies of the rows of tableFrom, in their state, to tableTo.
        /// </summary>
        public static void copyTableAdd(DataTable tableFrom, DataTable tableTo)
        {
            foreach (DataRow row in tableFrom.Rows)
                tableTo.ImportRow(row);
        }
    }
}
