/*
 * Reserves 34 native bytes marked UnsafeValueType, where a private long names eight and 26 stay
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 34)]
[MiscellaneousBits(65)]
[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
internal struct OpaqueLongBlock34
{
    // Fields
    private long data;
}
