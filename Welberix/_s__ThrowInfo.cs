/*
 * A 28-byte native C++ block whose private int covers four bytes, leaving the remaining 24
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 28)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct _s__ThrowInfo
{
    // Fields
    private int data;
}
