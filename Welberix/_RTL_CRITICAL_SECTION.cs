/*
 * Holds 40 opaque native bytes, where a private long covers eight and the other 32 are unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 40)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct _RTL_CRITICAL_SECTION
{
    // Fields
    private long data;
}
