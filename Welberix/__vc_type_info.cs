/*
 * Declares fixed-size native C++ layouts in the global namespace and in the
 * CrtImplementationDetails, ATL and INTERNAL_IFC namespaces, each exposing its bytes through
 * nothing but one private long. Every INTERNAL_IFC type is exactly eight bytes, and four of them
 * serve as pointer targets for the crypto wrappers: CAESCryptography holds ISymmetricAlgorithm and
 * ICryptoAlgorithm pointers, CRSACryptography holds IPublicKeyAlgorithm and ICryptoAlgorithm
 * pointers, and CRSASigningCrypto holds an ISigningAlgorithm pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

/// <summary>
/// Takes 24 bytes, of which the private long covers eight, and it is the only struct in this file
/// marked UnsafeValueType.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 24)]
[NativeCppClass]
[UnsafeValueType]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct type_info
{
    // Fields
    private long data;
}

namespace CrtImplementationDetails
{
    /// <summary>
    /// Exactly eight bytes, so the private long fills the whole block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct LanguageSupport
    {
        // Fields
        private long data;
    }
}

namespace ATL
{
    /// <summary>
    /// Sized at 72 bytes, the same as _ATL_OBJMAP_ENTRY30 below, with a field for just the first
    /// eight.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 72)]
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct CAtlComModule
    {
        // Fields
        private long data;
    }

    /// <summary>
    /// Spans 24 bytes, with the private long covering only the first eight.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 24)]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct CStringData
    {
        // Fields
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [MiscellaneousBits(65)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct IAtlStringMgr
    {
        // Fields
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 72)]
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(65)]
    internal struct _ATL_OBJMAP_ENTRY30
    {
        // Fields
        private long data;
    }
}

namespace INTERNAL_IFC
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    internal struct ICompressionAlgorithm
    {
        // Fields
        private long data;
    }

    /// <summary>
    /// Pointed to by m_pCrypto in both CAESCryptography and CRSACryptography.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [NativeCppClass]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    internal struct ICryptoAlgorithm
    {
        // Fields
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct IFLStream
    {
        // Fields
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    [NativeCppClass]
    internal struct ILogMgr
    {
        // Fields
        private long data;
    }

    /// <summary>
    /// Target of the m_pRSA pointer in CRSACryptography.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(65)]
    internal struct IPublicKeyAlgorithm
    {
        // Fields
        private long data;
    }

    /// <summary>
    /// Target of m_pSigner in CRSASigningCrypto, which its constructor fills from
    /// Module1.createSigningAlgorithm.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [NativeCppClass]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    internal struct ISigningAlgorithm
    {
        // Fields
        private long data;
    }

    /// <summary>
    /// Target of the m_pAES pointer in CAESCryptography.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 8)]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct ISymmetricAlgorithm
    {
        // Fields
        private long data;
    }
}
