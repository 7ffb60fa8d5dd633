/*
 * Declares an eight-byte native C++ class with no public members, so its contents stay opaque
 * here.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
internal struct IUnknown
{
    // Fields
    private long data;
}
