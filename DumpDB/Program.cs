using System;
using System.Linq;
using Welberix.DALNENOR.Shared;
using static Welberix.DALNENOR.Data.DSSearchRun;
using System.Text.RegularExpressions;
using Welberix.DALNENOR.Data.Manage;
using System.IO;
using static Welberix.DALNENOR.Data.DSSearch;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data.Types;

namespace DumpDB
{
    class Program
    {
        static void Main(string[] args)
        {

            Console.WriteLine("\nFileLocator Network  - Database Export Utility. Copyright (C) 2010 Welberix Ltd.\n");

            // See if code is not registered, log it if so.
            RegCodeMgr rcMgr = new RegCodeMgr();
            // An empty string from checkRegCode means the code is valid; any other text explains
            // why validation failed and is shown to the user.
            String rcLast = "";
            rcLast = rcMgr.checkRegCode();
            // 20070306-M: If no invalidations, then proceed

            if (rcLast.Length == 0)
            {

                // doExport runs inside this block because the command line has to be processed
                // after program initialisation.
                using (ProgramInit xinit = new ProgramInit())
                {
                    if (xinit.init())
                    {
                        DatabaseVersion databaseVersion = new DatabaseVersion();

                        if (databaseVersion.isDatabaseUpgraded())
                        {
                            try
                            {

                                // Every exception from parsing, the database or file I/O ends up
                                // here, so the program prints a message instead of crashing.
                                doExport(args);

                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("Export failed: {0}", ex.Message);
                                Console.WriteLine("More information: ");
                                Console.WriteLine(ex.StackTrace);
                            }
                        }
                        else
                        {
                            Console.WriteLine("Database needs to be upgraded.");
                        }
                    }

                }
            }
            else
            {

                Console.WriteLine("Registration code could not be validated. " +

                    rcLast + "\n\n" +

                    "To purchase a registration code please visit the Welberix web site at: \n" +
                    "http://www.welberix.com");
            }
        }

        private static Boolean validateCmdLine(string[] args, CmdLine cmdLine)
        {
            String argError = "";

            if (!cmdLine.isFlaggedHelp())
            {

                // An export destination is required; with /exportfile and /exportfolder both
                // given, the second error message replaces the first.
                if (!cmdLine.isFlagged("exportfile") &&
                    !cmdLine.isFlagged("exportfolder"))
                {

                    argError = "Export destination file or folder not specified";

                }

                if (cmdLine.isFlagged("exportfile") &&
                    cmdLine.isFlagged("exportfolder"))
                {
                    argError = "Please specify either an export file or a folder but not both";

                }
            }

            // With no arguments, usage is printed even though no error text was set.
            if (args.Length == 0 ||
                cmdLine.isFlaggedHelp() ||
                argError.Length > 0)
            {

                // Provide help to user
                Console.WriteLine("usage: dumpdb.exe");
                Console.WriteLine("\t/exportfolder:\"path to export folder\"");
                Console.WriteLine("\t/exportfile:\"path to a single file\"");
                Console.WriteLine("\t/transform:\"path to transform\"\t- only valid for format:custom");
                Console.WriteLine("\t/format:html|xml|text|custom \t- optional (default:text)");
                Console.WriteLine("\t/after:\"search run date\" \t- optional");
                Console.WriteLine("\t/before:\"search run date\" \t- optional");
                Console.WriteLine("\t/search:\"search name\" \t\t- optional");
                Console.WriteLine("");

                if (argError.Length > 0)
                {
                    Console.WriteLine(argError);
                }

                return false;
            }

            return true;

        }

