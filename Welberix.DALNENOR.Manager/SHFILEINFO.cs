using System;
using System.Runtime.InteropServices;

namespace Welberix.DALNENOR.Manager
{
    /// <summary>
    /// What Win32.SHGetFileInfo fills in (ANSI layout, as its DllImport names no character set).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
