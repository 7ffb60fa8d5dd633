/*
 * A 68-byte UnsafeValueType native block, exposing nothing beyond one private long at its start.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 68)]
[DebugInfoInPDB]
[NativeCppClass]
[UnsafeValueType]
[MiscellaneousBits(65)]
internal struct OpaqueLongBlock68
{
    // Fields
    private long data;
}