        /// <summary>
        /// With no /format flag the result is TEXT, and StandardFormat is left at its default.
        /// </summary>
        private static ExportFormat getFormat(CmdLine cmdLine)
        {
            ExportFormat exportFormat = new Welberix.DALNENOR.Core.ExportFormat();
            // These may be overriden by the Format type
            exportFormat.IncludeComputer = true;
            exportFormat.IncludeContents = true;
            exportFormat.IncludeFileName = true;
            exportFormat.FormatType = ExportFormatType.Text;

            if (cmdLine.isFlagged("format"))
            {

                String formatArg = cmdLine.getFlaggedArg("format");

                // Standard Format, if not Standard it is Custom but we 
                //  still need to handle that
                exportFormat.StandardFormat = true;

                // The match is exact and case-sensitive; any other value, including different
                // capitalisation, throws.
                switch (formatArg)
                {
                    case "html":

                        // Export as HTML
                        exportFormat.FormatType = ExportFormatType.HTML;
                        break;

                    case "xml":

                        // Export as XML
                        exportFormat.FormatType = ExportFormatType.XML;
                        break;

                    case "text":

                        // Export as TEXT
                        exportFormat.FormatType = ExportFormatType.Text;
                        break;

                    case "cvs":

                        // Export as CSV
                        exportFormat.FormatType = ExportFormatType.CSV;
                        break;

                    case "custom":

                        exportFormat.StandardFormat = false;
                        // When /transform is absent, getFlaggedArg's result is stored unchanged.
                        exportFormat.CustomTransform = cmdLine.getFlaggedArg("transform");

                        break;

                    default:

                        throw new Exception("Unknown format type: " + formatArg);
                }
            }

            return exportFormat;
        }

        private static SearchDataTable getSearch(CmdLine cmdLine)
        {

            SearchData searchData = new SearchData();

            // Search all searches or a specific named search
            if (cmdLine.isFlagged("search"))
            {
                return searchData.getSearch(cmdLine.getFlaggedArg("search"));
            }
            else
            {
                // "%" is passed as the name when no search is given, so all searches are returned.
                return searchData.getSearch("%");
            }

        }


