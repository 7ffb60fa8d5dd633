using System;
using System.Text;
using System.Xml;

using Welberix.Agent.Common;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using Welberix.Network;
using static Welberix.DALNENOR.Data.DSSearchComputer;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Command that asks a client computer how far its search has got.
    /// </summary>
    class CmdGetProgress : ISearchComputerCmd
    {
        /// <summary>
        /// When true, the client sends the files found since its last reply with each reply.
        /// </summary>
        private bool m_bResultsToStream = false;

        public CmdGetProgress(bool bResultsToStream)
        {
            m_bResultsToStream = bResultsToStream;
        }

        public string getCmdName()
        {
            return "Get progress";
        }

        public void init(Transport transport, SearchComputerRow rowResult)
        {
            rowResult.SearchComputerProgressDt = DateTime.Now;
            rowResult.SearchComputerDs = "Requesting progress...";
            rowResult.SearchComputerStatusCd = SearchComputerStatus.WaitingForProgress;
        }

        public bool isFirstCmdInSession()
        {
            return false;
        }

        public bool isLastCmdInSession()
        {
            return false;
        }

        public string getCmdString(SearchComputerRow rowResult)
        {
            string strData = string.Format("<progress streamresults=\"{0}\"/>", m_bResultsToStream ? 1 : 0);
            return CmdHelper.buildSearchXML(rowResult.SearchComputerGUIDDs, "progress", Encoding.UTF8.GetBytes(strData));
        }

        public void processResponse(CmdResponse response, SearchComputerRow rowResult, UpdateMgr mgrUpd)
        {
            readSearchResponse(response, rowResult, mgrUpd, m_bResultsToStream, false);
            if (m_bResultsToStream && rowResult.SearchComputerStatusCd == SearchComputerStatus.Running)
                rowResult.SearchComputerStatusCd = SearchComputerStatus.Running_RetrievingResults;
        }

        /// <summary>
        /// Reads a progress or results reply into the row: status, counters, the found files when
        /// bSaveFiles (each a SearchComputerFile row holding its XML), then the master log. With
        /// bFinal a finished search becomes Finished.
        /// </summary>
        internal static void readSearchResponse(CmdResponse response, SearchComputerRow rowResult, UpdateMgr mgrUpd, bool bSaveFiles, bool bFinal)
        {
            DSSearchComputerFile.SearchComputerFileDataTable tableFiles = new DSSearchComputerFile.SearchComputerFileDataTable();
            string strStatus = null;
            string strProgress = null;

            using (XmlReader xmlRead = XmlReader.Create(response.getDataStream()))
            {
                xmlRead.MoveToContent();
                // The master log comes last in the search element.
                while (!xmlRead.EOF && !(xmlRead.NodeType == XmlNodeType.Element && xmlRead.Name == "masterlog"))
                {
                    if (xmlRead.NodeType != XmlNodeType.Element)
                        xmlRead.Read();
                    else if (xmlRead.Name == "status")
                        strStatus = xmlRead.ReadElementContentAsString();
                    else if (xmlRead.Name == "progress")
                    {
                        rowResult["SearchComputerProgressCurrentNr"] = XmlConvert.ToInt32(xmlRead.GetAttribute("current"));
                        rowResult["SearchComputerProgressTotalNr"] = XmlConvert.ToInt32(xmlRead.GetAttribute("total"));
                        rowResult.SearchComputerTotalFileCountNr = XmlConvert.ToInt32(xmlRead.GetAttribute("files"));
                        rowResult.SearchComputerTotalFileHitNr = XmlConvert.ToInt32(xmlRead.GetAttribute("hits"));
                        rowResult.SearchComputerTotalFileSizeNr = XmlConvert.ToInt64(xmlRead.GetAttribute("size"));
                        strProgress = xmlRead.ReadElementContentAsString();
                    }
                    else if (bSaveFiles && xmlRead.LocalName == "file" && xmlRead.NamespaceURI == Constant.FileLocatorRemoteURI)
                    {
                        DSSearchComputerFile.SearchComputerFileRow rowFile = tableFiles.NewSearchComputerFileRow();
                        rowFile.SearchComputerId = rowResult.SearchComputerId;
                        rowFile.SearchComputerFileNm = xmlRead.GetAttribute("name");
                        rowFile.SearchComputerFilePathNm = xmlRead.GetAttribute("path");
                        rowFile.SearchComputerFileTypeDs = xmlRead.GetAttribute("type");
                        rowFile.SearchComputerFileFolderIn = xmlRead.GetAttribute("folder");
                        rowFile.SearchComputerFileSizeNr = XmlConvert.ToInt64(xmlRead.GetAttribute("size"));
                        rowFile.SearchComputerFileModifiedDt = XmlConvert.ToDateTime(xmlRead.GetAttribute("modified"), XmlDateTimeSerializationMode.Unspecified);
                        rowFile.SearchComputerFileHitCountNr = XmlConvert.ToInt32(xmlRead.GetAttribute("hits"));
                        rowFile.SearchComputerFileDataDs = xmlRead.ReadOuterXml();
                        tableFiles.AddSearchComputerFileRow(rowFile);
                    }
                    else
                        xmlRead.Read();
                }
                if (xmlRead.EOF)
                    throw new Exception("No masterlog entry found");

                rowResult.SearchComputerStatusCd = SearchComputerStatus.decodeClientStatus(strStatus);
                rowResult.SearchComputerResponsiveIn = "1";
                if (bFinal && rowResult.SearchComputerStatusCd == SearchComputerStatus.ResultsReady)
                {
                    // The client reports finished; with its results stored the search is over.
                    rowResult.SearchComputerStatusCd = SearchComputerStatus.Finished;
                    strProgress = "Search finished: " + strProgress;
                }
                rowResult.SearchComputerDs = (strProgress != null ? strProgress : "Search " + strStatus);

                if (tableFiles.Rows.Count > 0)
                    new SearchComputerFileData().update(tableFiles, mgrUpd);

                // Ds is set first, as the log may add to it.
                LogMgr.processLog(xmlRead.ReadOuterXml(), rowResult, mgrUpd);
            }
        }
    }
}
