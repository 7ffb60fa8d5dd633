/*
 * A 52-byte native C++ block under UnsafeValueType whose lone private long leaves 44 bytes
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 52)]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[NativeCppClass]
[UnsafeValueType]
internal struct OpaqueLongBlock52
{
    // Fields
    private long data;
}
