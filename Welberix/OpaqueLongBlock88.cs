/*
 * An 88-byte native C++ block marked UnsafeValueType, its single private long spanning the first
 * eight.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 88)]
[DebugInfoInPDB]
[UnsafeValueType]
[MiscellaneousBits(65)]
[NativeCppClass]
internal struct OpaqueLongBlock88
{
    // Fields
    private long data;
}
