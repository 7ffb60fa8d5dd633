/*
 * Supplies 16×16 icons for file-list rows, backed by a single ImageList that grows as new file
 * extensions are seen. The constructor preloads a strip of built-in images, so index 0 and index 1
 * are in place before any lookup. getFileIconImage lowercases the extension and checks a cache of
 * extension-to-index mappings. On a miss it asks the Windows shell for that extension's small
 * icon, appends it to the list and records its index, so each extension reaches the shell at most
 * once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.common
{
    public class FileIconImageList
    {
        /// <summary>
        /// Keys are lowercased extensions, so "TXT" and "txt" share one entry. A file with no
        /// extension uses the "*EMPTY*" key.
        /// </summary>
        private Dictionary<string, int> m_mapIcons = new Dictionary<string, int>();
        private ImageList m_listFileIcons = new ImageList();

        public FileIconImageList()
        {
            //set image size
            m_listFileIcons = new ImageList();
            m_listFileIcons.ColorDepth = ColorDepth.Depth32Bit;
            m_listFileIcons.ImageSize = new Size(16, 16);
            // AddStrip cuts the strip into 16×16 images in order. The fixed indexes 0 and 1 used
            // below depend on that order.
            m_listFileIcons.Images.AddStrip(Images.FileListStrip);

            //map empty extensions to the generic file icon
            m_mapIcons.Add("*EMPTY*", 1);
        }

        public ImageList getImageList()
        {
            return m_listFileIcons;
        }

        public Image getFolderIconImage()
        {
            return m_listFileIcons.Images[0];
        }

        public Image getFileIconImage(string strFileName)
        {
            string strExt = Shared.FileMgr.getExtension(strFileName).ToLower();
            if (strExt.Length == 0)
            {
                strExt = "*EMPTY*"; //ignore empty extensions
            }
            if (!m_mapIcons.ContainsKey(strExt))
            {
                //load extension icon
                Icon icon = getIcon(strExt);
                // If the shell returns no icon, index 1 is used. The mapping is still stored, so a
                // failed extension is never queried again.
                int nIconIndex = 1;

                if (icon != null)
                {
                    m_listFileIcons.Images.Add(icon);
                    nIconIndex = m_listFileIcons.Images.Count - 1;
                }

                //add mapping
                m_mapIcons.Add(strExt, nIconIndex);
            }

            //Get image from image list
            int nIndex = m_mapIcons[strExt];
            return m_listFileIcons.Images[nIndex];
        }

        private Icon getIcon(string strExtension)
        {
            SHFILEINFO shfi = new SHFILEINFO();

            // UseFileAttributes lets the shell answer from the made-up name alone, so no real file
            // needs to exist.
            IntPtr hNew = Win32.SHGetFileInfo("test." + strExtension,
                Win32.FILE_ATTRIBUTE_NORMAL,
                ref shfi,
                (uint)(System.Runtime.InteropServices.Marshal.SizeOf(shfi)),
                Win32.SHGFI.Icon | Win32.SHGFI.SmallIcon | Win32.SHGFI.UseFileAttributes);
            if (hNew != IntPtr.Zero)
            {
                Icon icon_temp = Icon.FromHandle(shfi.hIcon);
                // The icon is cloned before DestroyIcon releases the shell handle, so the returned
                // Icon does not depend on that handle.
                Icon icon = (Icon)icon_temp.Clone();
                Win32.DestroyIcon(icon_temp.Handle);
                return icon;
            }
            return null;
        }
    }
}
