/*
 * Thirty-six opaque native bytes with UnsafeValueType, where one private long occupies offsets
 * zero through seven.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct OpaqueLongBlock36
{
    // Fields
    private long data;
}
