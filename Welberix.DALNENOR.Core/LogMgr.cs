/*
 * Parses client activity logs (activity elements holding msg entries with hr, timeft, id and text)
 * into a table for display, detects errors by a negative hr, and merges each newly received log
 * into the one stored per computer. processLog reads the incoming masterlog, loads the previously
 * stored log if any, merges activities by name or keeps the new log as it is, saves the result
 * with setComputerData and updates the computer row's error flag and description. Each XmlDocument
 * sets XmlResolver to null, so external references in the log XML are not fetched.
 */
using System;
using System.Text;
using System.Xml;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Core
{
    /// <summary>
    /// Merge activity logs into a master log for a computer, so users see only one complete log for each 
    /// computer.
    /// </summary>
    public class LogMgr
    {
        /// <summary>
        /// An empty string leaves the document empty, so the result is an empty table instead of a
        /// parse error.
        /// </summary>
        public static Data.DSLog.LogDataTable fillLog(string strLogXML)
        {
            XmlDocument xdLog = new XmlDocument();
            xdLog.XmlResolver = null;
            if (strLogXML.Length > 0)
                xdLog.LoadXml(strLogXML);

            Data.DSLog.LogDataTable tableLog = new Data.DSLog.LogDataTable();

            XmlNodeList listActivity = xdLog.SelectNodes("//activity");
            int nUniqueId = 0;
            foreach (XmlNode node in listActivity)
            {
                string strActivity = node.Attributes["name"].Value;

                XmlNodeList listMsg = node.SelectNodes(".//msg");
                foreach (XmlNode nodeMsg in listMsg)
                {
                    // hr follows the HRESULT convention, where a negative value means failure;
                    // timeft is a Windows FILETIME that FromFileTime turns into local time.
                    int nHResult = int.Parse(nodeMsg["hr"].InnerText);
                    long nLogDt = long.Parse(nodeMsg["timeft"].InnerText);

                    Data.DSLog.LogRow rowLog = tableLog.NewLogRow();
                    rowLog.LogId = int.Parse(nodeMsg["id"].InnerText);
                    rowLog.LogDt = DateTime.FromFileTime(nLogDt);
                    // OriginalLogMsg keeps line breaks as CRLF; LogMsg flattens them to spaces for
                    // one-line display. Example: "a\nb" gives "a\r\nb" and "a b".
                    rowLog.OriginalLogMsg = nodeMsg["text"].InnerText.Replace("\n", "\r\n");
                    rowLog.LogMsg = rowLog.OriginalLogMsg.Replace("\r\n", " ");
                    rowLog.LogActivity = strActivity;
                    // Numbered 1, 2, 3 in document order across all activities, so it is unique
                    // within the table whatever ids the log itself holds.
                    rowLog.UniqueId = ++nUniqueId;

                    bool bError = nHResult < 0;
                    rowLog.LogStatus = bError ? "Error" : "Information";

                    tableLog.AddLogRow(rowLog);
                }
            }

            return tableLog;
        }

        /// <summary>
        /// Searches all descendants of the given node, so it works on a whole document or on one
        /// activity, and returns at the first negative hr.
        /// </summary>
        public static bool containsErrors(XmlNode xmlLog)
        {
            XmlNodeList listMsg = xmlLog.SelectNodes(".//msg");
            foreach (XmlNode nodeMsg in listMsg)
            {
                int nHResult = int.Parse(nodeMsg["hr"].InnerText);
                if (nHResult < 0)
                    return true;
            }

            return false;
        }

        public static bool containsErrors(string strLogXML)
        {
            XmlDocument xmlLog = new XmlDocument();
            xmlLog.XmlResolver = null;
            xmlLog.LoadXml(strLogXML);

            return containsErrors(xmlLog);
        }

        /// <summary>
        /// Advances the reader to the masterlog element and passes its full XML on; a stream
        /// without one throws.
        /// </summary>
        public static void processLog(XmlReader xmlRead, DSSearchComputer.SearchComputerRow rowResult, UpdateMgr mgrUpd)
        {
            if (!xmlRead.ReadToFollowing("masterlog"))
                throw new Exception("No masterlog entry found");
            string strLogXML = xmlRead.ReadOuterXml();
            processLog(strLogXML, rowResult, mgrUpd);
        }

        public static void processLog(string strLogXML, DSSearchComputer.SearchComputerRow rowResult, UpdateMgr mgrUpd)
        {
            XmlDocument xmlLog = new XmlDocument();
            xmlLog.XmlResolver = null;
            xmlLog.LoadXml(strLogXML);

            XmlNodeList listActivity = xmlLog.SelectNodes("//activity");

            SearchComputerData dataComputer = new SearchComputerData();

            // A log with no activity elements leaves the stored log and error flag untouched.
            if (listActivity.Count > 0)
            {
                string strTotalLog = "";
                bool bErrors = false;

                // Null means no log is stored yet for this computer, so the new log is saved as it
                // is.
                byte[] buffOldLog = dataComputer.getComputerData(rowResult.SearchComputerId, SearchComputerDataType.ClientLog);

                if (buffOldLog != null)
                {
                    string strOldLogXML = Encoding.UTF8.GetString(buffOldLog);

                    XmlDocument xmlMaster = new XmlDocument();
                    xmlMaster.XmlResolver = null;
                    xmlMaster.LoadXml(strOldLogXML);

                    // The old document is kept and extended; only the new log's activities are
                    // merged in, and only they are checked for errors.
                    bErrors = mergeLogs(xmlMaster, listActivity);

                    strTotalLog = xmlMaster.OuterXml;
                }
                else
                {
                    strTotalLog = strLogXML;
                    bErrors = containsErrors(strTotalLog);
                }

                // The flag only moves from "0" to "1". Example: a first log with errors sets "1",
                // and a later clean log leaves it at "1".
                if (rowResult.SearchComputerLogHasErrorsIn == "0")
                    rowResult.SearchComputerLogHasErrorsIn = bErrors ? "1" : "0";

                dataComputer.setComputerData(rowResult.SearchComputerId, SearchComputerDataType.ClientLog, Encoding.UTF8.GetBytes(strTotalLog), mgrUpd);
            }

            // The suffix is appended on each call while the flag is "1", including calls whose log
            // had no activities.
            if (rowResult.SearchComputerLogHasErrorsIn == "1")
                rowResult.SearchComputerDs += " (client reported errors, see log for details)";
            
        }

        /// <summary>
        /// Requires the master root to be named masterlog and each matched master activity to have
        /// a log child. Returns whether any incoming activity contains an error.
        /// </summary>
        private static bool mergeLogs(XmlDocument xmlMaster, XmlNodeList listActivity)
        {
            bool bErrors = false;

            foreach (XmlNode nodeActivity in listActivity)
            {
                // The name is compared as a value, not put into an XPath literal, so quotes or & in
                // it still match.
                string strActivityName = nodeActivity.Attributes["name"].Value;

                XmlNode nodeMaster = null;
                // Only the first master activity with a matching name is kept; later duplicates
                // are ignored.
                foreach (XmlNode nodeFind in xmlMaster.SelectNodes("//activity"))
                    if (nodeMaster == null && nodeFind.Attributes["name"].Value == strActivityName)
                        nodeMaster = nodeFind;
                if (nodeMaster == null)
                {
                    //add new activity to end of master log.
                    XmlNode nodeNewLog = xmlMaster["masterlog"];

                    // ImportNode copies the node into the master document; nodes from another
                    // document cannot be appended directly.
                    XmlNode nodeMasterImport = xmlMaster.ImportNode(nodeActivity, true);
                    nodeNewLog.AppendChild(nodeMasterImport);
                }
                else
                {
                    XmlNode nodeExistingLog = nodeMaster["log"];

                    //master log has activity, add its msg lines to end of existing activity
                    XmlNodeList listMsg = nodeActivity.SelectNodes(".//msg");
                    foreach (XmlNode nodeMsg in listMsg)
                    {
                        XmlNode nodeMsgImport = xmlMaster.ImportNode(nodeMsg, true);
                        nodeExistingLog.AppendChild(nodeMsgImport);
                    }
                }

                // After the first error is found, the remaining activities are merged without
                // being checked.
                if (!bErrors)
                    bErrors = containsErrors(nodeActivity);
            }

            return bErrors;
        }

    }
}
