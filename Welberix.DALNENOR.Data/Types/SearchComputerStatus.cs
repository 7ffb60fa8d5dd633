/*
 * Integer status codes for a computer taking part in a search, with helpers that group the codes
 * and map a client's text status onto a code.
 */
namespace Welberix.DALNENOR.Data.Types
{    
	/// <summary>
	///  Store the type of the status.
	/// </summary>
	public class SearchComputerStatus
	{
        public const int None = 0;
        public const int Starting = 1;
        public const int WaitingForProgress = 2;
        public const int Running = 3;
        public const int Finished = 4;
        public const int NotResponding = 5;
        public const int Cancelled = 6;
        public const int Error = 7;
        public const int ClientNotStarted = 8;
        public const int ResultsReady = 9;
        public const int Queueing = 10;
        public const int WaitingForResults = 11;
        public const int Cancelling = 12;
        public const int CancelRequest = 13;
        public const int Running_RetrievingResults = 14;
        
        /// <summary>
        /// Cancelled, Cancelling and CancelRequest count as cancel states; NotResponding is neither
        /// a cancel state nor a running state.
        /// </summary>
        public static bool isCancelStatus(int nStatus)
        {
            switch (nStatus)
            {
            case Cancelled:
            case Cancelling:
            case CancelRequest:
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// ResultsReady counts as running here, but Finished, Error, NotResponding,
        /// ClientNotStarted and the cancel codes do not.
        /// </summary>
        public static bool isRunningStatus(int nStatus)
        {
            return nStatus == Starting || 
                   nStatus == WaitingForProgress || 
                   nStatus == Running || 
                   nStatus == ResultsReady || 
                   nStatus == Queueing || 
                   nStatus == WaitingForResults ||
                   nStatus == Running_RetrievingResults;
        }
        
        /// <summary>
        /// Matches the exact, case-sensitive text; for example "finished" gives ResultsReady, not
        /// Finished. "unknown", any other text and null all give Error, so None is never returned.
        /// </summary>
        public static int decodeClientStatus(string strResponseStatus)
        {
            // Default value if discrimination fails.
            int nStatus = None;
            switch (strResponseStatus)
            {
                case "running":
                    nStatus = Running;
                    break;
                case "not started":
                    nStatus = ClientNotStarted;
                    break;
                case "finished":
                    nStatus = ResultsReady;
                    break;
                case "error":
                    nStatus = Error;
                    break;
                case "cancelled":
                    nStatus = Cancelled;
                    break;
                case "unknown":
                    nStatus = Error;
                    break;
                default:
                    nStatus = Error;
                    break;
            }
            return nStatus;
        }
    }
}
