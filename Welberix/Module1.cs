using System;
using System.Runtime.InteropServices;

/// <summary>
/// Stands in for the native helpers of the C++/CLI build: the factories hand out zeroed blocks
/// of the algorithm structs' size, which the crypto classes hold until delete frees them.
/// </summary>
internal static unsafe class Module1
{
    private static void* alloc(int nSize)
    {
        void* p = (void*)Marshal.AllocHGlobal(nSize);
        for (int i = 0; i < nSize; i++)
            ((byte*)p)[i] = 0;
        return p;
    }

    internal static INTERNAL_IFC.ICompressionAlgorithm* createCompressionAlgorithm()
    {
        return (INTERNAL_IFC.ICompressionAlgorithm*)alloc(sizeof(INTERNAL_IFC.ICompressionAlgorithm));
    }

    internal static INTERNAL_IFC.ISigningAlgorithm* createSigningAlgorithm()
    {
        return (INTERNAL_IFC.ISigningAlgorithm*)alloc(sizeof(INTERNAL_IFC.ISigningAlgorithm));
    }

    internal static void copyException(CCP_Exception* left, CCP_Exception* right)
    {
        Buffer.MemoryCopy(right, left, sizeof(CCP_Exception), sizeof(CCP_Exception));
    }

    internal static void delete(void* p)
    {
        if (p != null)
            Marshal.FreeHGlobal((IntPtr)p);
    }
}
