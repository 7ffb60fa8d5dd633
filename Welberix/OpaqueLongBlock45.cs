/*
 * A 45-byte UnsafeValueType native block whose private long spans eight bytes, leaving the
 * remaining 37 unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 45)]
[MiscellaneousBits(65)]
[NativeCppClass]
[UnsafeValueType]
[DebugInfoInPDB]
internal struct OpaqueLongBlock45
{
    // Fields
    private long data;
}
