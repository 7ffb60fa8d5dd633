/*
 * Reserves 20 native bytes, where a private int names the first four and the other sixteen stay
 * unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 20)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct OpaqueIntBlock20A
{
    // Fields
    private int data;
}
