/*
 * Declares an empty class with no members, fields or behavior.
 */
namespace Welberix.DALNENOR.Manager
{
    class Cache
    {
    }
}
