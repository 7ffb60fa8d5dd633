/*
 * Reads storage usage figures for searches, search runs and the computers in a run, and reports
 * the size of the SQL CE database file. Each usage query has its own typed table adapter, and all
 * of them are bound at construction to the connection ConnectionMgr returns for the constructing
 * thread. The get methods fill the caller's DSDatabaseUsage tables and then copy file and other
 * sizes from secondary tables onto the main rows, turning null sizes into 0.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;

using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Properties;
using Welberix.DALNENOR.Data.Client;

namespace Welberix.DALNENOR.Data.Manage
{
    public class DatabaseUsageData : MarshalByRefObject
    {
        private DSDatabaseUsageTableAdapters.SearchUsageTableAdapter m_adaptSearchUsage;
        private DSDatabaseUsageTableAdapters.FileUsageTableAdapter m_adaptFileUsage;
        private DSDatabaseUsageTableAdapters.OtherUsageTableAdapter m_adaptOtherUsage;
        private DSDatabaseUsageTableAdapters.SearchRunUsageTableAdapter m_adaptSearchRunUsage;
        private DSDatabaseUsageTableAdapters.ComputerFileUsageTableAdapter m_adaptComputerFileUsage;

        /// <summary>
        /// Returning null gives this remoting object an infinite lease, so it is not released while
        /// clients still hold a proxy.
        /// </summary>
        public override object InitializeLifetimeService()
        {             
                   return null; 
        }

        /*
         *  Create the connection and the DataSet table.
         */
        public DatabaseUsageData()
        {
            // Each adapter keeps the connection fetched here; a later change of the thread's
            // connection does not reach these adapters.
            m_adaptSearchUsage   = new DSDatabaseUsageTableAdapters.SearchUsageTableAdapter   { Connection = ConnectionMgr.getThreadDBConnection() };
            m_adaptFileUsage     = new DSDatabaseUsageTableAdapters.FileUsageTableAdapter     { Connection = ConnectionMgr.getThreadDBConnection() };
            m_adaptOtherUsage    = new DSDatabaseUsageTableAdapters.OtherUsageTableAdapter    { Connection = ConnectionMgr.getThreadDBConnection() };
            m_adaptSearchRunUsage   = new DSDatabaseUsageTableAdapters.SearchRunUsageTableAdapter   { Connection = ConnectionMgr.getThreadDBConnection() };
            m_adaptComputerFileUsage = new DSDatabaseUsageTableAdapters.ComputerFileUsageTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        /*
         *  Compact the DB.
         */
      
        public static void compactDatabase()
        {
            // First try and compact the DB.
            using (SqlCeEngine engComp = new SqlCeEngine(DB.getConnString()))
            {
                // The engine is built from the current connection string and is disposed by the
                // using block once compaction returns.
                engComp.Compact("");
            }
        }

        /// <summary>
        /// Fills SearchRunUsage for one run, then loads the run's per-computer file totals into a
        /// separate table and copies them onto rows with the same SearchComputerId; rows without a
        /// match keep the values the fill gave them.
        /// </summary>
        public void getSearchRunUsage(int nSearchRunId, DSDatabaseUsage dsetRunUsage)
        {
            m_adaptSearchRunUsage.Fill(dsetRunUsage.SearchRunUsage, nSearchRunId);
            DSDatabaseUsage.ComputerFileUsageDataTable tableFileUsage = 
                m_adaptComputerFileUsage.GetData(nSearchRunId); 
            foreach (DSDatabaseUsage.SearchRunUsageRow rowSearchRunUsage in dsetRunUsage.SearchRunUsage) 
            { 
                DSDatabaseUsage.ComputerFileUsageRow rowFileUsage = 
                    tableFileUsage.FindBySearchComputerId(rowSearchRunUsage.SearchComputerId); 
                if (rowFileUsage != null) 
                {
                    // A null total becomes 0, so a computer with a file row but no size shows 0
                    // rather than null.
                    rowSearchRunUsage.FileCountNr = rowFileUsage.IsFileCountNrNull() ? 0 : rowFileUsage.FileCountNr;
                    rowSearchRunUsage.FileContentSizeNr = rowFileUsage.IsFileContentSizeNrNull() ? 0 : rowFileUsage.FileContentSizeNr;
                    rowSearchRunUsage.FileDataSizeNr = rowFileUsage.IsFileDataSizeNrNull() ? 0 : rowFileUsage.FileDataSizeNr;
                }
            }         
        }

        /*
         *  Get the size in bytes of the current SQL CE database.
         */
        public long getDBSize()
        {
            // Only a SQL CE database has a file whose length is measured; any other setup returns
            // -1.
            if (DB.isSqlCE())
            {
                // FileInfo.Length throws FileNotFoundException when no file exists at the
                // configured path.
                FileInfo info = new FileInfo(Settings.Default.DBFilePath);
                if (info != null)
                {
                    return info.Length;
                }
            }
            return -1;
        }

        /*
         *  Check space consumed.
         */
        public bool isVeryLarge()
        {
            // Compares against a fixed byte count; because getDBSize returns -1 for a database
            // that is not SQL CE, the result is false there.
            return (getDBSize() > 3221225472);
        }

        public void getSearchUsage(DSDatabaseUsage dsetUsage)
        {
            // All three tables are filled before the merge loop, so the lookups by SearchRunId can
            // see every run.
            m_adaptSearchUsage.Fill(dsetUsage.SearchUsage); 
            m_adaptFileUsage.Fill(dsetUsage.FileUsage); 
            m_adaptOtherUsage.Fill(dsetUsage.OtherUsage);

            DSDatabaseUsage.OtherUsageDataTable tableOther = dsetUsage.OtherUsage;
            DSDatabaseUsage.FileUsageDataTable tableFile = dsetUsage.FileUsage;
             
            foreach (DSDatabaseUsage.SearchUsageRow rowSearch in dsetUsage.SearchUsage) 
            { 
                DSDatabaseUsage.FileUsageRow rowFile = 
                    tableFile.FindBySearchRunId(rowSearch.SearchRunId); 
                if (rowFile != null) 
                {
                    // File count and sizes come from FileUsage, with nulls as 0; a search with no
                    // FileUsage row keeps its filled values.
                    rowSearch.FileCountNr = rowFile.IsFileCountNrNull() ? 0 : rowFile.FileCountNr; 
                    rowSearch.FileContentSizeNr = rowFile.IsFileContentSizeNrNull() ? 0 : rowFile.FileContentSizeNr;
                    rowSearch.FileDataSizeNr = rowFile.IsFileDataSizeNrNull() ? 0 : rowFile.FileDataSizeNr;
                }

                DSDatabaseUsage.OtherUsageRow rowOther =
                    tableOther.FindBySearchRunId(rowSearch.SearchRunId);
                if (rowOther != null) 
                {
                    // OtherUsage adds only the other-data size, merged the same way.
                    rowSearch.OtherDataSizeNr = rowOther.IsOtherDataSizeNrNull() ? 0 : rowOther.OtherDataSizeNr;
                }
            }         
        }
    }
}
