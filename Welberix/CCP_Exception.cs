using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

/// <summary>
/// Fixed at 64 bytes; the single long field covers only the first 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 64)]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct CCP_Exception
{
    // Fields
    private long data;

    /// <summary>
    /// The whole assignment is handed to Module1.copyException; both pointers must address 64-byte
    /// CCP_Exception blocks.
    /// </summary>
    public static unsafe void Assign(CCP_Exception* left, CCP_Exception* right)
    {
        Module1.copyException(left, right);
    }
}
