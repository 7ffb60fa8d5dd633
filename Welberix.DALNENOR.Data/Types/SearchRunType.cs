/*
 * Integer codes for search run types: None, Auto and Manual.
 */
namespace Welberix.DALNENOR.Data.Types
{
  public class SearchRunType
  {
      public const int None = 0;
      public const int Auto = 1;
      public const int Manual = 2;
  }
}
