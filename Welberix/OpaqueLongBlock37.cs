/*
 * Marks 37 native bytes UnsafeValueType, and 29 of them lie past the single private long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 37)]
[UnsafeValueType]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct OpaqueLongBlock37
{
    // Fields
    private long data;
}
