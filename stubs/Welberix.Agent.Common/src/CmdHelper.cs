// Stands in for the outside agent library Welberix.Agent.Common: builds the manager's commands.
using System;
using System.Data;
using System.Security;
using System.Text;

using Welberix.DALNENOR.Core.Crypto;

namespace Welberix.Agent.Common
{
    public static class CmdHelper
    {
        /// <summary>
        /// &lt;search id action&gt;&lt;data&gt;base64&lt;/data&gt;&lt;/search&gt;; no data element when data is null.
        /// </summary>
        public static string buildSearchXML(string strId, string strAction, byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<search id=\"{0}\" action=\"{1}\">", SecurityElement.Escape(strId), SecurityElement.Escape(strAction));
            if (data != null)
                sb.Append("<data>").Append(Convert.ToBase64String(data)).Append("</data>");
            return sb.Append("</search>").ToString();
        }

        /// <summary>
        /// The command and its signature under the manager's private key, both base64, so the
        /// request is ASCII.
        /// </summary>
        public static string buildRequestXML(string strCmd, byte[] dataPrivateKey)
        {
            byte[] dataCmd = Encoding.UTF8.GetBytes(strCmd);
            byte[] dataSig = Helper.signData(dataCmd, dataPrivateKey);
            return "<request><cmd>" + Convert.ToBase64String(dataCmd) + "</cmd><signature>"
                + Convert.ToBase64String(dataSig) + "</signature></request>";
        }

        /// <summary>
        /// Stores the value, cut to the column's MaxLength when it has one.
        /// </summary>
        public static void truncateValue(DataRow row, string strCol, string strValue)
        {
            int nMax = row.Table.Columns[strCol].MaxLength;
            if (nMax > 0 && strValue != null && strValue.Length > nMax)
                strValue = strValue.Substring(0, nMax);
            row[strCol] = strValue;
        }
    }
}
