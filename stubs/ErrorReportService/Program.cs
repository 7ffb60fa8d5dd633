// Stands in for the outside error-report web service: the program that hosts ReportListener.
// Usage: ErrorReportService.exe <port> [<log file>]   (log file default: ErrorReports.log beside the program)
using System;
using System.IO;

namespace ErrorReportService
{
    static class Program
    {
        static int Main(string[] args)
        {
            int nPort;
            if (args.Length < 1 || !int.TryParse(args[0], out nPort))
            {
                Console.WriteLine("Usage: ErrorReportService.exe <port> [<log file>]");
                return 1;
            }
            string strLogFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorReports.log");
            ReportListener listener = new ReportListener(nPort, strLogFile);
            listener.start();
            Console.WriteLine("Error-report service on http://127.0.0.1:{0}/, reports go to {1}", nPort, strLogFile);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
