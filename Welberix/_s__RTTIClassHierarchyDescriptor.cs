/*
 * Lays out 20 native bytes with one private int at offset zero and sixteen unnamed bytes after it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 20)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct _s__RTTIClassHierarchyDescriptor
{
    // Fields
    private int data;
}
