/*
 * Shows one FileAction's per-file status in a read-only grid; the constructor keeps the action,
 * and on Load the grid is bound to the action's status data.
 */
using System;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction {
	public partial class FileActionDetail : Form {

		private FileAction m_action;

		public FileActionDetail(FileAction action) {
			this.m_action = action;
			InitializeComponent();
		}

		private void FileActionDetail_Load(object sender, EventArgs e) {
			this.bindingStatus.DataSource = m_action.getFileStatusDS();
			// Both copy-related columns follow the same isShowCopyInfo flag, so they are shown or
			// hidden together.
			this.gridFileStatus.Columns["ColumnFileCopiedIn"].Visible = m_action.isShowCopyInfo();
			this.gridFileStatus.Columns["ColumnLocalFileDs"].Visible = m_action.isShowCopyInfo();
		}
	}
}
