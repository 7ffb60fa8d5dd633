/*
 * Lays out 69 native bytes marked UnsafeValueType, where a private long names eight and 61 stay
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 69)]
[NativeCppClass]
[DebugInfoInPDB]
[UnsafeValueType]
[MiscellaneousBits(65)]
internal struct OpaqueLongBlock69
{
    // Fields
    private long data;
}
