/*
 * Reserves 16 native bytes marked UnsafeValueType, where a private int names four and twelve stay
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 16)]
[DebugInfoInPDB]
[NativeCppClass]
[UnsafeValueType]
[MiscellaneousBits(65)]
internal struct _GUID
{
    // Fields
    private int data;
}
