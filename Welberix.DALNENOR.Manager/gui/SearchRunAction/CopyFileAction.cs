using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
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
   /// The file action that copies the found files to a local folder, optionally deleting them.
   /// </summary>
   public class CopyFileAction : FileAction
   {
      #region Public methods

      /// <summary>
      /// Gets the initial action message
      /// </summary>
      /// <returns></returns>
      public override string getPrepareMsg()
      {
         return "Preparing to start copy";
      }

      /// <summary>
      /// Gets the copy status progress message.
      /// </summary>
      /// <param name="nFilesCopied">Number copied so far</param>
      /// <param name="nTotalFiles">Total number of files</param>
      /// <returns>The progress messate for status update</returns>
      public override string getProgressMsg(int nFilesCopied, int nTotalFiles)
      {
         return String.Format("Copying {0:n0} of {1:n0}", nFilesCopied, nTotalFiles);
      }

      /// <summary>
      /// Gets whether to show the copyLogInfo label alo.
      /// </summary>
      /// <returns>True, since this is the Copy action</returns>
      public override bool isShowCopyInfo()
      {
         return true;
      }

      /// <summary>
      /// Gets the final action message.
      /// </summary>
      /// <returns></returns>
      public override string getFinalMsg()
      {
         if (m_dsAction != null)
         {
            // The total includes failed rows, so a run with two failures out of ten reads "Copied
            // 8 of 10 files".
            int nCopied = m_dsAction.FileStatus.Select("FileCopiedIn=true").Length;
            string strStatusFinal = String.Format("Copied {0:n0} of {1:n0} files",
                                                   nCopied, m_dsAction.FileStatus.Rows.Count);
            if (m_parms.DeleteFiles)
            {
               int nDeleted = m_dsAction.FileStatus.Select("FileDeletedIn=true").Length;
               strStatusFinal += String.Format(" (Deleted {0:n0})", nDeleted);
            }
            return strStatusFinal;
         }
         return "No action taken";
      }


      /// <summary>
      /// Abstract implementation, must implement, does the copy action specific file copy, such as
      /// just copying, copying and preserving folders, deleting, etc.
      /// </summary>
      /// <param name="mgrRemote">The connected remote file manager</param>
      /// <param name="rowCopyFile">The file to copy</param>
      /// <param name="rowStatus">The status row to fill in</param>
      public override void doFileAction(RemoteFileMgr mgrRemote,
                                       DSSearchComputerFile.SearchComputerFileRow rowCopyFile,
                                       DSFileAction.FileStatusRow rowStatus)
      {
         // The folder flag is stored as the string "1", not as a bool.
         if (rowCopyFile.SearchComputerFileFolderIn == "1")
            throw new Exception("Folders cannot be copied, only files.");

         // Generate fully qualified destination filename
         string strOutFile;
         if (m_parms.PreserveFolderHierarchy)
         {
            // Determine full outpath
            string strOutPath = m_parms.CopyTo;
            String strPath = rowCopyFile.SearchComputerFilePathNm.Replace(":", "");
            // A UNC path keeps its share as the top folder, e.g. \\pc1\share\dir gives
            // CopyTo\pc1\share\dir; a drive path C:\dir gets the remote computer name added
            // instead, giving CopyTo\pc1\C\dir.
            if (strPath.StartsWith(@"\"))// \\remote_name\C$\in_path
               strPath = strPath.TrimStart('\\'); // from path = C$
            else
               strOutPath = Path.Combine(strOutPath, mgrRemote.RemoteComputer); // Add remote comni name

            // A rooted path (/dir) would make Path.Combine drop the destination, so it is made relative.
            strPath = strPath.TrimStart('/');
            // Append the from path
            strOutPath = Path.Combine(strOutPath, strPath);
            // Creates every missing folder and does nothing if they already exist.
            Directory.CreateDirectory(strOutPath);
            // Add the file
            strOutFile = Path.Combine(strOutPath, rowCopyFile.SearchComputerFileNm); // strToPath + name
            // Reserve it, so to return back the actual copied name.
            strOutFile = this.reserveFileName(strOutFile, "Copy");
         }
         else
         {
            strOutFile = Path.Combine(m_parms.CopyTo, rowCopyFile.SearchComputerFileNm);
            // Reserve it, so to return back the actual copied name.
            strOutFile = this.reserveFileName(strOutFile, mgrRemote.RemoteComputer);
         }
         // Copy the file...
         try
         {
            mgrRemote.getFile(rowStatus.RemoteFileDs, strOutFile);
         }
         catch 
         {
            // Removes the placeholder reserved above, so a failed copy leaves no empty or partial
            // file behind.
            File.Delete(strOutFile); // Intorduced to fix ticket: #1269
            throw;
         }

         rowStatus.LocalFileDs = strOutFile;
         rowStatus.FileCopiedIn = true;

         // The remote original is deleted only after the copy succeeded, because a failed getFile
         // rethrows first.
         if (m_parms.DeleteFiles)
         {
            mgrRemote.deleteFile(rowStatus.RemoteFileDs);
            rowStatus.FileDeletedIn = true;
         }
      }
      #endregion

      #region Private methods

      /// <summary>
      /// Check/Reserve file name and return the actual path-name
      /// </summary>
      /// <param name="strFullName"></param>
      /// <returns></returns>
      private string reserveFileName(string strFullName, string strPostFixUnique)
      {
         string strCheck = strFullName;
         string strRet = "";

         // CreateNew makes the check and the claim one step, so two copies cannot reserve the same
         // name. The tries go x.txt, then "x - pc1.txt", then "x - pc1 (1).txt" and so on; if all
         // 99999 names are taken, "" is returned.
         for (int i = 0; strRet.Length == 0 && i < 99999; i++)
         {
            try
            {
               FileStream f = File.Open(strCheck, FileMode.CreateNew);
               f.Close();
               strRet = strCheck;
            }
            catch (IOException ex)
            {
               // An IOException for a file that does not exist, such as a missing folder or a
               // denied path, is rethrown rather than retried.
               if (File.Exists(strCheck))
               {
                  // Rebuild full name from path, name, and extension
                  string strName = Path.GetFileNameWithoutExtension(strFullName);
                  string strExt = Path.GetExtension(strFullName);
                  string strPath = Path.GetDirectoryName(strFullName);
                  strCheck = String.Format("{0} - {1}", Path.Combine(strPath, strName), strPostFixUnique);
                  if (i > 0)
                     strCheck += String.Format(" ({0})", i);
                  strCheck += strExt;
               }
               else
                  throw ex;
            }

         }
         return strRet;
      }



      #endregion
   }
}
