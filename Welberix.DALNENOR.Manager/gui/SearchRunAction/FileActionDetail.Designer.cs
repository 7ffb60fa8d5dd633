namespace Welberix.DALNENOR.Manager.gui.SearchRunAction {
	partial class FileActionDetail {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gridFileStatus = new System.Windows.Forms.DataGridView();
			this.dsetFileActionDesign = new DSFileAction();
			this.bindingStatus = new System.Windows.Forms.BindingSource( this.components );
			this.buttonClose = new System.Windows.Forms.Button();
			this.searchComputerFileIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.remoteFileDsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnLocalFileDs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.messageDsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnFileCopiedIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnFileDeletedIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.searchComputerIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			( (System.ComponentModel.ISupportInitialize)( this.gridFileStatus ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsetFileActionDesign ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.bindingStatus ) ).BeginInit();
			this.SuspendLayout();
			// 
			// gridFileStatus
			// 
			this.gridFileStatus.AllowUserToAddRows = false;
			this.gridFileStatus.AllowUserToDeleteRows = false;
			this.gridFileStatus.AllowUserToResizeRows = false;
			this.gridFileStatus.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.gridFileStatus.AutoGenerateColumns = false;
			this.gridFileStatus.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridFileStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridFileStatus.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.searchComputerFileIdDataGridViewTextBoxColumn,
            this.remoteFileDsDataGridViewTextBoxColumn,
            this.ColumnLocalFileDs,
            this.messageDsDataGridViewTextBoxColumn,
            this.ColumnFileCopiedIn,
            this.ColumnFileDeletedIn,
            this.searchComputerIdDataGridViewTextBoxColumn} );
			this.gridFileStatus.DataSource = this.bindingStatus;
			this.gridFileStatus.Location = new System.Drawing.Point( 13, 13 );
			this.gridFileStatus.MultiSelect = false;
			this.gridFileStatus.Name = "gridFileStatus";
			this.gridFileStatus.ReadOnly = true;
			this.gridFileStatus.RowHeadersVisible = false;
			this.gridFileStatus.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridFileStatus.ShowCellErrors = false;
			this.gridFileStatus.ShowEditingIcon = false;
			this.gridFileStatus.ShowRowErrors = false;
			this.gridFileStatus.Size = new System.Drawing.Size( 558, 198 );
			this.gridFileStatus.TabIndex = 0;
			// 
			// dsetFileActionDesign
			// 
			this.dsetFileActionDesign.DataSetName = "DSFileAction";
			this.dsetFileActionDesign.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// bindingStatus
			// 
			this.bindingStatus.DataMember = "FileStatus";
			this.bindingStatus.DataSource = this.dsetFileActionDesign;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point( 496, 227 );
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size( 75, 23 );
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// searchComputerFileIdDataGridViewTextBoxColumn
			// 
			this.searchComputerFileIdDataGridViewTextBoxColumn.DataPropertyName = "SearchComputerFileId";
			this.searchComputerFileIdDataGridViewTextBoxColumn.HeaderText = "SearchComputerFileId";
			this.searchComputerFileIdDataGridViewTextBoxColumn.Name = "searchComputerFileIdDataGridViewTextBoxColumn";
			this.searchComputerFileIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.searchComputerFileIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// remoteFileDsDataGridViewTextBoxColumn
			// 
			this.remoteFileDsDataGridViewTextBoxColumn.DataPropertyName = "RemoteFileDs";
			this.remoteFileDsDataGridViewTextBoxColumn.HeaderText = "Remote File";
			this.remoteFileDsDataGridViewTextBoxColumn.Name = "remoteFileDsDataGridViewTextBoxColumn";
			this.remoteFileDsDataGridViewTextBoxColumn.ReadOnly = true;
			this.remoteFileDsDataGridViewTextBoxColumn.Width = 250;
			// 
			// ColumnLocalFileDs
			// 
			this.ColumnLocalFileDs.DataPropertyName = "LocalFileDs";
			this.ColumnLocalFileDs.HeaderText = "Copied To";
			this.ColumnLocalFileDs.Name = "ColumnLocalFileDs";
			this.ColumnLocalFileDs.ReadOnly = true;
			this.ColumnLocalFileDs.Width = 250;
			// 
			// messageDsDataGridViewTextBoxColumn
			// 
			this.messageDsDataGridViewTextBoxColumn.DataPropertyName = "MessageDs";
			this.messageDsDataGridViewTextBoxColumn.HeaderText = "Message";
			this.messageDsDataGridViewTextBoxColumn.Name = "messageDsDataGridViewTextBoxColumn";
			this.messageDsDataGridViewTextBoxColumn.ReadOnly = true;
			this.messageDsDataGridViewTextBoxColumn.Width = 150;
			// 
			// ColumnFileCopiedIn
			// 
			this.ColumnFileCopiedIn.DataPropertyName = "FileCopiedIn";
			this.ColumnFileCopiedIn.HeaderText = "Copied";
			this.ColumnFileCopiedIn.Name = "ColumnFileCopiedIn";
			this.ColumnFileCopiedIn.ReadOnly = true;
			this.ColumnFileCopiedIn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnFileCopiedIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnFileDeletedIn
			// 
			this.ColumnFileDeletedIn.DataPropertyName = "FileDeletedIn";
			this.ColumnFileDeletedIn.HeaderText = "Deleted";
			this.ColumnFileDeletedIn.Name = "ColumnFileDeletedIn";
			this.ColumnFileDeletedIn.ReadOnly = true;
			this.ColumnFileDeletedIn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnFileDeletedIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// searchComputerIdDataGridViewTextBoxColumn
			// 
			this.searchComputerIdDataGridViewTextBoxColumn.DataPropertyName = "SearchComputerId";
			this.searchComputerIdDataGridViewTextBoxColumn.HeaderText = "SearchComputerId";
			this.searchComputerIdDataGridViewTextBoxColumn.Name = "searchComputerIdDataGridViewTextBoxColumn";
			this.searchComputerIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.searchComputerIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// FileActionDetail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size( 583, 262 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonClose );
			this.Controls.Add( this.gridFileStatus );
			this.Name = "FileActionDetail";
			this.Text = "Details";
			this.Load += new System.EventHandler( this.FileActionDetail_Load );
			( (System.ComponentModel.ISupportInitialize)( this.gridFileStatus ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsetFileActionDesign ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.bindingStatus ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.DataGridView gridFileStatus;
		private DSFileAction dsetFileActionDesign;
		private System.Windows.Forms.BindingSource bindingStatus;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.DataGridViewTextBoxColumn searchComputerFileIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn remoteFileDsDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLocalFileDs;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageDsDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileCopiedIn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileDeletedIn;
		private System.Windows.Forms.DataGridViewTextBoxColumn searchComputerIdDataGridViewTextBoxColumn;
	}
}
