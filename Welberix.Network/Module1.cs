using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native helpers of this assembly: operator new/delete, the pipe event's destructor and the
/// 64-bit Windows check.
/// </summary>
internal static class Module1
{
    public static unsafe void* @new(ulong nSize)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)(long)nSize);
    }

    public static unsafe void delete(void* p)
    {
        if (p != null)
            Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>
    /// Event destructor: clears the handle it holds (the memory is freed by delete).
    /// </summary>
    public static unsafe void destroyEvent(CDVEvent* pEvent)
    {
        *(long*)pEvent = 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is64BitWindows(CWNet* pNet)
    {
        return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.Is64BitOperatingSystem;
    }
}
