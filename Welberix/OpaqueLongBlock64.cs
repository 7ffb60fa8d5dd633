/*
 * Reserves 64 native bytes as UnsafeValueType, and 56 lie beyond the private long at offset zero.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 64)]
[UnsafeValueType]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[NativeCppClass]
internal struct OpaqueLongBlock64
{
    // Fields
    private long data;
}
