/*
 * Runs a command-line file search only after three checks pass in order: the registration code,
 * program initialisation, then the database version. Only then is Search.run given the raw
 * arguments. A failed registration or version check prints a message; a failed init ends without a
 * message from this method.
 */
using System;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Monitor.Command;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.Search.Core;
using Welberix.DALNENOR.Core.Client;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Manager.CommandLine
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(
                "\nFileLocator Network  - Command Line Search (beta). Copyright (C) 2010 Welberix Ltd.\n"
            );

            RegCodeMgr regCodeMgr = new RegCodeMgr();
            string regErrMsg = "";
            // checkRegCode returns an empty string when the code is valid and an error text
            // otherwise, so the length test below is the only success check.
            regErrMsg = regCodeMgr.checkRegCode();
            if (regErrMsg.Length == 0)
            {
                // The initialisation object is disposed when this block exits, which happens after
                // the search and any error output.
                using (ProgramInit programInit = new ProgramInit())
                {
                    if (programInit.init())
                    {
                        // if no error, check database up-to-date
                        DatabaseVersion dbVersionMgr = new DatabaseVersion();
                        if (dbVersionMgr.isDatabaseUpgraded())
                        {
                            // Any exception from run is caught here and printed with its stack
                            // trace rather than ending the process unhandled. This includes those
                            // thrown for an unknown expression or transport word.
                            try
                            {
                                //ok to run the search
                                Search search = new Search();
                                search.run(args);
                            }
                            catch (Exception exErr)
                            {
                                Console.WriteLine("Search failed: " + exErr.Message);
                                Console.WriteLine("More information: ");
                                Console.WriteLine(exErr.StackTrace);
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
                Console.WriteLine(
                    String.Format(
                        "Registration code could not be validated. {0}\n\nTo purchase a registration code please visit the Welberix web site at: \nhttp://www.welberix.com",
                        regErrMsg,
                        Constant.AppTitle
                    )
                );
            }
        }
    }
}
