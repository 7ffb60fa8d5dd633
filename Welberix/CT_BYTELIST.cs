/*
 * Occupies 32 bytes as a native C++ class, and only the first eight map to a declared field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 32)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal struct CT_BYTELIST
{
    // Fields
    private long data;
}
