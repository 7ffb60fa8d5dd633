/*
 * Holds 55 opaque native bytes marked UnsafeValueType, and a private long covers the first eight
 * of them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 55)]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[UnsafeValueType]
internal struct OpaqueLongBlock55
{
    // Fields
    private long data;
}
