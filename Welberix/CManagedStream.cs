/*
 * Marks a native C++ class laid out as 16 opaque bytes, with one private long at offset zero.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 16)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct CManagedStream
{
    // Fields
    private long data;
}