        /// <summary>
        /// Steps run in this order: validate arguments, load searches, then export each run in the
        /// date range, either appended to one file or written as one file per run.
        /// </summary>
        private static void doExport(string[] args)
        {
            // Command line must be processed "after" program init 
            // otherwise the "System.Console.Error.WriteLine()" calls do not work!
            
            CmdLine cmdLine = new CmdLine(args);
            // When help is shown or the arguments are invalid, nothing is exported and no file is
            // created.
            if (!validateCmdLine(args, cmdLine))
            {
                return;
            }
            
            SearchDataTable searchDataTable = getSearch(cmdLine);
            ExportFormat exportFormat = getFormat(cmdLine);

            ExportMgr exportMgr = new ExportMgr();
            SearchRunData searchRunData = new SearchRunData();

            // Use wide default dates if no values supplied
            String afterDate = cmdLine.isFlagged("after") ? cmdLine.getFlaggedArg("after") : "1/1/1900";
            String beforeDate = cmdLine.isFlagged("before") ? cmdLine.getFlaggedArg("before") : "1/1/2900";


            // DateTime.Parse uses the current culture, so "1/1/1900" and user-given dates are read
            // in local format; an unparsable date throws and is reported by Main's catch.
            DateTime afterDt = DateTime.Parse(afterDate);
            DateTime beforeDt = DateTime.Parse(beforeDate);

            //Temporary Stream
            using (TemporaryStream ts = new TemporaryStream())
            {

                // Setup Filename striping regex
                String invalidChars = "[" + Regex.Escape(new String(System.IO.Path.GetInvalidFileNameChars())) + "]";
                // The character class is built from Path.GetInvalidFileNameChars and escaped so
                // that characters special to regex syntax match literally; each match becomes "_"
                // so a search name can be used inside a per-run file name.
                Regex nameParse = new Regex(invalidChars, RegexOptions.Compiled | RegexOptions.Singleline);

                Stream textStream = ts.getStream();

                Stream exportStream = null;
                StreamWriter sw = null;

                // Used for progress output
                String exportFileName = "";

                // if using a single file we need to create the stream now.
                if (cmdLine.isFlagged("exportfile"))
                {

                    exportFileName = cmdLine.getFlaggedArg("exportfile");

                    // Export as named file, which is accomplished by simply 
                    //  storing a single output stream that we keep reusing

                    // Note: All our tools call flush before closing... ;o)
                    exportStream = File.Create(cmdLine.getFlaggedArg("exportfile"));
                    sw = new StreamWriter(exportStream);
                }
                
                // Process each search DataRow
                foreach (SearchRow searchDataRow in searchDataTable)
                {
                    Console.WriteLine("Checking Search: {0}", searchDataRow.SearchNm);

                    // and Run DataRows that relaue to it
                    SearchRunHistoryDataTable searchRunHistoryTbl = searchRunData.getSearchRunHistory
                        (searchDataRow.SearchId, afterDt, beforeDt);
                    Console.WriteLine("Found {0} search runs", searchRunHistoryTbl.Rows.Count);

                    String searchName = nameParse.Replace(searchDataRow.SearchNm, "_");

                    foreach (SearchRunHistoryRow searchRunHistoryRow in searchRunHistoryTbl)
                    {

                        // If we have a folder we must create a new stream
                        //  for this file
                        if (cmdLine.isFlagged("exportfolder"))
                        {
                            // kill off illegal chars in search name
                            // (not really needed).
                            String exportFileNameTemp = String.Format(
                                "{0}_{1}_{2:yy-MM-dd HH-mm-ss}",
                                   searchDataRow.SearchId,
                                   searchName,
                                   searchRunHistoryRow.SearchRunStartDt);
                            // Yields "<SearchId>_<name>_yy-MM-dd HH-mm-ss", e.g.
                            // "12_Daily_10-03-05 14-30-00"; the hyphens keep colons out of the
                            // file name. Two runs of one search within the same second produce the
                            // same name, and File.Create overwrites the first file.
                            exportFileName = Path.Combine(
                                cmdLine.getFlaggedArg("exportfolder"),
                                exportFileNameTemp);

                            // The extension comes from the chosen format, so the name ends in, for
                            // example, ".html".
                            exportFileName = exportFileName + "." + exportFormat.getFormatExtension();
                            exportStream = File.Create(exportFileName);
                        }
                        else
                        {
                            // add run seperator if we are using a single file.
                            sw.WriteLine("** Run {0:g} **\n", searchRunHistoryRow.SearchRunStartDt);
                        }

                        try
                        {
                            Console.WriteLine("Run {0:g} exporting: {1}",
                               searchRunHistoryRow.SearchRunStartDt, exportFileName);

                            // Dump to in-memory stream (TEXT) transform to text, which tends to 
                            //  be the richest in terms of data retrieved from SQL

                            textStream.Seek(0, SeekOrigin.Begin);
                            // Seeking alone is not enough: a shorter run would leave the tail of the
                            // previous run's output after it, so the length is reset to zero before
                            // each export.
                            textStream.SetLength(0);

                            exportMgr.exportSearchRun(searchRunHistoryRow.SearchRunId, textStream, "");
                            // FLUSH! Required as file will be under a lock and we cannot transform sw to the
                            //  stream it is locking.
                            if (sw != null)
                            {
                                // The separator written through sw is still in its buffer; it must
                                // reach exportStream before formatExportXml writes to that stream
                                // directly, or the separator would land after the run's output.
                                sw.Flush();
                            }

                            // exportSearchRun leaves the position at the end of what it wrote, so the
                            // stream is rewound before it is read back for formatting.
                            textStream.Seek(0, SeekOrigin.Begin);
                            // In single-file mode every run is appended to the same exportStream,
                            // which stays open until the loop ends; in folder mode each run gets its
                            // own stream.
                            exportMgr.formatExportXml(textStream, exportStream, exportFormat);
                        }
                        finally
                        {
                            // Close the stream if we are using a stream for output
                            // per row (searchId)
                            if (cmdLine.isFlagged("exportfolder"))
                            {
                                // Closed per run, also when the export fails, because a new stream
                                // is created on the next iteration; the last one is closed again
                                // after the loop, which has no further effect.
                                exportStream.Close();
                            }
                        }
                    }

                }


                if(sw != null)
                {
                    sw.Close();
                }

                if (exportStream != null)
                {
                    exportStream.Close();
                }

            }   //using tempStream 

        }



    }
}
