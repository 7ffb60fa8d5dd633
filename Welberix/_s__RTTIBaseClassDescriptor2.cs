/*
 * A 36-byte UnsafeValueType native block whose lone private int covers just the first four bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 36)]
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct _s__RTTIBaseClassDescriptor2
{
    // Fields
    private int data;
}
