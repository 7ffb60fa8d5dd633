using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

/// <summary>
/// Windows OVERLAPPED block for the pipe's asynchronous I/O; the stand-in NamedPipe does not use it.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
internal struct _OVERLAPPED
{
    // Fields
    private long data;
}
