/*
 * Reports a fixed version number, 3, to any caller.
 */
using System;

namespace Welberix.DALNENOR.Shared
{
    public class Version
    {
        public static int getVersion()
        {
            return 3;
        }
    }
}
