/*
 * Reserves 12 native bytes, and its private int covers the first four, leaving eight unnamed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 12)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct OpaqueIntBlock12A
{
    // Fields
    private int data;
}
