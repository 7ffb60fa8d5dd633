/*
 * Holds 36 opaque native bytes, with one private int in the opening four and nothing else
 * declared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 36)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct OpaqueIntBlock36
{
    // Fields
    private int data;
}
