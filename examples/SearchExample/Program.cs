// Example caller of the External facade (008): loads a saved search by name, changes its criteria, adds a
// target, runs it and exports the results.
//   SearchExample.exe <db file> [search name]
// A database without saved searches first gets one named "Example" (target localhost), as a host would
// have saved it.
using System;
using System.IO;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.External;
using Welberix.Search.Core;

namespace SearchExample
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: SearchExample.exe <db file> [search name]");
                return 2;
            }
            string strDb = Path.GetFullPath(args[0]);
            DB.setDBLocation(strDb);
            using (new ProgramInit())
            {
                addExampleSearch(Path.GetDirectoryName(strDb));
                Search search = new Search();
                try
                {
                    search.Load(args.Length > 1 ? args[1] : "Example");
                }
                catch (Exception e)
                {
                    Console.WriteLine("Load refused: " + e.Message);
                    return 1;
                }
                Console.WriteLine("Loaded: look in " + search.Criteria.LookIn + " for " + search.Criteria.FileName);

                search.Criteria.FileName = "*.txt";
                search.Criteria.SearchSubDirectory = false;
                search.Transport = TransportType.ManualSocket;
                search.Targets.Add("127.0.0.1");
                Console.WriteLine("Changed: look in " + search.Criteria.LookIn + " for *.txt, no subfolders, socket transport, added target 127.0.0.1");

                int nResult = 0;
                try
                {
                    search.RunSearch();
                    Console.WriteLine("Run finished");
                }
                catch (Exception e)
                {
                    // The run is started before its monitor is made, and the monitor checks the registration code.
                    Console.WriteLine("RunSearch stopped: " + e.Message);
                    Console.WriteLine("The run was started but nothing monitors it (the monitor is behind the licence check), so no computer was searched.");
                    nResult = 1;
                }

                string strExport = strDb + ".xml";
                try
                {
                    search.ExportResults(strExport, ExportFormatType.XML);
                    Console.WriteLine("Exported the run (XML) to " + strExport + ":");
                    Console.WriteLine(File.ReadAllText(strExport));
                }
                catch (Exception e)
                {
                    Console.WriteLine("Export refused: " + e.Message);
                }
                return nResult;
            }
        }

        static void addExampleSearch(string strLookIn)
        {
            DSSearch.SearchDataTable tableSearch = new SearchData().getSearch("%");
            if (tableSearch.Rows.Count > 0)
                return;
            tableSearch.Rows.Add(0, "Example", new SearchCriteria { FileName = "*", LookIn = strLookIn }.SaveXML(), (int)TransportType.AutoPipeService);
            DSSearchTarget.TargetDataTable tableTarget = new DSSearchTarget.TargetDataTable();
            tableTarget.Rows.Add(0, "localhost", TargetType.HostName, TargetStatus.Active);
            UpdateMgr mgrUpd = new UpdateMgr();
            new SearchData().update(tableSearch, mgrUpd);
            new SearchTargetData().update(tableTarget, mgrUpd, tableSearch[0].SearchId);
            mgrUpd.update();
        }
    }
}
