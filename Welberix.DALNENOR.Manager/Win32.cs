/*
 * Exposes shell32 and user32 calls for getting file icons and type information from the Windows
 * shell. The SHGFI flags select what SHGetFileInfo fills into the SHFILEINFO structure. The public
 * wrapper returns IntPtr.Zero on non-NT platforms instead of calling into shell32. An icon handle
 * obtained this way is released with DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;


namespace Welberix.DALNENOR.Manager
{
    class Win32
    {
        [Flags]
        public enum SHGFI : uint
        {
            Icon = 0x00000100,
            DisplayName = 0x00000200,
            TypeName = 0x00000400,
            Attributes = 0x00000800,
            IconLocation = 0x00001000,
            ExeType = 0x00002000,
            SysIconIndex = 0x00004000,
            LinkOverlay = 0x00008000,
            Selected = 0x00010000,
            Attr_Specified = 0x00020000,
            /// <summary>
            /// LargeIcon is zero, so it is the size used whenever SmallIcon is not combined in.
            /// </summary>
            LargeIcon = 0x00000000,
            SmallIcon = 0x00000001,
            OpenIcon = 0x00000002,
            ShellIconSize = 0x00000004,
            PIDL = 0x00000008,
            UseFileAttributes = 0x00000010,
            AddOverlays = 0x00000020,
            OverlayIndex = 0x00000040,
        }
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        private static extern IntPtr shGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            SHGFI uFlags
            );
        /// <summary>
        /// Off Windows there is no shell32: no handle is returned, so callers use their generic icon.
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, SHGFI uFlags)
        {
            // Any platform other than Win32NT, such as Unix, skips the native call entirely.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;
            return shGetFileInfo(pszPath, dwFileAttributes, ref psfi, cbSizeFileInfo, uFlags);
        }
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public extern static bool DestroyIcon(IntPtr handle);
        public static uint FILE_ATTRIBUTE_NORMAL = 0x00000080;


    }
}
