/*
 * Reserves 72 UnsafeValueType native bytes, where one private long covers offset zero and the
 * other 64 are unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 72)]
[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct OpaqueLongBlock72
{
    // Fields
    private long data;
}
