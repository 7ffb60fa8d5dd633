/*
 * Holds the user's export options, saves them to and loads them from an XML string kept in
 * application history, and turns them into an XSLT stylesheet and parameter list for
 * ExportMgr.formatExportXml. The constructor sets defaults; loadFromHistory overwrites them when a
 * saved entry exists; SanityCheck then widens or clears options that the current selection cannot
 * support. getFormatExtension, getTransform and getArgList each switch on StandardFormat and
 * FormatType, so a new format type must be added to every switch.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Text;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Data.Manage;

namespace Welberix.DALNENOR.Core
{
    public class ExportFormat
    {
        #region Properties

        /// <summary>
        /// Saved as its integer value, so changing the numeric values of ExportFormatType changes
        /// how saved history is read back.
        /// </summary>
        public ExportFormatType FormatType { get; set; }
        public bool IncludeContents { get; set; }
        public bool IncludeSurrounding { get; set; }
        public bool IncludeComputer { get; set; }
        public bool IncludeFileName { get; set; }
        public bool ExportAllComputers { get; set; }
        public bool ExportAllFiles { get; set; }
        public bool ExportToClipboard { get; set; }
        public bool OverwriteFile { get; set; }
        public bool StandardFormat { get; set; }
        /// <summary>
        /// ComputerSelected, FileSelected and ContentSearch are not part of the saved XML; the
        /// caller sets them each time and SanityCheck reads them.
        /// </summary>
        public bool ComputerSelected { get; set; }
        public bool FileSelected { get; set; }
        public bool ContentSearch { get; set; }
        /// <summary>
        /// ExportFile and CustomTransform stay null until set or loaded from XML.
        /// </summary>
        public string ExportFile { get; set; }
        /// <summary>
        /// Used only when StandardFormat is false; getTransform passes it to XmlDocument.Load as a
        /// file path or URI.
        /// </summary>
        public string CustomTransform { get; set; }

        #endregion Properties

        #region Private Functions

        private string boolToString(bool bValue)
        {
            // The same "1"/"0" encoding is used in the history XML and in the stylesheet
            // parameters.
            return bValue ? "1" : "0";
        }
        private bool stringToBool(string strValue)
        {
            // Only the exact string "1" gives true; "true", " 1" or an empty string all read as
            // false.
            return strValue == "1" ? true : false;
        }

        #endregion Private Functions

        #region Public Functions

        /// <summary>
        /// Defaults describe a plain text export of every computer and file to the clipboard, with
        /// surrounding text off.
        /// </summary>
        public ExportFormat()
        {
            ExportToClipboard = true;
            OverwriteFile = true;
            StandardFormat = true;
            FormatType = ExportFormatType.Text;
            ExportAllComputers = true;
            ExportAllFiles = true;
            IncludeContents = true;
            IncludeComputer = true;
            IncludeFileName = true;
            IncludeSurrounding = false;
            ComputerSelected = false;
            FileSelected = false;
            ContentSearch = false;
        }

        public void loadFromHistory()
        {
            ApplicationHistoryData data = new ApplicationHistoryData();
            string strValue = data.getHistoryItem(Constant.ExportFormatHistory);

            // An empty history value means nothing was saved, so the constructor defaults remain.
            if (strValue.Length > 0)
                loadXml(strValue);
        }

        public void saveToHistory()
        {
            ApplicationHistoryData data = new ApplicationHistoryData();
            data.updateHistoryItem(Constant.ExportFormatHistory, saveXml());
        }

        /// <summary>
        /// The input must hold all twelve child elements that saveXml writes; properties are set in
        /// order, so a missing element throws after the earlier ones have already been overwritten.
        /// </summary>
        public void loadXml(string strXml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(strXml);
            XmlNode node = xmlDoc["exportformat"];

            // int.Parse throws on non-numeric text; the parsed number is cast without checking
            // that it names a defined format.
            FormatType = (ExportFormatType)int.Parse(node["formattype"].InnerText);
            IncludeContents = stringToBool(node["showcontents"].InnerText);
            IncludeSurrounding = stringToBool(node["showsurrounding"].InnerText);
            IncludeComputer = stringToBool(node["showcomputer"].InnerText);
            IncludeFileName = stringToBool(node["showfile"].InnerText);
            ExportAllComputers = stringToBool(node["exportallcomputers"].InnerText);
            ExportAllFiles = stringToBool(node["exportallfiles"].InnerText);
            ExportToClipboard = stringToBool(node["exporttoclipboard"].InnerText);
            OverwriteFile = stringToBool(node["overwritefile"].InnerText);
            StandardFormat = stringToBool(node["standardformat"].InnerText);
            ExportFile = node["exportfile"].InnerText;
            CustomTransform = node["customtransform"].InnerText;
        }

        /// <summary>
        /// Element names must stay identical to the ones read in loadXml, or saved history will not
        /// load back.
        /// </summary>
        public string saveXml()
        {
            StringBuilder strXml = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(strXml);
            writer.WriteStartDocument();
            writer.WriteStartElement("exportformat");

            writer.WriteElementString("formattype", ((int)FormatType).ToString());
            writer.WriteElementString("showcontents", boolToString(IncludeContents));
            writer.WriteElementString("showsurrounding", boolToString(IncludeSurrounding));
            writer.WriteElementString("showcomputer", boolToString(IncludeComputer));
            writer.WriteElementString("showfile", boolToString(IncludeFileName));
            writer.WriteElementString("exportallcomputers", boolToString(ExportAllComputers));
            writer.WriteElementString("exportallfiles", boolToString(ExportAllFiles));
            writer.WriteElementString("exporttoclipboard", boolToString(ExportToClipboard));
            writer.WriteElementString("overwritefile", boolToString(OverwriteFile));
            writer.WriteElementString("standardformat", boolToString(StandardFormat));

            // The path and stylesheet are written as CDATA so characters such as & or < in them
            // need no escaping.
            writer.WriteStartElement("exportfile");
            writer.WriteCData(ExportFile);
            writer.WriteEndElement();

            writer.WriteStartElement("customtransform");
            writer.WriteCData(CustomTransform);
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flush pushes the writer's buffered output into strXml; without it the returned
            // string can be incomplete.
            writer.Flush();

            return strXml.ToString();
        }

        /// <summary>
        /// Custom stylesheets always give "txt" whatever FormatType is; for standard formats, CSV
        /// gives "csv" and both Text and TabSeparated give "txt".
        /// </summary>
        public string getFormatExtension()
        {
            if (StandardFormat == true)
            {
                switch (FormatType)
                {
                    case ExportFormatType.CSV:
                        return "csv";
                    case ExportFormatType.Text:
                        return "txt";
                    case ExportFormatType.TabSeparated:
                        return "txt";
                    case ExportFormatType.HTML:
                        return "html";
                    case ExportFormatType.XML:
                        return "xml";
                    default:
                        throw new Exception("Unexpected format type");
                }
            }
            else
                return "txt";
        }

        public XslCompiledTransform getTransform()
        {
            XmlDocument xmlXslt = new XmlDocument();

            // Text, CSV and tab output share one separator stylesheet and differ only in the
            // parameters from getArgList. XML has no stylesheet here and throws;
            // formatExportXml copies XML without transforming it.
            if (StandardFormat == true)
            {
                string stylesheet = "";

                switch (FormatType)
                {
                    case ExportFormatType.CSV:
                        stylesheet = Transforms.SeparatorTransform;
                        break;
                    case ExportFormatType.Text:
                        stylesheet = Transforms.SeparatorTransform;
                        break;
                    case ExportFormatType.TabSeparated:
                        stylesheet = Transforms.SeparatorTransform;
                        break;
                    case ExportFormatType.HTML:
                        stylesheet = Transforms.HTMLTransform;
                        break;
                    default:
                        throw new Exception("Unexpected format type");
                }

                xmlXslt.LoadXml(stylesheet);
            }
            else
            {
                // A missing or malformed custom stylesheet throws here, before any output is
                // written.
                xmlXslt.Load(this.CustomTransform);
            }

            // The stylesheet is compiled anew on every call.
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xmlXslt);

            return xslt;
        }

        /// <summary>
        /// The stylesheet receives flags as "1"/"0" strings. HTML and XML get no separator or
        /// separatepath parameter.
        /// </summary>
        public XsltArgumentList getArgList()
        {
            XsltArgumentList xslArgList = new XsltArgumentList();
            xslArgList.AddParam("showcontents", "", boolToString(IncludeContents));
            xslArgList.AddParam("showsurrounding", "", boolToString(IncludeSurrounding));
            xslArgList.AddParam("showcomputer", "", boolToString(IncludeComputer));
            xslArgList.AddParam("showfile", "", boolToString(IncludeFileName));

            // Custom stylesheets receive these parameters as well, chosen by FormatType. Example:
            // TabSeparated adds separator "\t" and separatepath "1", while Text adds a single
            // space and "0".
            switch (FormatType)
            {
                case ExportFormatType.CSV:
                    xslArgList.AddParam("separator", "", ",");
                    xslArgList.AddParam("separatepath", "", boolToString(true));
                    break;
                case ExportFormatType.Text:
                    xslArgList.AddParam("separator", "", " ");
                    xslArgList.AddParam("separatepath", "", boolToString(false));
                    break;
                case ExportFormatType.TabSeparated:
                    xslArgList.AddParam("separator", "", "\t");
                    xslArgList.AddParam("separatepath", "", boolToString(true));
                    break;
            }

            return xslArgList;
        }

        /// <summary>
        /// Example: with ComputerSelected false, both ExportAll flags become true whatever
        /// FileSelected says; with a computer selected but no file, only ExportAllFiles is forced.
        /// Without a content search, contents and surrounding text are switched off.
        /// </summary>
        public void SanityCheck()
        {
            if (ComputerSelected == false)
            {
                ExportAllComputers = true;
                ExportAllFiles = true;
            }
            else if (FileSelected == false)
                ExportAllFiles = true;

            if (ContentSearch == false)
            {
                IncludeContents = false;
                IncludeSurrounding = false;
            }
        }

        #endregion Public Functions
    }
}
