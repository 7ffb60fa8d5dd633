/*
 * An 8-byte native C++ layout whose one private long fills the whole block exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct ICLRRuntimeHost
{
    // Fields
    private long data;
}
