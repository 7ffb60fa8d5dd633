using System;
using System.Xml;
using System.Text;
using System.Net.Sockets;
using System.IO;

using Welberix.Agent.Common;
using Welberix.Search.Core;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using static Welberix.DALNENOR.Data.DSSearchComputer;
using static Welberix.DALNENOR.Data.DSSearchRun;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Crypto;
using Welberix.Network;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Command that starts a search on a client computer.
    /// </summary>
    class CmdStartSearch : ISearchComputerCmd
    {
        /// <summary>
        /// Status code of a request that is being sent.
        /// </summary>
        private const int PendingSent = SearchComputerStatus.Starting;

        /// <summary>
        /// Status code of a search computer that failed processing.
        /// </summary>
        private const int ProcessError = SearchComputerStatus.Error;

        /// <summary>
        /// Computer data type holding the public key.
        /// </summary>
        private const int ComputerDataPubKey = SearchComputerDataType.CryptoKey;

        /// <summary>
        /// Computer data type holding the root directory.
        /// </summary>
        private const int ComputerDataRootDir = SearchComputerDataType.LookIn;

        /// <summary>
        /// Search run whose criteria XML is sent to each computer.
        /// </summary>
        SearchRunRow m_rowRun = null;
        Transport m_transport = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CmdStartSearch(SearchRunRow rowRun)
        {
            m_rowRun = rowRun;
        }

        public string getCmdName()
        {
            return "Start search";
        }

        /// <summary>
        /// Initialize command.
        /// </summary>
        public void init(Transport transport, SearchComputerRow rowResult)
        {
            m_transport = transport;

            // Marks the row as pending before the request goes out; the wrapper then saves it.
            rowResult.SearchComputerProgressDt = DateTime.Now;
            rowResult.SearchComputerDs = "Sending request...";
            rowResult.SearchComputerStatusCd = PendingSent;
        }

        /// <summary>
        /// Always starts a session and never ends it, so later commands can follow on the same
        /// connection.
        /// </summary>
        public bool isLastCmdInSession()
        {
            return false;
        }

        public bool isFirstCmdInSession()
        {
            return true;
        }

        /// <summary>
        /// Returns the command string that starts the search on the client computer.
        /// </summary>
        public string getCmdString(SearchComputerRow rowResult)
        {
            // Load the criteria XML.
            string strXMLCriteria = m_rowRun.SearchRunCriteriaDs;
            
            // Create the search and alter the rootDir.
            SearchCriteria search = new SearchCriteria();
            // The computer's stored root directory, when present, replaces LookIn from the run's
            // criteria.
            search.LoadXML(strXMLCriteria, true);

            SearchComputerData dataComputer = new SearchComputerData();
            byte[] dataRootDir = dataComputer.getComputerData(rowResult.SearchComputerId, ComputerDataRootDir);
            if (dataRootDir != null)
            {
                string strRootDir = Encoding.UTF8.GetString(dataRootDir);
                search.LookIn = strRootDir;
            }

            // Transports that transform criteria may change the search before it is serialized.
            if (m_transport is ITransformingTransport)
                ((ITransformingTransport) m_transport).prepareSearchCriteria(search);

            strXMLCriteria = search.SaveXML();

            // Convert the xml from string format to byte array format.
            byte[] dataSearchXML = Encoding.UTF8.GetBytes(strXMLCriteria);

            // The command is addressed by the computer's GUID with the "start" action.
            string strCmd = CmdHelper.buildSearchXML(rowResult.SearchComputerGUIDDs, "start", dataSearchXML);

            return strCmd;
        }

        /// <summary>
        /// Update field values in the result object to reflect the reponse, if any
        /// was received.
        /// </summary>
        /// <param name="response">Response received from the client computer.</param>
        public void processResponse(CmdResponse response, SearchComputerRow rowResult, UpdateMgr mgrUpd)
        {
            // Expects a response element with search/status and host/computernm children; a
            // missing element throws a NullReferenceException, which the wrapper records as an
            // error.
            StreamReader sr = new StreamReader(response.getDataStream());

            XmlDocument docResponse = new XmlDocument();
            docResponse.LoadXml(sr.ReadToEnd());
            string strStatus = docResponse["response"]["search"]["status"].InnerText;
            string strComputerNm = docResponse["response"]["host"]["computernm"].InnerText;

            // The client's status text is mapped to a local status code.
            rowResult.SearchComputerStatusCd = SearchComputerStatus.decodeClientStatus(strStatus);

            // An empty name keeps the name already in the row.
            if (strComputerNm.Length > 0)
                rowResult.SearchComputerNm = strComputerNm;

            // Note, we got a response so the computer is responsive.
            rowResult.SearchComputerResponsiveIn = "1";

            // Only a running search leads to a key exchange; any other status is recorded as a
            // failure to start.
            if (SearchComputerStatus.isRunningStatus(rowResult.SearchComputerStatusCd))
            {
                rowResult.SearchComputerDs = "Search started...";

                if (m_transport.UsesEncryption)
                {
                    // When encryption is used, a running response must carry a base64 key
                    // encrypted with this side's public key.
                    XmlNode nodeKey = docResponse["response"]["search"]["key"];
                    string strKey = nodeKey.InnerText;

                    byte[] dataKeyXMLEncrypt = Convert.FromBase64String(strKey);

                    using (CRSACryptography crypto = new CRSACryptography())
                    {
                        crypto.SetPrivateKey(m_transport.getCmdSecurity().getPrivateKey());

                        MemoryStream msEncrypted = new MemoryStream(dataKeyXMLEncrypt);
                        MemoryStream msDecrypted = new MemoryStream();

                        // The decrypted key is saved as this computer's public key, and
                        // processResponse later uses it to decrypt responses.
                        if (crypto.Decrypt(msEncrypted, dataKeyXMLEncrypt.Length, msDecrypted))
                        {
                            SearchComputerData dataComputer = new SearchComputerData();
                            dataComputer.setComputerData(rowResult.SearchComputerId,
                                ComputerDataPubKey, msDecrypted.ToArray(), mgrUpd);
                        }
                        else
                        {
                            // A key that does not decrypt overrides the running status with the
                            // error status.
                            rowResult.SearchComputerStatusCd = ProcessError;
                            rowResult.SearchComputerDs = "Invalid communication key";
                        }
                    }
                }
            }
            else
            {
                rowResult.SearchComputerDs = "Failed to start search";
            }

            // The master log is processed for every response, whether the search started or not.
            string strMasterlog = docResponse["response"]["search"]["masterlog"].OuterXml;
            LogMgr.processLog(strMasterlog, rowResult, mgrUpd);
        }
    }
}
