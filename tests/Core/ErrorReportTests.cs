using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ErrorReportService;
using Welberix.Crypto;
using Welberix.DALNENOR.Core.WelberixErrorReporting;
using Xunit;

namespace Welberix.Tests.Core
{
    public class ErrorReportTests
    {
        [Fact]
        public void ReportReachesServiceAndGivesItsAnswer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string strLog = Path.GetTempFileName();
            ReportListener service = new ReportListener(nPort, strLog);
            service.start();
            try
            {
                // As ErrorMgr.sendErrorReport sends it: the plain text and its LZMA copy.
                string strMsg = "Disk full\r\n   at Welberix.DALNENOR.Core.ExportMgr";
                byte[] byteText = Encoding.UTF8.GetBytes(strMsg);
                MemoryStream msCompress = new MemoryStream();
                using (CLZMACoder coder = new CLZMACoder())
                    coder.Compress(new MemoryStream(byteText), (ulong)byteText.Length, msCompress);

                ErrorReporting ws = new ErrorReporting();
                ws.Url = "http://127.0.0.1:" + nPort + "/webservice/errorreporting.asmx";
                ReportErrorCompletedEventArgs args = null;
                ManualResetEvent done = new ManualResetEvent(false);
                ws.ReportErrorCompleted += (s, e) => { args = e; done.Set(); };
                object state = new object();
                ws.ReportErrorAsync("user@example.com", 7, strMsg, msCompress.ToArray(), state);

                Assert.True(done.WaitOne(30000));
                Assert.Same(state, args.UserState);
                Assert.Equal("Report 1 received", args.Result);
                Assert.Contains("from user@example.com, product 7\n" + strMsg, File.ReadAllText(strLog));
            }
            finally
            {
                File.Delete(strLog);
            }
        }
    }
}
