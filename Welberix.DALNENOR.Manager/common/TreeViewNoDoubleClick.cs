using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// A TreeView that ignores a double click, so it neither expands nor collapses a node.
    /// </summary>
    public class TreeViewNoDoubleClick : TreeView
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
                return;
            base.WndProc(ref m);
        }
    }
}
