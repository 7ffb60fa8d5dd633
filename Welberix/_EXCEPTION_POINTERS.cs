/*
 * A 16-byte native C++ block whose private long covers the first half, leaving the rest unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 16)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct _EXCEPTION_POINTERS
{
    // Fields
    private long data;
}
