/*
 * Integer status codes for a target, from None (0) to Inactive (3).
 */
namespace Welberix.DALNENOR.Data.Types
{
   public class TargetStatus
   {
     public const int None = 0;
     public const int Active = 1;
     public const int Deleted = 2;
     public const int Inactive = 3;
   }
}
