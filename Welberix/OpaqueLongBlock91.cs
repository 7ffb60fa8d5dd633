/*
 * Reserves 91 native bytes as UnsafeValueType, and 83 of them lie past the private long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 91)]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[UnsafeValueType]
[NativeCppClass]
internal struct OpaqueLongBlock91
{
    // Fields
    private long data;
}
