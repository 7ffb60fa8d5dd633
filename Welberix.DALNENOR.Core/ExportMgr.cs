/*
 * Writes search results as XML to a stream, a search root carrying the run's attributes, computer
 * elements, and each file's stored XML fragment embedded raw, then converts that XML into the
 * chosen export format. Each export method follows the same order on one shared writer:
 * createDocument, a computer header, its files, endComputer, endDocument; elements are closed only
 * by those end calls, so skipping one leaves the nesting wrong. formatExportXml takes the finished
 * XML stream and either copies it or applies the ExportFormat stylesheet and parameters.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Text;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Core
{
    public class ExportMgr
    {

        /// <summary>
        /// Created once per ExportMgr and reused by every export call on that instance.
        /// </summary>
        SearchComputerData dataComputer = new SearchComputerData();
        SearchComputerFileData dataFile = new SearchComputerFileData();

        #region Private Functions

        /// <summary>
        /// A DBNull value still writes the attribute, as an empty string, so every attribute is
        /// always present. DateTime uses the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss, no time
        /// zone); other types use their ToString.
        /// </summary>
        private void writeAttribute(XmlWriter writeXml, string strAttr, DataRow row, string strColName)
        {
            string strValue = "";
            if (row[strColName] != System.DBNull.Value)
            {
                Type type = row.Table.Columns[strColName].DataType;
                if (type == System.Type.GetType("System.DateTime"))
                {
                    strValue = ((DateTime)row[strColName]).ToString("s");
                }
                else
                    strValue = row[strColName].ToString();
            }
            writeXml.WriteAttributeString(strAttr, strValue);
        }

        /// <summary>
        /// Returns the writer with the search element still open; the caller must finish with
        /// endDocument. The run row is read at index 0, so an unknown run id throws.
        /// </summary>
        private XmlWriter createDocument(int nSearchRunId, Stream streamOut)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);

            XmlWriter writeXml = XmlWriter.Create(streamOut, settings);

            // The declaration is written directly as a processing instruction, so its text is
            // exactly what is given here.
            writeXml.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
            // The root declares Constant.FileLocatorRemoteURI as the default namespace, which the
            // embedded file fragments inherit once stripNamespaceInfo removes their own prefix.
            writeXml.WriteStartElement("search", Constant.FileLocatorRemoteURI);

            SearchRunData searchrundata = new SearchRunData();
            DSSearchRun.SearchRunDataTable tableSearchRun = searchrundata.getSearchRun(nSearchRunId);

            writeAttribute(writeXml, "startdt", tableSearchRun[0], "SearchRunStartDt");
            writeAttribute(writeXml, "enddt", tableSearchRun[0], "SearchRunEndDt");
            writeAttribute(writeXml, "statuscd", tableSearchRun[0], "SearchRunStatusCd");

            return writeXml;
        }

        private void endDocument(XmlWriter writeXml)
        {
            // The writer is flushed but not closed, so streamOut stays open and can be rewound and
            // handed to formatExportXml.
            writeXml.WriteEndElement(); //search      
            writeXml.WriteEndDocument();
            writeXml.Flush();
        }

        private void endComputer(XmlWriter writeXml)
        {
            writeXml.WriteEndElement(); //computer
        }

        /// <summary>
        /// Opens a computer element without closing it; callers add files and then call
        /// endComputer.
        /// </summary>
        private void addComputerHeaderToXml(DSSearchComputer.SearchComputerRow rowComputer, XmlWriter writeXml)
        {
            writeXml.WriteStartElement("computer");
            writeAttribute(writeXml, "name", rowComputer, "SearchComputerNm");
            writeAttribute(writeXml, "ip", rowComputer, "SearchComputerIPAddressDs");
            writeAttribute(writeXml, "totalfilecount", rowComputer, "SearchComputerTotalFileCountNr");
            writeAttribute(writeXml, "totalhitcount", rowComputer, "SearchComputerTotalFileHitNr");
            writeAttribute(writeXml, "totalfilesize", rowComputer, "SearchComputerTotalFileSizeNr");
            writeAttribute(writeXml, "errorsinlog", rowComputer, "SearchComputerLogHasErrorsIn");
            writeAttribute(writeXml, "lastprogressdt", rowComputer, "SearchComputerProgressDt");
            writeAttribute(writeXml, "statuscd", rowComputer, "SearchComputerStatusCd");
            writeAttribute(writeXml, "progress", rowComputer, "SearchComputerDs");
        }

        private void addComputerToXml(DSSearchComputer.SearchComputerRow rowComputer, XmlWriter writeXml)
        {
            addComputerHeaderToXml(rowComputer, writeXml);

            // Rows are walked one at a time, each row being passed back to fetch the next, until
            // null.
            DSSearchComputerFile.SearchComputerFileRow fileRow = dataFile.getFirstSearchComputerFile(rowComputer.SearchComputerId);
            while (fileRow != null)
            {
                addComputerFileToXml(fileRow, writeXml);
                fileRow = dataFile.getNextSearchComputerFile(fileRow);
            }

            endComputer(writeXml);
        }

        //wipe out prefix namespace mapping, since the document already has a default namespace, 
        //and overriding the prefix later generates illegal XML
        private string stripNamespaceInfo(string strXML)
        {
            // Every "rslt:" substring is removed, including any that appear in text content, not
            // only in element names.
            string strResult = strXML.Replace("rslt:", "");
            strResult = strResult.Replace("xmlns:rslt=\"http://www.filelocator.example/FileLocator_16Aug2005\"", "");

            //strip null bytes, which are not valid in XML
            strResult = strResult.Replace("\0", "");

            return strResult;
        }

        /// <summary>
        /// An unknown id gives an empty table, and the index 0 access throws.
        /// </summary>
        private void addComputerFileToXml(int nComputerFileId, XmlWriter writeXml)
        {
            DSSearchComputerFile.SearchComputerFileDataTable tableFile = dataFile.getSearchComputerFile(nComputerFileId);
            addComputerFileToXml(tableFile[0], writeXml);
        }

        private void addComputerFileToXml(DSSearchComputerFile.SearchComputerFileRow rowFile, XmlWriter writeXml)
        {
            string strFileData = stripNamespaceInfo(rowFile.SearchComputerFileDataDs);

            //make sure the file data is valid XML (it isn't if it has bogus chars).
            using (Stream ms = new MemoryStream())
            {
                // Writing into a throwaway writer first makes characters not allowed in XML throw
                // before anything reaches the real document, so one bad file is reported and skipped
                // instead of corrupting the export.
                using (XmlWriter xw = XmlWriter.Create(ms))
                {
                    try
                    {
                        xw.WriteRaw(strFileData);

                        // Reached only after the probe write above succeeded; the CRLF separates
                        // consecutive fragments. On failure the catch reports the file and the
                        // export continues without it.
                        writeXml.WriteRaw(strFileData);
                        writeXml.WriteRaw("\r\n");
                    }
                    catch (Exception e)
                    {
                        ErrorMgr.reportException("Writing file data to XML", e, string.Format("File: {0} - {1}{2}", rowFile.SearchComputerFileId, rowFile.SearchComputerFilePathNm, rowFile.SearchComputerFileNm));
                    }
                }
            }
        }

        #endregion Private Functions

        #region Public Functions

        /// <summary>
        /// strStatusFilter is a DataTable.Select expression; an empty string selects every computer
        /// of the run.
        /// </summary>
        public void exportSearchRun(int nComputerRunId, Stream streamOut, string strStatusFilter)
        {
            XmlWriter writeXml = createDocument(nComputerRunId, streamOut);

            DSSearchComputer.SearchComputerDataTable tableComputer = dataComputer.getSearchComputerByRunId(nComputerRunId);

            DataRow[] rows = tableComputer.Select(strStatusFilter);
            foreach (DataRow row in rows)
            {
                var rowComputer = (DSSearchComputer.SearchComputerRow)row;        
                addComputerToXml(rowComputer, writeXml);
            }

            endDocument(writeXml);
        }

        /// <summary>
        /// The computer's own SearchRunId supplies the run attributes for the root element.
        /// </summary>
        public void exportComputer(int nComputerId, Stream streamOut)
        {
            DSSearchComputer.SearchComputerDataTable tableComputer = dataComputer.getSearchComputer(nComputerId);

            XmlWriter writeXml = createDocument(tableComputer[0].SearchRunId, streamOut);

            addComputerToXml(tableComputer[0], writeXml);

            endDocument(writeXml);
        }

        /// <summary>
        /// Writes only the listed files, in array order, under one computer header; a repeated id
        /// is written twice.
        /// </summary>
        public void exportFileList(int nComputerId, int[] listComputerFileIds, Stream streamOut)
        {
            DSSearchComputer.SearchComputerDataTable tableComputer = dataComputer.getSearchComputer(nComputerId);

            XmlWriter writeXml = createDocument(tableComputer[0].SearchRunId, streamOut);

            addComputerHeaderToXml(tableComputer[0], writeXml);

            foreach (int nComputerFileId in listComputerFileIds)
                addComputerFileToXml(nComputerFileId, writeXml);

            endComputer(writeXml);
            endDocument(writeXml);
        }

        /// <summary>
        /// Standard XML output is copied without change; every other choice, including custom
        /// stylesheets, goes through XSLT.
        /// </summary>
        public void formatExportXml(Stream streamXml, Stream streamOutput, ExportFormat format)
        {
            if (format.StandardFormat == true && format.FormatType == ExportFormatType.XML)
            {
                FileMgr.copyStream(streamXml, streamOutput, true);
            }
            else
            {
                XmlReader readXml = XmlReader.Create(streamXml);
                XslCompiledTransform xslt = format.getTransform();

                //transform to text
                TextWriter wrTxt = new StreamWriter(streamOutput, new UTF8Encoding(false));
                xslt.Transform(readXml, format.getArgList(), wrTxt);
            }
        }

        #endregion Public Functions
    }
}
