using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data;
using System.Data.SqlClient;

using Welberix.Search.Core;

using Welberix.DALNENOR.Monitor;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
   /// <summary>
   /// The file action that deletes the found files on the remote computer.
   /// </summary>
   class DeleteFileAction : FileAction
   {
      #region Public methods

      /// <summary>
      /// Gets the initial action message
      /// </summary>
      /// <returns></returns>
      public override string getPrepareMsg()
      {
         return "Preparing to delete files";
      }

      /// <summary>
      /// Gets the delete status progress message.
      /// </summary>
      /// <param name="nFilesCopied">Number deleted so far</param>
      /// <param name="nTotalFiles">Total number of files</param>
      /// <returns>The progress messate for status update</returns>
      public override string getProgressMsg(int nFilesCopied, int nTotalFiles)
      {
         return String.Format("Deleting {0:n0} of {1:n0}", nFilesCopied, nTotalFiles);
      }

      /// <summary>
      /// Gets whether to show the copy log info label or not.
      /// </summary>
      /// <returns>False, we do not show copy info, for the Delete action</returns>
      public override bool isShowCopyInfo()
      {
         return false;
      }

      /// <summary>
      /// Gets the final action message.
      /// </summary>
      /// <returns></returns>
      public override string getFinalMsg()
      {
         if (m_dsAction != null)
         {
            // Counts only the rows flagged as deleted, so files that failed still count in the
            // total, e.g. "Deleted 8 of 10 files".
            int nDeleted = m_dsAction.FileStatus.Select("FileDeletedIn=true").Length;
            return String.Format("Deleted {0:n0} of {1:n0} files",
                                                   nDeleted, m_dsAction.FileStatus.Rows.Count);
         }
         return "No action taken";
      }


      /// <summary>
      /// Abstract implementation, must implement, deletes the file on the remote computer.
      /// </summary>
      /// <param name="mgrRemote">The connected remote file manager</param>
      /// <param name="rowDeleteFile">The file to delete</param>
      /// <param name="rowStatus">The status row to fill in</param>
      public override void doFileAction(RemoteFileMgr mgrRemote,
                                       DSSearchComputerFile.SearchComputerFileRow rowDeleteFile,
                                       DSFileAction.FileStatusRow rowStatus)
      {
         // The status flag is set only when deleteFile returns; an exception leaves it false and
         // is recorded by the caller.
         mgrRemote.deleteFile(rowStatus.RemoteFileDs);
         rowStatus.FileDeletedIn = true;
      }
      #endregion
   }
}
