/*
 * Creates one search run and queues every computer it must visit. init stores the login, transport
 * and resolved targets, writes a new run row and returns its id. startSearch, which needs init to
 * have run first, records the login in InMemoryData and rewrites the run's criteria by expanding
 * "=file" references into inline lists. It then turns each active target into SearchComputer rows,
 * one per distinct host name, with failures in one target logged through ErrorMgr. Finally it
 * marks the run Running, saves it and sets the event from EventMgr.getNewSearchStartedEvent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Data;
using System.Text.RegularExpressions;
using System.IO;

using Welberix.DALNENOR.Data;
using static Welberix.DALNENOR.Data.DSSearchComputer;
using static Welberix.DALNENOR.Data.DSSearchTarget;
using static Welberix.DALNENOR.Data.DSSearchRun;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.Search.Core;
using Welberix.DALNENOR.Shared;
using Welberix.Network;

namespace Welberix.DALNENOR.Core.Client
{
    class StartSearchThread
    {
        /// <summary>
        /// Login details copied in by init. startSearch hands them to InMemoryData under the run
        /// id.
        /// </summary>
        public bool m_bUseLogin = false;
        public string m_strUser = null;
        public string m_strPassword = null;

        /// <summary>
        /// m_rowRun is the first row of m_tableRun. Both are set by init and written back at the
        /// end of startSearch with status Running and the rewritten criteria.
        /// </summary>
        private SearchRunRow m_rowRun = null;
        private SearchRunDataTable m_tableRun = null;
        private ResolvedTargetDataTable m_tableTarget = null;
        /// <summary>
        /// Built afresh in startSearch, filled by the prepareSearchOn methods and set to null once
        /// saved. prepareSearchOnHost also checks it to skip host names already queued.
        /// </summary>
        private SearchComputerDataTable m_tableSearchComputer = null;
        /// <summary>
        /// Parsed in prepareForSearch. Its LookInExprType is passed along when per-target look-in
        /// lists are expanded.
        /// </summary>
        private SearchCriteria m_criteria = null;
        private SearchRunData m_dataRun = new SearchRunData();
        private SearchComputerData m_dataComputer = new SearchComputerData();
        private IPMgr m_mgrIP = new IPMgr();
        /// <summary>
        /// Only a starting value: init overwrites it with the search's transport type.
        /// </summary>
        private int m_nTransportTypeCd = (int)TransportType.AutoPipeService;

        public StartSearchThread()
        {
        }

        /// <summary>
        /// Loads the search by id, takes its criteria and transport type, fetches its active
        /// resolved targets, then delegates to the other overload. The search must exist, because
        /// the first row of the result is taken without a check.
        /// </summary>
        public int init( int nSearchId, int nSearchRunTypeCd, bool bUseLogin, string strUser, string strPassword )
        {
            SearchData dataSearch = new SearchData();
            DSSearch.SearchDataTable tableSearch = dataSearch.getSearch( nSearchId );
            DSSearch.SearchRow rowSearch = tableSearch[0];

            SearchTargetData dataTarget = new SearchTargetData();
            int nTopLevelGroup = 0;
            ResolvedTargetDataTable tableTargets = dataTarget.getActiveTargetsForSearch( rowSearch.SearchId, out nTopLevelGroup );

            return init( nSearchId, rowSearch.SearchCriteriaDs, rowSearch.TransportTypeCd, nSearchRunTypeCd, tableTargets, bUseLogin, strUser, strPassword );
        }

        /// <summary>
        /// Stores the inputs and writes a new run row for the search. The returned SearchRunId is
        /// what startSearch later uses as the key for login data and computer rows.
        /// </summary>
        public int init( int nSearchId, string strCriteria, int nTransportTypeCd, int nSearchRunTypeCd, ResolvedTargetDataTable tableResolvedTarget, bool bUseLogin, string strUser, string strPassword )
        {
            m_bUseLogin = bUseLogin;
            m_strUser = strUser;
            m_strPassword = strPassword;

            m_nTransportTypeCd = nTransportTypeCd;
            m_tableTarget = tableResolvedTarget;

            m_tableRun = m_dataRun.addNewSearchRun( nSearchId, strCriteria, nSearchRunTypeCd, null );
            // From here on, the row used is read from the table that update returns, not the one
            // passed in.
            m_tableRun = m_dataRun.update( m_tableRun );
            m_rowRun = m_tableRun[0];
            return m_rowRun.SearchRunId;
        }

        public void startSearch()
        {
            // Done before any host is queued, so the credentials are available under the run id
            // and under -1 by the time computer rows exist.
            InMemoryData.setSearchRunLogin( m_rowRun.SearchRunId, m_bUseLogin, m_strUser, m_strPassword );

            // Rewrites the criteria in m_rowRun. The change reaches storage with the final
            // m_dataRun.update below.
            prepareForSearch( m_rowRun );

            m_tableSearchComputer = new SearchComputerDataTable();
            foreach( TargetRow rowTarget in m_tableTarget )
            {
                try
                {
                    if( rowTarget.TargetStatusCd != TargetStatus.Active )
                        continue;
                    string strOverrideLookIn = (string)rowTarget[ m_tableTarget.columnResolvedTargetLookInDs ];
                    switch( rowTarget.TargetTypeCd )
                    {
                        case TargetType.HostName:
                        {
                            //We don't need to look for child groups - we already resolved them into ignored types, except for external groups
                            int nParentTargetId = (int)rowTarget[ "TargetGroupId" ];
                            // A host whose parent is an external group is skipped here. The
                            // NetContainer or FileList branch for that group enumerates its
                            // members and queues them through addExternalGroupChild, which applies
                            // each member's own status and look-in.
                            TargetRow rowParent = m_tableTarget.FindByTargetId( nParentTargetId );

                            if( !TargetType.isTypeExternalGroup( rowParent.TargetTypeCd ) )
                                prepareSearchOnHost( rowTarget.TargetNm, m_rowRun.SearchRunId, m_nTransportTypeCd, strOverrideLookIn );
                        } break;
                        case TargetType.IPAddress:
                            prepareSearchOnHost( rowTarget.TargetNm, m_rowRun.SearchRunId, m_nTransportTypeCd, strOverrideLookIn );
                            break;
                        // Each address in the range is queued as its own host.
                        case TargetType.IPRange:
                            prepareSearchOnRange( rowTarget.TargetNm, m_rowRun.SearchRunId, m_nTransportTypeCd, strOverrideLookIn );
                            break;
                        case TargetType.NetContainer:
                            prepareSearchOnNetContainer( rowTarget, m_rowRun.SearchRunId, m_nTransportTypeCd, strOverrideLookIn );
                            break;
                        case TargetType.FileList:
                            prepareSearchOnFileList( rowTarget, m_rowRun.SearchRunId, m_nTransportTypeCd, strOverrideLookIn );
                            break;
                    }
                }
                catch( Exception e )
                {
                    // A failure in one target is logged and the remaining targets are still
                    // processed. Hosts queued before the failure stay queued, since
                    // prepareSearchOnHost saves each one as it is added.
                    ErrorMgr.reportException( "Preparing search targets", e );
                }
            }
            // Saves any rows still pending, then drops the table, which is not used again after
            // this point.
            m_dataComputer.update( m_tableSearchComputer );
            m_tableSearchComputer = null;
            // The Running status and the rewritten criteria are saved together in one update of
            // the run table.
            m_rowRun.SearchRunStatusCd = SearchRunStatus.Running;
            m_dataRun.update( m_tableRun );

            using( EventWaitHandle ev = EventMgr.getNewSearchStartedEvent() )
            {
                ev.Set();
            }
        }

        /// <summary>
        /// Builds the final form of a ';'-separated look-in list. Each entry loses its trailing
        /// backslashes, and an entry starting with "=" is replaced by the text of the file it
        /// names, with CRLF turned into ';'. Example: "C:\Data\;=C:\dirs.txt", with dirs.txt
        /// holding "D:\A" CRLF "E:\B", becomes "C:\Data;D:\A;E:\B". An empty input returns "", and
        /// a file that cannot be opened throws out of the method.
        /// </summary>
        private string prepareLocationList( string strLookIn, ExpressionType nLookInExprType )
        {
            StringBuilder sbLookIn = new StringBuilder();
            if( strLookIn.Length > 0 )
            {
                List<string> lstLookIn = FileMgr.getSeparatedLocation( strLookIn, ";" );
                for( int i = 0; i < lstLookIn.Count; i++ )
                {
                    string strLocation = lstLookIn[ i ].TrimEnd( new char[] { '\\' } ); //Can't end in a slash or it messes up regex
                    // An entry made only of backslashes is left empty here.
                    if( strLocation.StartsWith( "=" ) )
                    {
                        //This is a file!
                        using( StreamReader sr = File.OpenText( strLocation.Substring( 1 ) ) )
                        {
                            // Lines read from the file are kept as they are, trailing backslashes
                            // included. A file that ends in CRLF leaves a trailing ';'.
                            strLocation = sr.ReadToEnd();
                            strLocation = strLocation.Replace( "\r\n", ";" );
                        }
                    }
                    if( sbLookIn.Length > 0 )
                        sbLookIn.Append( ";" );
                    sbLookIn.Append( strLocation );
                }
            }
            return sbLookIn.ToString();
        }

        /// <summary>
        /// Joins the non-blank lines of strFileList, each trimmed and put into strReplace in place
        /// of every '?', with strNewSeparator between them. CRLF is first folded into CR and lines
        /// are split on CR, so a lone LF does not split a line. Example: "a.txt" CRLF " b.doc "
        /// CRLF, with "(?)" and " OR ", gives "(a.txt) OR (b.doc)".
        /// </summary>
        private string buildFileExpr( string strFileList, string strReplace, string strNewSeparator )
        {
            strFileList = strFileList.Replace( "\r\n", "\r" );
            string[] lstExpr = strFileList.Split( new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries );
            StringBuilder sbExpr = new StringBuilder();
            foreach( string strFile in lstExpr )
            {
                string strExpr = strFile.Trim();
                if( strExpr.Length > 0 )
                {
                    if( sbExpr.Length > 0 )
                        sbExpr.Append( strNewSeparator );
                    sbExpr.Append( strReplace.Replace( "?", strExpr ) );
                }
            }

            return sbExpr.ToString();
        }

        /// <summary>
        /// Expands an expression of the form "=&lt;absolute path&gt;" into the contents of that
        /// file, formatted for nExprType. Any other expression, a path that does not exist, or a
        /// type not handled in the switch comes back unchanged. nNewType is written only for Text,
        /// whose quoted terms are joined with OR and so are then read as Wildcard.
        /// </summary>
        private string resolveFileListExpr( string strExpr, ExpressionType nExprType, ref ExpressionType nNewType )
        {
            string strRet = strExpr;
            // The pattern needs '=' followed by either a drive root such as "c:\" or a UNC prefix
            // such as "\\server\share\". A relative path is never expanded.
            if( Regex.IsMatch( strExpr, @"^=(([a-z]:\\)|(\\\\.+\\.+\\))", RegexOptions.IgnoreCase ) )
            {
                //Start with a = followed by an absolute windows location
                string strFile = strExpr.Substring( 1 );
                if( File.Exists( strFile ) )
                {
                    using( StreamReader sr = File.OpenText( strFile ) )
                    {
                        string strFileList = sr.ReadToEnd();

                        switch( nExprType )
                        {
                            case ExpressionType.Regex:
                            case ExpressionType.Wildcard:
                            case ExpressionType.WildcardWords:
                                strRet = buildFileExpr( strFileList, "(?)", " OR " );
                                break;
                            case ExpressionType.MultiRegex:
                                // Unlike the buildFileExpr cases, MultiRegex and MultiContains
                                // keep lines untrimmed and keep blank ones; they only swap CRLF
                                // for ';' or ','.
                                strRet = strFileList.Replace( "\r\n", ";" );
                                break;
                            case ExpressionType.MultiWildcard:
                                strRet = buildFileExpr( strFileList, "(?)", "|" );
                                break;
                            case ExpressionType.MultiContains:
                                strRet = strFileList.Replace( "\r\n", "," );
                                break;
                            case ExpressionType.Text:
                                strRet = buildFileExpr( strFileList, "\"?\"", " OR " );
                                nNewType = ExpressionType.Wildcard;
                                break;
                        }
                    }
                }
            }
            return strRet;
        }

        private void prepareFileList( SearchCriteria criteria )
        {
            // nExprType starts as the current type, so it changes only when resolveFileListExpr
            // rewrites a Text expression.
            ExpressionType nExprType = criteria.FileNameExprType;
            criteria.FileName = resolveFileListExpr( criteria.FileName, criteria.FileNameExprType, ref nExprType );
            criteria.FileNameExprType = nExprType;
        }

        private void prepareContainingList( SearchCriteria criteria )
        {
            ExpressionType nExprType = criteria.ContentsExprType;
            criteria.ContainingText = resolveFileListExpr( criteria.ContainingText, criteria.ContentsExprType, ref nExprType );
            criteria.ContentsExprType = nExprType;
        }

        /// <summary>
        /// Parses the run's criteria, expands the file-name, containing-text and look-in lists, and
        /// writes the result back into rowRun as XML. Only the run row is changed.
        /// </summary>
        private void prepareForSearch( SearchRunRow rowRun )
        {
            m_criteria = new SearchCriteria();
            m_criteria.LoadXML( rowRun.SearchRunCriteriaDs, true );
            prepareFileList( m_criteria );
            prepareContainingList( m_criteria );

            m_criteria.LookIn = prepareLocationList( m_criteria.LookIn, m_criteria.LookInExprType );
            rowRun.SearchRunCriteriaDs = m_criteria.SaveXML();
        }

        /// <summary>
        /// Prepares a value for a quoted literal in a DataTable.Select filter by doubling single
        /// quotes, so my'pc becomes my''pc. A null value becomes an empty string.
        /// </summary>
        private static string escapeFilterValue( string strValue )
        {
            return strValue == null ? "" : strValue.Replace( "'", "''" );
        }

        /// <summary>
        /// Queues a member of an external group. If the resolved targets already hold a row with
        /// this name under the group, that row's status decides whether the member is queued, and
        /// that row's look-in replaces the group's. A name with no such row is queued with the
        /// group's look-in.
        /// </summary>
        private void addExternalGroupChild( string strComputerName, int nParentGroupId, int nSearchRunId, int nTransportType, string strOverrideLookIn )
        {
            //See if this is an as-yet-unresolved external group child
            string strPrePopExpr = string.Format( "(TargetGroupId={0}) And (TargetNm='{1}')", nParentGroupId, escapeFilterValue( strComputerName ) );
            DataRow[] dataPopRows = m_tableTarget.Select( strPrePopExpr );
            bool bNotIgnored = true;
            if( dataPopRows.Length > 0 )
            {
                TargetRow rowRes = (TargetRow)dataPopRows[0];
                bNotIgnored = rowRes.TargetStatusCd == TargetStatus.Active;
                strOverrideLookIn = (string)rowRes[ m_tableTarget.columnResolvedTargetLookInDs ];
            }
            if( bNotIgnored )
                prepareSearchOnHost( strComputerName, nSearchRunId, nTransportType, strOverrideLookIn );
        }

        private void prepareSearchOnFileList( TargetRow rowTarget, int nSearchRunId, int nTransportType, string strOverrideLookIn )
        {
            // TargetNm is passed to SearchMgr.loadComputersFromFile, and each name returned is
            // handled as a member of this target's group.
            string[] arrComputers = SearchMgr.loadComputersFromFile( rowTarget.TargetNm );
            foreach( string strComputer in arrComputers )
            {
                addExternalGroupChild( strComputer, rowTarget.TargetId, nSearchRunId, nTransportType, strOverrideLookIn );
            }
        }

        private void prepareSearchOnNetContainer( TargetRow rowNetGroup, int nSearchRunId, int nTransportType, string strOverrideLookIn )
        {
            // Reads the container's members five at a time until a batch comes back empty, saving
            // the pending computer rows after each batch. The container name is opened in upper
            // case.
            const int BATCH_COUNT = 5;
            using( WNetContainer contNet = new WNetContainer() )
            {
                contNet.Open( rowNetGroup.TargetNm.ToUpper() );
                ContainerList lstContainers = null;
                do
                {
                    lstContainers = contNet.EnumNext( BATCH_COUNT );

                    foreach( string strComputerName in lstContainers )
                    {
                        addExternalGroupChild( strComputerName, rowNetGroup.TargetId, nSearchRunId, nTransportType, strOverrideLookIn );
                    }
                    m_dataComputer.update( m_tableSearchComputer );
                }
                while( lstContainers.Count > 0 );

                contNet.Close();
            }
        }

        private void prepareSearchOnRange( string strIPRange, int nSearchRunId, int nTransportType, string strOverrideLookIn )
        {
            // IPMgr expands the range text. Each address is queued as a host name, and
            // prepareSearchOnHost drops duplicates.
            List<string> lstHosts = m_mgrIP.getIPAddresses( strIPRange );
            foreach( string strHostName in lstHosts )
            {
                prepareSearchOnHost( strHostName, nSearchRunId, nTransportType, strOverrideLookIn );
            }
        }

        /// <summary>
        /// Adds one Queueing computer row for the host unless a row with that name is already in
        /// this run's table. A host reached through several targets is therefore searched once,
        /// with the look-in of the first target that reached it.
        /// </summary>
        private void prepareSearchOnHost( string strHostName, int nSearchRunId, int nTransportType, string strOverrideLookIn )
        {
            //Make sure it's not already there!!
            DataRow[] arrFound = m_tableSearchComputer.Select( string.Format( "SearchComputerNm='{0}'", escapeFilterValue( strHostName ) ) );
            if( arrFound.Length == 0 )
            {
                // The look-in list is expanded before the row is added, so a list file that cannot
                // be read fails this target instead of queueing the host without its look-in.
                string strLookIn = "";
                if( strOverrideLookIn.Length > 0 )
                    strLookIn = prepareLocationList( strOverrideLookIn, m_criteria.LookInExprType );
                SearchComputerRow rowComputer = m_tableSearchComputer.addNewSearchComputer( nSearchRunId );
                // New rows start as Queueing, with an empty IP address, placeholder text and the
                // local time of queueing.
                rowComputer.SearchComputerStatusCd = SearchComputerStatus.Queueing;
                rowComputer.SearchComputerProgressDt = DateTime.Now;
                rowComputer.SearchComputerNm = strHostName;
                rowComputer.SearchComputerIPAddressDs = "";
                rowComputer.SearchComputerDs = "Queueing request...";
                rowComputer.TransportTypeCd = nTransportType;

                UpdateMgr update = new UpdateMgr();
                // Saves the whole computer table after each new host. It then attaches the
                // expanded look-in as UTF-8 bytes keyed by the row's SearchComputerId through the
                // UpdateMgr batch, which update.update() applies. Hosts without an override get no
                // LookIn data.
                m_dataComputer.update( m_tableSearchComputer );
                if( strOverrideLookIn.Length > 0 )
                {
                    m_dataComputer.setComputerData( rowComputer.SearchComputerId, SearchComputerDataType.LookIn, Encoding.UTF8.GetBytes( strLookIn ), update );
                }
                update.update();
            }
        }
    };
}
