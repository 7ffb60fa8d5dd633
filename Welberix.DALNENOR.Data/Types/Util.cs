/*
 * Builds comma-separated lists of integers for use as query filters.
 */
using System.Text;

namespace Welberix.DALNENOR.Data.Types
{
    public class Util
    {
        /*
         *  Get a queryId filter string.
         */
        public static string getFilterString(int[] list)
        {
            if (list.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (int nVal in list)
                {
                    sb.AppendFormat("{0},", nVal);
                }
                // Drops the trailing comma: for { 3, 7, 9 } the builder holds "3,7,9," and this
                // returns "3,7,9". An empty array gives "" and null throws.
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            return "";
        }
    }
}
