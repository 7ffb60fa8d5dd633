/*
 * Integer codes for target kinds, with checks for which codes count as groups.
 */
namespace Welberix.DALNENOR.Data.Types
{
 /*
  *  Define target types.
  */
  public class TargetType
  {
      public const int None = 0;
      public const int HostName = 1;
      public const int IPAddress = 2;
      public const int IPRange = 3;
      public const int TargetGroup = 4;
      public const int NetContainer = 5;
      public const int FileList = 6;

      /// <summary>
      /// NetContainer and FileList are external groups; TargetGroup is a group but not external, as
      /// isTypeGroup shows.
      /// </summary>
      public static bool isTypeExternalGroup(int nType)
      {
          return nType == NetContainer || nType == FileList;
      }

      public static bool isTypeGroup(int nType)
      {
          return nType == NetContainer || nType == FileList ||
              nType == TargetGroup;
      }
  }
}
