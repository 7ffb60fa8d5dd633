/*
 * Collects exceptions in a static in-memory log table and sends error reports to a web service.
 * reportException appends a row under a lock and raises ErrorLogChanged. clearLog empties the
 * table and raises the same event, while isLogEmpty and getErrorLog read under the same lock.
 * sendErrorReport starts an asynchronous report, shows a modal progress dialog, then shows the
 * status text that the completion handler wrote into a shared ReportErrorState.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

using Welberix.Crypto;

using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data.Types;
using static Welberix.DALNENOR.Data.DSLog;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Core.WelberixErrorReporting;

namespace Welberix.DALNENOR.Core
{
    public class ErrorMgr
    {
        public delegate void ErrorLogChangedHandler();
        public static event ErrorLogChangedHandler ErrorLogChanged;

        /// <summary>
        /// Passed as the asynchronous call's user state, so the completion handler can leave a
        /// message for sendErrorReport to show.
        /// </summary>
        private class ReportErrorState
        {
            public string m_strMsg = "";
        };

        /// <summary>
        /// Read from and written to application config on every access. With nothing stored, it
        /// reads as true.
        /// </summary>
        public static bool DebugMode
        {
            get
            {
                ApplicationConfigData dataConfig = new ApplicationConfigData();
                return dataConfig.getConfigBoolean( Constant.Config_DebugMode, true );
            }
            set
            {
                ApplicationConfigData dataConfig = new ApplicationConfigData();
                dataConfig.updateConfig( Constant.Config_DebugMode, value );
            }
        }

        public void sendErrorReport( string strFromEmail, string strMsg )
        {
            // The full message is sent as LZMA-compressed UTF-8 bytes, while the plain-text part
            // is cut to its first 102400 characters. A 300000-character message sends 102400
            // characters plus the compressed whole.
            byte[] byteText = Encoding.UTF8.GetBytes( strMsg );
            MemoryStream msUncompress = new MemoryStream( byteText );
            MemoryStream msCompress = new MemoryStream();
            using( CLZMACoder clzma = new CLZMACoder() )
            {
                clzma.Compress( msUncompress, (ulong)msUncompress.Length, msCompress );
            }

            ReportErrorState state = new ReportErrorState();

            int nMaxLength = Math.Min( strMsg.Length, 102400 );
            ErrorReporting webErrorReport = new ErrorReporting();
            webErrorReport.ReportErrorAsync( strFromEmail, 7, strMsg.Substring( 0, nMaxLength ), msCompress.ToArray(), state );
            webErrorReport.ReportErrorCompleted += new ReportErrorCompletedEventHandler( reportErr_ReportErrorCompleted );

            ReportErrorProgress progress = new ReportErrorProgress( webErrorReport );
            // Cancel stops the request and returns without a message box. Otherwise the box shows
            // whatever the completion handler stored, which is empty if the handler has not run.
            if( progress.ShowDialog() == DialogResult.Cancel )
            {
                webErrorReport.CancelAsync( state );
                return;
            }
            MessageBox.Show( state.m_strMsg, "Error Report Status" );
        }

        void reportErr_ReportErrorCompleted( object sender, ReportErrorCompletedEventArgs e )
        {
            ReportErrorState state = (ReportErrorState)e.UserState;
            // The text is "Cancelled" on cancel, the exception message on error, and the service's
            // result string otherwise.
            if( !e.Cancelled )
                state.m_strMsg = e.Error != null ? e.Error.Message : e.Result;
            else
                state.m_strMsg = "Cancelled";
        }

        private static LogDataTable m_tableGlobal = new LogDataTable();

        public static void reportException( string strActivity, Exception excp )
        {
            reportException( strActivity, excp, "" );
        }

        public static void reportException( string strActivity, Exception excp, string strExtraData )
        {
            lock( m_tableGlobal )
            {
                LogRow rowLog = m_tableGlobal.NewLogRow();
                rowLog.LogId = Constant.NoId;
                rowLog.LogDt = DateTime.Now;
                rowLog.OriginalLogMsg = excp.Message + "\r\n" + excp.StackTrace;
                if( strExtraData.Length > 0 )
                    rowLog.OriginalLogMsg += "\r\n\r\nMore:\r\n" + strExtraData;
                rowLog.LogMsg = excp.Message;
                rowLog.LogActivity = strActivity;
                // UniqueId is the row count before adding, so ids run 0, 1, 2 and start again at 0
                // after clearLog.
                rowLog.UniqueId = m_tableGlobal.Rows.Count;
                rowLog.LogStatus = "Error";
                m_tableGlobal.AddLogRow( rowLog );
            }
            // Raised after the lock is released, so handlers run without holding it.
            if( ErrorLogChanged != null )
                ErrorLogChanged();
        }
        public static bool isLogEmpty()
        {
            lock( m_tableGlobal )
            {
                return m_tableGlobal.Rows.Count == 0;
            }
        }
        public static void clearLog()
        {
            lock( m_tableGlobal )
            {
                m_tableGlobal.Clear();
            }
            if( ErrorLogChanged != null )
                ErrorLogChanged();
        }
        public static string getErrorLog()
        {
            lock( m_tableGlobal )
            {
                StringBuilder sbRet = new StringBuilder();
                // Each entry holds its time in the general short format, the activity, the message
                // with its stack trace and extra data, and then a dashed separator line.
                foreach( LogRow rowError in m_tableGlobal )
                    sbRet.AppendFormat( "{0:g} - {1}\r\n{2}\r\n-------------\r\n", rowError.LogDt, rowError.LogActivity, rowError.OriginalLogMsg );

                return sbRet.ToString();
            }
        }
    }
}
