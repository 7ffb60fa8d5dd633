/*
 * Integer status codes for a target group: None, Public and Private.
 */
namespace Welberix.DALNENOR.Data.Types
{
  public class TargetGroupStatus
  {
    public const int None = 0;
    public const int Public = 1;
    public const int Private = 2;
  }
}
