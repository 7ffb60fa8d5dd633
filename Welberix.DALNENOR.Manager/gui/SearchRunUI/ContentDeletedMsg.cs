/*
 * Shows a bordered panel stating that search result content is no longer available.
 */
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.gui.SearchRunUI
{
    public partial class ContentDeletedMsg : UserControl
    {
        public ContentDeletedMsg()
        {
            InitializeComponent();
        }
    }
}
