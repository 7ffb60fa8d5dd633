/*
 * Holds a 16-byte native C++ value opaquely, and managed code sees just its leading private long.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 16)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct CDisplayToLog
{
    // Fields
    private long data;
}
