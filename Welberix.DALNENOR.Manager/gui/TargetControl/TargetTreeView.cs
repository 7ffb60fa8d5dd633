/*
 * Tree view whose selected node's Tag is read as an int target id, giving Constant.NoId when no
 * node is selected.
 */
using System.Windows.Forms;
using Welberix.DALNENOR.Shared;
namespace Welberix.DALNENOR.Manager.gui.TargetControl
{
  using common;
  using TargetTree;
  class TargetTreeView : TreeViewNoDoubleClick, ITargetList
  {
    public int SelectedTargetId
    {
      get
      {
        TreeNode node = SelectedNode;

        if( node != null )
        {
          return ( int )node.Tag;
        }
        return Constant.NoId;
      }
    }
  }
}
