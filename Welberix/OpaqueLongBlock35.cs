/*
 * A 35-byte native block marked UnsafeValueType, its private long covering eight bytes and leaving
 * 27.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 35)]
[MiscellaneousBits(65)]
[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
internal struct OpaqueLongBlock35
{
    // Fields
    private long data;
}
