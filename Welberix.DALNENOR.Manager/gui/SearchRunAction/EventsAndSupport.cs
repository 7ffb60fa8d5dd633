/*
 * Supports file actions run on search results. Two event-argument types carry per-file progress
 * and a per-computer final message, and two factories create copy or delete actions.
 * FileActionParms holds the copy/delete options and logon settings. It stores the options as a
 * small XML document with "1"/"0" flags, saved as an application history item by type number,
 * while the logon fields go only through InMemoryData. loadFromHistory reads back what
 * saveToHistory writes.
 */
using System;
using System.Text;
using System.Xml;

using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Manager.gui.SearchDefinition;
using Welberix.DALNENOR.Core.Client;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
    public class FileActionEventArgs:EventArgs
    {
        public DSFileAction.FileStatusRow FileStatus { get; private set; }
        public int TotalFiles { get; private set; }
        public int FilesCopied { get; private set; }

        /// <summary>
        /// The count of files done comes before the total, the reverse of the property order, so
        /// callers must pass e.g. (row, 3, 12) for three of twelve.
        /// </summary>
        public FileActionEventArgs(DSFileAction.FileStatusRow rowStatus, int nCopied, int nTotal)
        {
            FileStatus = rowStatus;
            TotalFiles = nTotal;
            FilesCopied = nCopied;
        }
    }

    public class FileActionFinishedEventArgs:EventArgs
    {
        public int SearchComputerId { get; private set; }
        public string FinalMessage { get; private set; }

        public FileActionFinishedEventArgs(int nSearchComputerId, string strFinalMessage)
        {
            SearchComputerId = nSearchComputerId;
            FinalMessage = strFinalMessage;
        }
    }

    public class FileActionParms
    {
        public bool AllComputers { get; set; }
        public bool AllFiles { get; set; }
        public string CopyTo { get; set; }
        public bool PreserveFolderHierarchy { get; set; }
        public bool DeleteFiles { get; set; }

        public string LogonUser { get; set; }
        public string LogonPassword { get; set; }
        public bool AuthenticateWithCurrentUser { get; set; }

        /// <summary>
        /// Only PreserveFolderHierarchy starts true; CopyTo and the logon strings stay null until
        /// set or loaded.
        /// </summary>
        public FileActionParms()
        {
            AllComputers = false;
            AllFiles = false;
            PreserveFolderHierarchy = true;
            DeleteFiles = false;
        }

        private string boolToString(bool bValue)
        {
            if (bValue)
                return "1";

            return "0";
        }

        /// <summary>
        /// Only the exact text "1" gives true; "true", " 1" or an empty element all read as false.
        /// </summary>
        private bool stringToBool(string strValue)
        {
            return (strValue == "1");
        }

        /// <summary>
        /// Expects a copyfile root with all five child elements, looked up by name so their order
        /// is free; a missing element makes the indexer return null and reading InnerText throws.
        /// Logon fields are left untouched here.
        /// </summary>
        public void loadXml(string strXml)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(strXml);

            XmlNode xmlRoot = xml["copyfile"];
            CopyTo = xmlRoot["copyto"].InnerText;
            AllComputers = stringToBool(xmlRoot["allcomputers"].InnerText);
            AllFiles = stringToBool(xmlRoot["allfiles"].InnerText);
            PreserveFolderHierarchy = stringToBool(xmlRoot["preservefolderstructure"].InnerText);
            DeleteFiles = stringToBool(xmlRoot["deletefiles"].InnerText);
        }

        public string saveXml()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter xml = XmlWriter.Create(sb);

            xml.WriteStartDocument();
            xml.WriteStartElement("copyfile");

            xml.WriteElementString("allcomputers", boolToString(AllComputers));
            xml.WriteElementString("allfiles", boolToString(AllFiles));
            xml.WriteElementString("preservefolderstructure", boolToString(PreserveFolderHierarchy));
            xml.WriteElementString("deletefiles", boolToString(DeleteFiles));
            
            xml.WriteStartElement("copyto");
            // The target path goes in CDATA so its characters need no escaping; loadXml reads it
            // back through InnerText.
            xml.WriteCData(CopyTo);
            xml.WriteEndElement();

            xml.WriteEndElement();
            xml.WriteEndDocument();

            xml.Flush();

            return sb.ToString();
        }

        public void loadFromHistory(int nHistoryType, string strDefaultUserNm)
        {
            ApplicationHistoryData dataHistory = new ApplicationHistoryData();
            string strHistory = dataHistory.getHistoryItem(nHistoryType);
            // An empty history item skips parsing, so the constructor defaults remain.
            if (strHistory.Length > 0)
            {
                loadXml(strHistory);
            }

            bool bUseLogin = false;
            string strLogonUser = "";
            string strLogonPassword = "";

            // With no remembered login, the default user name decides the mode: a non-empty name
            // means an explicit login with an empty password, while an empty name means
            // authenticating as the current user.
            if (!InMemoryData.getLastSearchLogin(out bUseLogin, out strLogonUser, out strLogonPassword))
            {
                strLogonUser = strDefaultUserNm;
                bUseLogin = (strLogonUser.Length > 0);
            }

            AuthenticateWithCurrentUser = !bUseLogin;
            LogonUser = strLogonUser;
            LogonPassword = strLogonPassword;
        }

        public void saveToHistory(int nHistoryType)
        {
            ApplicationHistoryData dataHistory = new ApplicationHistoryData();
            dataHistory.updateHistoryItem(nHistoryType, saveXml());

            // The authentication flag is inverted back into a use-login flag, mirroring how
            // loadFromHistory derives AuthenticateWithCurrentUser.
            InMemoryData.setSearchRunLogin(-1, !AuthenticateWithCurrentUser, LogonUser, LogonPassword);
        }
    }

    /// <summary>
    /// Each call returns a new action object, so actions share no state through the factory.
    /// </summary>
    public class CopyFileActionFactory : IFileActionFactory
    {
        public FileAction newFileAction()
        {
            return new CopyFileAction();
        }
    }

    public class DeleteFileActionFactory : IFileActionFactory
    {
        public FileAction newFileAction()
        {
            return new DeleteFileAction();
        }
    }

}
