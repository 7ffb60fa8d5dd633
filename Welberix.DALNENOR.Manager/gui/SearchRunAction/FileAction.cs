using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;

using Welberix.Search.Core;

using Welberix.DALNENOR.Monitor;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
   /// <summary>
   /// The file action, such as Copy, Move, Delete, to perform on the found files.
   /// </summary>
   public abstract class FileAction
   {
      // File event handlers, c#-style
      public delegate void FileActionEventHandler(object sender, FileActionEventArgs args);
      /// <summary>
      /// Raised once for every file, success or failure, after its status row has been added to the
      /// status dataset.
      /// </summary>
      public event FileActionEventHandler FileActionEvent;
      public delegate void FileActionFinishedEventHandler(object sender, FileActionFinishedEventArgs args);
      /// <summary>
      /// Raised exactly once per startAction call, including when the connection fails, so
      /// listeners can always rely on it to close out a computer.
      /// </summary>
      public event FileActionFinishedEventHandler FileActionFinished;

      public int SearchComputerId { get; private set; }
      public string SearchComputerNm { get; private set; }

      /// <summary>
      /// Stays NoId until init runs; getShareName then falls to its default case and actionFile
      /// throws for every file.
      /// </summary>
      private int m_nTransportType = Constant.NoId;
      /// <summary>
      /// Volatile because Cancel is set from the UI thread while startAction runs on a worker
      /// thread.
      /// </summary>
      private volatile bool m_bCancel = false;

      /// <summary>
      /// Whether the action should be cancelled.
      /// </summary>
      public bool Cancel { get { return m_bCancel; } set { m_bCancel = value; } }

      /// <summary>
      /// Abstract; must implement, gets the pre-op status message for this type of file op (copy, delete, etc).
      /// </summary>
      /// <returns></returns>
      public abstract string getPrepareMsg();

      /// <summary>
      /// Abstract; must implement, gets the final display message, for this type of file op (copy, delete, etc).
      /// </summary>
      /// <returns></returns>
      public abstract string getFinalMsg();

      /// <summary>
      /// Abstract; must implement, gets the progress message during a file op.
      /// </summary>
      /// <returns></returns>
      public abstract string getProgressMsg(int nFilesActioned, int nTotalFiles);

      /// <summary>
      /// Abstract; must implement, whether to show the copy log info label or not.  Only for copy.
      /// </summary>
      /// <returns></returns>
      public abstract bool isShowCopyInfo();

      private RemoteFileMgr m_mgrRemote;
      private SearchComputerFileData m_dataSearchFile = new SearchComputerFileData();

      /// <summary>
      /// The FileActionParms, set during init.
      /// </summary>
      protected FileActionParms m_parms;

      /// Final status dataset
      protected DSFileAction m_dsAction;

      /// <summary>
      /// An optional list of file ids to override getting all files for the search computer.
      /// </summary>
      private List<int> m_listFileIds;

      /// <summary>
      /// Initializes this FileAction for a file action of all files on a remote computer.
      /// </summary>
      /// <param name="parms">Parameters specifying the action and parms,
      /// destination, user, password, delete, basically the form items</param>
      /// <param name="rowComputer">The search computer summary row</param>
      public void init(FileActionParms parms, DSSearchComputer.ComputerSummaryRow rowComputer)
      {
         m_parms = parms;
         SearchComputerId = rowComputer.SearchComputerId;
         SearchComputerNm = rowComputer.SearchComputerNm;
         m_nTransportType = rowComputer.TransportTypeCd;
         // Null selects the all-files path in startAction and getShareName; it must be reset here
         // because the same object may have been given a list earlier.
         m_listFileIds = null;
      }

      /// <summary>
      /// Initializes this FileAction for a file action of only the file ids specified for a remote computer.
      /// </summary>
      /// <param name="parms">Parameters specifying the action and parms,
      /// destination, user, password, delete, basically the form items</param>
      /// <param name="rowComputer">The search computer row</param>
      /// <param name="listFileIds">The ids of the files to action</param>
      public void init(FileActionParms parms, DSSearchComputer.SearchComputerRow rowComputer,
                       List<int> listFileIds)
      {
         m_parms = parms;
         SearchComputerId = rowComputer.SearchComputerId;
         SearchComputerNm = rowComputer.SearchComputerNm;
         m_nTransportType = rowComputer.TransportTypeCd;
         // An empty list makes getShareName index past the end when the transport is AdminShare; a
         // non-empty list is expected.
         m_listFileIds = listFileIds;
      }

      /// <summary>
      /// Get the status dataset.
      /// </summary>
      /// <returns>The status dataset</returns>
      public DSFileAction getFileStatusDS()
      {
         return m_dsAction;
      }

      /// <summary>
      /// Starts the file action; meant to run in a thread, this function will connect to
      /// the remote computer and then perform the file actions, sending events back to
      /// listeners for each file result, thus providing real-time status, and a final
      /// event when done.
      /// </summary>
      public void startAction()
      {
         string strStatusFinal = "";
         // The share must be known before connecting, because RemoteFileMgr is built with it as
         // its root.
         string strRoot = this.getShareName();
         m_mgrRemote = new RemoteFileMgr(SearchComputerNm, m_parms.LogonUser,
                                  m_parms.LogonPassword, strRoot);
         if (m_mgrRemote.connect())
         {
            // Reset after a successful connect, so a cancel set before the run does not carry
            // over; the loops check it only after each file.
            Cancel = false;
            // A fresh dataset for every run, so getFinalMsg counts only this run's rows; it stays
            // null when the connect fails.
            m_dsAction = new DSFileAction();

            if (m_listFileIds == null)
               this.actionAllFiles();
            else
               this.actionFileList();

            // Cancellation takes precedence over the subclass's summary, even when some files were
            // already actioned.
            strStatusFinal = (Cancel ? "Cancelled" : getFinalMsg());
            // Disconnect happens only on the connected path; a failed connect has nothing to
            // release.
            m_mgrRemote.disconnect();
         }
         else
         {
            strStatusFinal = "Failed: " + m_mgrRemote.ConnectionMessage;
         }

         // Finish by sending a done event
         if (FileActionFinished != null)
            FileActionFinished(this, new FileActionFinishedEventArgs(SearchComputerId, strStatusFinal));
      }

      private void actionFileList()
      {
         for (int i = 0; i < m_listFileIds.Count; i++)
         {
            // Each id is looked up on its own, and only the first row is used; an id with no row
            // any more is skipped.
            DSSearchComputerFile.SearchComputerFileDataTable tblFile = m_dataSearchFile.getSearchComputerFile(m_listFileIds[i]);
            // Progress is 1-based, e.g. the third id of 10 reports 3 of 10.
            if (tblFile.Rows.Count > 0)
               this.actionFile(tblFile[0], i + 1, m_listFileIds.Count);
            if (Cancel)
               break;
         }
      }

      private void actionAllFiles()
      {
         DSSearchComputerFile.SearchComputerFileDataTable tblFile = m_dataSearchFile.getSearchComputerFileList(SearchComputerId);
         for (int i = 0; i < tblFile.Rows.Count; i++)
         {
            this.actionFile(tblFile[i], i + 1, tblFile.Rows.Count);
            if (Cancel)
               break;
         }
      }


      /// <summary>
      /// Only the AdminShare transport paths carry their own share, and the first file's path is taken
      /// as the share for all files on the computer.
      /// </summary>
      private string getShareName()
      {
         DSSearchComputerFile.SearchComputerFileRow row;
         Regex regex;
         Match m;
         switch ((TransportType)m_nTransportType)
         {
            case TransportType.ManualSocket:
            case TransportType.AutoPipeService:

               return "";
            case TransportType.AdminShare:

               row = null;
               if (m_listFileIds == null)
                  row = m_dataSearchFile.getFirstSearchComputerFile(SearchComputerId);
               else
               {
                  DSSearchComputerFile.SearchComputerFileDataTable tblFile = m_dataSearchFile.getSearchComputerFile(m_listFileIds[0]);
                  if (tblFile.Rows.Count > 0)
                     row = tblFile[0];
               }
               if (row != null)
               {
                  // Matches a leading \\computer\share\, e.g. \\pc1\docs\a\b gives share "docs"; a
                  // path without a trailing backslash after the share does not match, and the
                  // result is "".
                  regex = new Regex(@"^\\\\(?<computername>[^\\]+)\\(?<share>[^\\]+)\\",
                                    RegexOptions.IgnoreCase); // Filter pattern
                  m = regex.Match(row.SearchComputerFilePathNm);
                  if (m.Success)
                     return m.Groups["share"].Captures[0].Value; // The share name part
               }

               return "";
            default:
               return "";
         }
      }

      /// <summary>
      /// actionFile - Performs the action on a single file, recording its status and raising the file event.
      /// </summary>
      /// <param name="rowFile">The file to action</param>
      /// <param name="nFiles">The number of files actioned so far</param>
      /// <param name="nTotalFiles">The total number of files</param>
      private void actionFile(DSSearchComputerFile.SearchComputerFileRow rowFile, int nFiles, int nTotalFiles)
      {
         DSFileAction.FileStatusRow rowActionStatus = m_dsAction.FileStatus.NewFileStatusRow();
         rowActionStatus.SearchComputerId = rowFile.SearchComputerId;
         rowActionStatus.SearchComputerFileId = rowFile.SearchComputerFileId;
         // Get the UNC file spec based on transport type
         string strFile = "";
         switch ((TransportType)m_nTransportType)
         {
            case TransportType.AdminShare: // UNC based, the path already holds \\computer\share
               strFile = Path.Combine(rowFile.SearchComputerFilePathNm, rowFile.SearchComputerFileNm);
               break;
            case TransportType.ManualSocket:  // Path based, e.g. \\computer\C$\Path\name
            case TransportType.AutoPipeService:  // Path based
               // Turns a drive path into its admin share, e.g. C:\Data with name x.txt gives
               // \\pc1\C$\Data\x.txt.
               string strPath = Path.Combine(rowFile.SearchComputerFilePathNm.Replace(':', '$'), rowFile.SearchComputerFileNm);
               strFile = String.Format(@"\\{0}\{1}", SearchComputerNm, strPath);
               break;
            default:
               // Thrown outside the try below, so an unknown transport ends the whole run instead
               // of being recorded per file.
               throw new Exception("Transport type not supported");
         }
         // Set before the action so subclasses read the remote path from the status row, and so
         // failures still record which file was involved.
         rowActionStatus.RemoteFileDs = strFile;
         try
         {
            this.doFileAction(m_mgrRemote, rowFile, rowActionStatus);
         }
         catch (Exception ex)
         {
            // Per-file failures are recorded in the status row and the loop goes on with the next
            // file.
            rowActionStatus.MessageDs = ex.Message;
         }
         m_dsAction.FileStatus.AddFileStatusRow(rowActionStatus);
         if (FileActionEvent != null)
            FileActionEvent(this, new FileActionEventArgs(rowActionStatus, nFiles, nTotalFiles));
      }

      // Sub-class must define:
      /// <summary>
      /// Abstract; must override and do the actual file action, such as Copy, Move, Delete, etc.
      /// </summary>
      /// <param name="mgrRemote">The connected remote file manager</param>
      /// <param name="rowCopyFile">The file to action</param>
      /// <param name="rowStatus">The status row to fill in</param>
      public abstract void doFileAction(RemoteFileMgr mgrRemote, DSSearchComputerFile.SearchComputerFileRow rowCopyFile, DSFileAction.FileStatusRow rowStatus);

   }
}
