/*
 * Integer status codes for a search run, numbered 0 to 6.
 */
namespace Welberix.DALNENOR.Data.Types
{
	/// <summary>
	///  Store the type of the status.
	/// </summary>
	public class SearchRunStatus
	{
        public const int None = 0;
        public const int Starting = 1;
        public const int Finished = 2;
        public const int Error = 3;
        public const int Running = 4;
        public const int Abandoned = 5;
        public const int Deleted = 6;

        /// <summary>
        /// Only Running counts; Starting, for example, returns false.
        /// </summary>
        public static bool isRunning(int nStatus)
        {
            return nStatus == Running;
        }
    }
}
