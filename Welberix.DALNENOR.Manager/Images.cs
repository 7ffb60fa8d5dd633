using System.Drawing;

namespace Welberix.DALNENOR.Manager
{
    /// <summary>
    /// The Manager's pictures: plain placeholder bitmaps drawn in code (a page for files, a tab
    /// shape for folders, an arrow for copy, a cross for delete).
    /// </summary>
    internal static class Images
    {
        public static Bitmap Copy { get { return draw(16, true); } }
        public static Bitmap Delete { get { return draw(16, false); } }
        public static Bitmap Copy_Large { get { return draw(48, true); } }
        public static Bitmap Delete_Large { get { return draw(48, false); } }

        /// <summary>
        /// Two 16x16 images side by side: 0 the folder, 1 the generic file.
        /// </summary>
        public static Bitmap FileListStrip
        {
            get
            {
                Bitmap bmp = new Bitmap(32, 16);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    g.FillRectangle(Brushes.Goldenrod, 1, 4, 14, 10);
                    g.FillRectangle(Brushes.Goldenrod, 1, 2, 6, 3);
                    drawPage(g, 16, 16);
                }
                return bmp;
            }
        }

        private static void drawPage(Graphics g, int nLeft, int nSize)
        {
            Rectangle rect = new Rectangle(nLeft + nSize / 8, 0, nSize * 3 / 4 - 1, nSize - 1);
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.Gray, rect);
        }

        private static Bitmap draw(int nSize, bool bCopy)
        {
            Bitmap bmp = new Bitmap(nSize, nSize);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(bCopy ? Color.SeaGreen : Color.Firebrick, nSize / 8f))
            {
                g.Clear(Color.Transparent);
                drawPage(g, 0, nSize);
                if (bCopy)
                {
                    g.DrawLine(pen, nSize / 4, nSize / 2, nSize - 2, nSize / 2);
                    g.DrawLine(pen, nSize * 5 / 8, nSize / 4, nSize - 2, nSize / 2);
                    g.DrawLine(pen, nSize * 5 / 8, nSize * 3 / 4, nSize - 2, nSize / 2);
                }
                else
                {
                    g.DrawLine(pen, nSize / 4, nSize / 4, nSize * 3 / 4, nSize * 3 / 4);
                    g.DrawLine(pen, nSize * 3 / 4, nSize / 4, nSize / 4, nSize * 3 / 4);
                }
            }
            return bmp;
        }
    }
}
