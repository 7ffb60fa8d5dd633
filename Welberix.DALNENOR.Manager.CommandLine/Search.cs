/*
 * Runs one saved search from the command line, letting arguments override its stored criteria,
 * transport and targets, and prints progress and a per-computer summary. run validates the
 * arguments, loads the single matching saved search and rewrites its criteria, builds the target
 * table, then starts the search and gets a run id. A MonitorThread then works on its own thread
 * with that id while run blocks on an auto-reset finished event; the monitor's events go to
 * console handlers chosen by /info. m_bContentSearch is set while the criteria are built and read
 * by the progress handler, so getSearch must run before monitoring starts. After the finished
 * signal, the summary is read back by run id and any logged errors are printed.
 */
using System;
using Welberix.DALNENOR.Shared;
using System.Threading;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Monitor.Command;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.Search.Core;
using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Manager.CommandLine
{
    class Search
    {
        /// <summary>
        /// True when the effective criteria, after command-line overrides, contain text to search
        /// for. The progress handler then shows item counts as well as the found count. It is set
        /// only in getSearch.
        /// </summary>
        private bool m_bContentSearch = false;

        /// <summary>
        /// Each step that cannot go on returns early and starts no search. This covers bad
        /// arguments and a search name matching zero or several saved searches. Exceptions from the
        /// translate helpers go up to the caller.
        /// </summary>
        public void run(string[] args)
        {
            CmdLine cmdLine = new CmdLine(args);
            if (!validateCmdLine(args, cmdLine))
            {
                return;
            }

            DSSearch.SearchRow rowSearch = getSearch(cmdLine);
            if (rowSearch == null ) { return; }

            // The table holds the search's active saved targets plus any /addtarget,
            // /addtargetiprange, /addtargetfile or /addtargetnetgroup entries.
            DSSearchTarget.ResolvedTargetDataTable tableTargets = getTargets(
                rowSearch,
                cmdLine
            );

            SearchMgr searchMgr = new SearchMgr();
            string strUser = "";
            string strPassword = "";
            // The password is read only when /user is present. A /password without /user is
            // ignored, and empty strings are passed with the flag false.
            bool bUser = cmdLine.isFlagged("user");
            if (bUser)
            {
                strUser = cmdLine.getFlaggedArg("user");
                strPassword = cmdLine.getFlaggedArg("password");
            }
            // startManualSearch receives the criteria XML and transport code as rewritten by
            // getSearch. It returns the run id that both the monitor and the summary query use.
            int nSearchRunId = searchMgr.startManualSearch(
                rowSearch.SearchId,
                rowSearch.SearchCriteriaDs,
                rowSearch.TransportTypeCd,
                tableTargets,
                bUser,
                strUser,
                strPassword
            );

            // Auto-reset, so one Set from the monitor releases the single WaitOne below and the
            // event goes back to unsignalled.
            EventWaitHandle eventMonitorFinished = new EventWaitHandle(
                false,
                EventResetMode.AutoReset
            );
            // Manual-reset, so once set it stays signalled for every later check until reset.
            EventWaitHandle eventMonitorCancel = new EventWaitHandle(
                false,
                EventResetMode.ManualReset
            );

            MonitorThread monitorRun = new MonitorThread(
                eventMonitorCancel,
                eventMonitorFinished
            );
            // Handlers must be attached before the thread starts; an event raised with no
            // subscriber is simply lost, so an early StartSearch could be missed.
            setupEvents(monitorRun, cmdLine);
            Thread threadMonitor = new Thread(
                new ParameterizedThreadStart(
                    monitorRun.monitorSearchRun
                )
            );
            // The run id is passed as the thread's object argument, so monitorSearchRun receives
            // it boxed.
            threadMonitor.Start(nSearchRunId);
            writeConsole("** Search monitor STARTED **");

            // Blocks until the monitor signals the finished event; the summary below assumes the
            // search has ended by then.
            eventMonitorFinished.WaitOne();
            writeConsole("** Search monitor FINISHED **");
            writeConsole("Summary:");
            SearchComputerData searchComputerMgr = new SearchComputerData();
            DSSearchComputer.ComputerSummaryDataTable tableSearchResult = searchComputerMgr.getSearchComputerSummary(
                nSearchRunId
            );
            // The summary comes from the database by run id, so it shows each computer's final
            // status and counts, not the messages printed during monitoring.
            if (tableSearchResult.Rows.Count > 0)
            {
                foreach (DSSearchComputer.ComputerSummaryRow row in tableSearchResult)
                {
                    Console.WriteLine(
                        "\t{0} - {1} ({2}, files:{3}, hits:{4})",
                        row.SearchComputerNm,
                        row.SearchComputerStatusShortDs,
                        row.SearchComputerDs,
                        row.SearchComputerTotalFileCountNr,
                        row.SearchComputerTotalFileHitNr
                    );
                }
            }
            else
            {
                Console.WriteLine("No computers selected for search.");
            }

            // ErrorMgr is reached through static calls, so this prints whatever its log holds at
            // this point.
            if (!ErrorMgr.isLogEmpty())
            {
                Console.WriteLine("** Errors Reported **");
                // Platform newline pairs are turned into bare line feeds before printing.
                string strErrorLog = ErrorMgr.getErrorLog();
                Console.WriteLine(
                    strErrorLog.Replace(Environment.NewLine, "\n")
                );
            }
        }

        /// <summary>
        /// Looks up saved searches by the /search value and accepts exactly one match. Zero or
        /// several matches print a message and return null, which makes run stop. validateCmdLine
        /// has already made sure the flag is present.
        /// </summary>
        private DSSearch.SearchRow getSearchRow(CmdLine cmdLine)
        {
            SearchData searchMgr = new SearchData();
            string strSearch = cmdLine.getFlaggedArg("search");
            DSSearch.SearchDataTable tableSearch = searchMgr.getSearch(
                strSearch
            );
            if (tableSearch.Rows.Count == 0)
            {
                Console.WriteLine("No search found");
                return null;
            }
            else if (tableSearch.Rows.Count > 1)
            {
                Console.WriteLine("More than one search found");
                return null;
            }

            return tableSearch[0];
        }

        /// <summary>
        /// Maps a /fileexpr, /containingexpr or /lookinexpr word to an ExpressionType. Matching is
        /// exact and case-sensitive, so "Regex" throws, and nothing in this class catches it.
        /// </summary>
        private ExpressionType translateExpString(string strExp)
        {
            switch (strExp)
            {
                case "dos":
                    {
                        return ExpressionType.Dos;
                    }
                case "exact":
                    {
                        return ExpressionType.Exact;
                    }
                case "bool":
                    {
                        return ExpressionType.Boolean;
                    }
                case "hash":
                    {
                        return ExpressionType.Hash;
                    }
                case "regex":
                    {
                        return ExpressionType.RegEx;
                    }
                default:
                    {
                        throw new Exception(
                            "Unknown expression type: " + strExp
                        );
                    }
            }
        }

        /// <summary>
        /// Maps the /transport word to a TransportType: auto gives the pipe-service transport and
        /// manual the socket one. Any other word, including one in another case, throws.
        /// </summary>
        private TransportType translateTransportString(string strTransport)
        {
            switch (strTransport)
            {
                case "adminshare":
                    {
                        return TransportType.AdminShare;
                    }
                case "auto":
                    {
                        return TransportType.AutoPipeService;
                    }
                case "manual":
                    {
                        return TransportType.ManualSocket;
                    }
                default:
                    {
                        throw new Exception(
                            "Unknown transport type: " + strTransport
                        );
                    }
            }
        }

        /// <summary>
        /// Starts from the saved criteria XML, applies each command-line override present, then
        /// writes the result back into the row. This way startManualSearch sees the merged
        /// criteria. Returns null unchanged when no unique saved search is found.
        /// </summary>
        private DSSearch.SearchRow getSearch(CmdLine cmdLine)
        {
            DSSearch.SearchRow rowSearch = getSearchRow(cmdLine);

            if (rowSearch != null)
            {
                SearchCriteria searchCriteria = new SearchCriteria();
                // An empty stored criteria string is skipped, leaving the defaults of the new
                // SearchCriteria.
                if (rowSearch.SearchCriteriaDs.Length > 0)
                {
                    searchCriteria.LoadXML(
                        rowSearch.SearchCriteriaDs,
                        true
                    );
                }

                if (cmdLine.isFlagged("file"))
                {
                    searchCriteria.FileName = cmdLine.getFlaggedArg("file");
                }
                if (cmdLine.isFlagged("fileexpr"))
                {
                    searchCriteria.FileNameExprType = translateExpString(
                        cmdLine.getFlaggedArg("fileexpr")
                    );
                }
                if (cmdLine.isFlagged("containing"))
                {
                    searchCriteria.ContainingText = cmdLine.getFlaggedArg("containing");
                }
                if (cmdLine.isFlagged("containingexpr"))
                {
                    searchCriteria.ContentsExprType = translateExpString(
                        cmdLine.getFlaggedArg("containingexpr")
                    );
                }
                if (cmdLine.isFlagged("lookin"))
                {
                    searchCriteria.LookIn = cmdLine.getFlaggedArg("lookin");
                }
                if (cmdLine.isFlagged("lookinexpr"))
                {
                    searchCriteria.LookInExprType = translateExpString(
                        cmdLine.getFlaggedArg("lookinexpr")
                    );
                }
                if (cmdLine.isFlagged("subfolders"))
                {
                    // Only the exact word yes turns subfolders on; no, Yes or any other value
                    // turns them off.
                    searchCriteria.SearchSubDirectory = 
                        cmdLine.getFlaggedArg("subfolders") == "yes";
                }

                // Computed after the overrides, so a saved search that already has containing text
                // counts as a content search even without /containing.
                m_bContentSearch = (searchCriteria.ContainingText.Length > 0);

                // Stores the merged criteria in the in-memory row, which is what run passes on.
                rowSearch.SearchCriteriaDs = searchCriteria.SaveXML();

                if (cmdLine.isFlagged("transport"))
                {
                    // The row keeps the transport as the enum's integer code.
                    rowSearch.TransportTypeCd = (int )translateTransportString(
                        cmdLine.getFlaggedArg("transport")
                    );
                }
            }

            return rowSearch;
        }

        /// <summary>
        /// Returns false after printing usage when there are no arguments, when help is asked for,
        /// or when /search is missing. With help, the missing-search message is not shown. For
        /// example, only /file:a.txt prints usage followed by the mandatory-parameter line.
        /// </summary>
        private bool validateCmdLine(string[] args, CmdLine cmdLine)
        {
            string strRequirementError = "";
            if (!cmdLine.isFlaggedHelp() && !cmdLine.isFlagged("search"))
            {
                strRequirementError = "The 'search' parameter is mandatory";
            }

            if (args.Length == 0 ||
                cmdLine.isFlaggedHelp() ||
                strRequirementError.Length > 0)
            {
                Console.WriteLine("usage: flnsearch.exe");
                Console.WriteLine("\t/search:\"name of saved search\"\t\t\t- Mandatory");
                Console.WriteLine("\t/addtarget:\"hostname\"");
                Console.WriteLine("\t/addtargetiprange:\"x.x.x.x - x.x.x.x\"");
                Console.WriteLine("\t/addtargetfile:\"full path to file\"");
                Console.WriteLine("\t/addtargetnetgroup:\"network group name\"");
                Console.WriteLine("\t/file:\"file name expression\"");
                Console.WriteLine("\t/fileexpr:dos|exact|hash|bool|regex");
                Console.WriteLine("\t/containing:\"containing text expression\"");
                Console.WriteLine("\t/containingexpr:dos|exact|hash|bool|regex");
                Console.WriteLine("\t/lookin:\"look in expression \"");
                Console.WriteLine("\t/lookinexpr:dos|exact|hash|bool|regex");
                Console.WriteLine("\t/subfolders:yes|no");
                Console.WriteLine("\t/transport:auto|adminshare|manual");
                Console.WriteLine("\t/user:\"connecting user\"");
                Console.WriteLine("\t/password:\"******\"");
                Console.WriteLine("\t/info:none|normal|verbose");
                Console.WriteLine("");
                if (strRequirementError.Length > 0)
                {
                    Console.WriteLine(strRequirementError);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds one active, private target row per string, all in the search's top-level group.
        /// Each TargetId is -999 minus the current row count, so ids are negative and fall by one
        /// per added row. With 3 saved rows, the first added target gets -1002 and the next -1003.
        /// </summary>
        private void addTarget(
            DSSearchTarget.ResolvedTargetDataTable tableTarget,
            int nTargetType,
            int nTopLevelGroup,
            string[] listAdd
        )
        {
            foreach (string strAdd in listAdd)
            {
                DSSearchTarget.TargetRow rowTarget = tableTarget.NewTargetRow();

                rowTarget.TargetId = (
                    -999 - tableTarget.Rows.Count
                );
                rowTarget.TargetNm = strAdd;
                rowTarget.TargetStatusCd = TargetStatus.Active;
                rowTarget.TargetTypeCd = nTargetType;
                rowTarget["TargetGroupId"] = nTopLevelGroup;
                rowTarget.TargetGroupStatusCd = TargetGroupStatus.Private;

                tableTarget.AddTargetRow(
                    rowTarget
                );
            }
        }

        /// <summary>
        /// Does nothing when the flag is absent; otherwise every value returned for that flag
        /// becomes a target of the given type.
        /// </summary>
        private void addTarget(
            CmdLine cmdLine,
            string strArgName,
            DSSearchTarget.ResolvedTargetDataTable tableTarget,
            int nTargetType,
            int nTopLevelGroup
        )
        {
            if (cmdLine.isFlagged(strArgName))
            {
                addTarget(
                    tableTarget,
                    nTargetType,
                    nTopLevelGroup,
                    cmdLine.getMultiFlaggedArg(strArgName)
                );
            }
        }

        /// <summary>
        /// Loads the search's active saved targets and its top-level group id. It then appends
        /// command-line targets in a fixed order: hosts, IP ranges, file lists, then network
        /// groups.
        /// </summary>
        private DSSearchTarget.ResolvedTargetDataTable getTargets(
            DSSearch.SearchRow rowSearch,
            CmdLine cmdLine
        )
        {
            SearchTargetData searchTargetMgr = new SearchTargetData();
            int nTopLevelGroup = 0;
            DSSearchTarget.ResolvedTargetDataTable tableTarget = searchTargetMgr.getActiveTargetsForSearch(
                rowSearch.SearchId,
                out nTopLevelGroup
            );

            // nTopLevelGroup comes from the out parameter above, so added targets join the same
            // group as the saved ones.
            addTarget(cmdLine, "addtarget", tableTarget, TargetType.HostName, nTopLevelGroup);
            addTarget(cmdLine, "addtargetiprange", tableTarget, TargetType.IPRange, nTopLevelGroup);
            addTarget(cmdLine, "addtargetfile", tableTarget, TargetType.FileList, nTopLevelGroup);
            addTarget(cmdLine, "addtargetnetgroup", tableTarget, TargetType.NetContainer, nTopLevelGroup);

            return tableTarget;
        }

        /// <summary>
        /// Without /info the setting is empty and acts like normal, as does any unrecognised word.
        /// none attaches no handler, leaving only the STARTED/FINISHED lines and the summary. Any
        /// other value attaches start, final result and cancel, and verbose adds progress too.
        /// </summary>
        private void setupEvents(MonitorThread monitorRun, CmdLine cmdLine)
        {
            string strOutputSetting = "";
            if (cmdLine.isFlagged("info"))
            {
                strOutputSetting = cmdLine.getFlaggedArg("info");
            }

            if (strOutputSetting != "none")
            {
                monitorRun.StartSearch +=
                    new CommandSentEventHandler(monitorRun_StartSearch);

                monitorRun.GetFinalResult +=
                    new CommandSentEventHandler(monitorRun_GetFinalResult);

                monitorRun.CancelSearch +=
                    new CommandSentEventHandler(monitorRun_CancelSearch);

                if (strOutputSetting == "verbose")
                {
                    monitorRun.GetProgress +=
                        new CommandSentEventHandler(monitorRun_GetProgress);
                }
            }
        }

        private void monitorRun_CancelSearch(
            object sender,
            CommandSentEventArgs e
        )
        {
            writeConsole(
                String.Format(
                    "Cancelling: {0} ({1})",
                    e.ComputerSummary.SearchComputerNm,
                    e.ComputerSummary.SearchComputerDs
                )
            );
        }

        private void monitorRun_GetFinalResult(
            object sender,
            CommandSentEventArgs e
        )
        {
            writeConsole(
                String.Format(
                    "Final Result: {0} ({1})",
                    e.ComputerSummary.SearchComputerNm,
                    e.ComputerSummary.SearchComputerDs
                )
            );
        }

        /// <summary>
        /// Content searches show current and total progress counts as well as the found count.
        /// Name-only searches show just the found count.
        /// </summary>
        private void monitorRun_GetProgress(
            object sender,
            CommandSentEventArgs e
        )
        {
            string strInfo = "";
            if (m_bContentSearch)
            {
                strInfo = String.Format(
                    "Progress: {0} ({1}, {2} of {3} - found: {4})",
                    e.ComputerSummary.SearchComputerNm,
                    e.ComputerSummary.SearchComputerDs,
                    e.ComputerSummary.SearchComputerProgressCurrentNr,
                    e.ComputerSummary.SearchComputerProgressTotalNr,
                    e.ComputerSummary.SearchComputerTotalFileCountNr
                );
            }
            else
            {                
                strInfo = String.Format(
                    "Progress: {0} ({1}, found: {2})",
                    e.ComputerSummary.SearchComputerNm,
                    e.ComputerSummary.SearchComputerDs,
                    e.ComputerSummary.SearchComputerTotalFileCountNr
                );
            }

            writeConsole(strInfo);
        }

        private void monitorRun_StartSearch(
            object sender,
            CommandSentEventArgs e
        )
        {
            writeConsole(
                String.Format(
                    "Search start: {0} ({1})",
                    e.ComputerSummary.SearchComputerNm,
                    e.ComputerSummary.SearchComputerDs
                )
            );
        }

        /// <summary>
        /// All monitor messages, and the STARTED/FINISHED lines from run, go through here with the
        /// local time of day in front.
        /// </summary>
        private void writeConsole(string strMessage)
        {
            Console.WriteLine(
                "{0:hh:mm:ss} {1}",
                DateTime.Now,
                strMessage
            );
        }
    }
}
