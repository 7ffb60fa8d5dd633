/*
 * Reserves 43 native bytes under UnsafeValueType, naming only the first eight through a private
 * long.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 43)]
[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct OpaqueLongBlock43
{
    // Fields
    private long data;
}
