/*
 * Integer codes for delete history kinds: All, File and Content, numbered 1 to 3.
 */
namespace Welberix.DALNENOR.Data.Types
{
    /*
     *  Define delete history types.
     */
    public class DeleteHistoryType
    { 
        public const int All = 1;
        public const int File = 2;
        public const int Content = 3;
    }
}
