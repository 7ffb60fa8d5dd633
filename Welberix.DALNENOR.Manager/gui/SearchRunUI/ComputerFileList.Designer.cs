namespace Welberix.DALNENOR.Manager.gui.SearchRunUI
{
    partial class ComputerFileList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_bindingFileList = new System.Windows.Forms.BindingSource(this.components);
            this.m_dsetFileList = new Welberix.DALNENOR.Data.DSSearchComputerFile();
            this.contextMenuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.gridFileList = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SearchComputerFileTypeDs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSearchComputerFileId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingFileList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsetFileList)).BeginInit();
            this.contextMenuFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingFileList
            // 
            this.m_bindingFileList.DataMember = "SearchComputerFile";
            this.m_bindingFileList.DataSource = this.m_dsetFileList;
            // 
            // m_dsetFileList
            // 
            this.m_dsetFileList.DataSetName = "DSSearchComputerFile";
            this.m_dsetFileList.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // contextMenuFile
            // 
            this.contextMenuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuCopy,
            this.toolStripMenuDelete});
            this.contextMenuFile.Name = "contextMenuFile";
            this.contextMenuFile.Size = new System.Drawing.Size(153, 70);
            // 
            // toolStripMenuCopy
            // 
            this.toolStripMenuCopy.Image = global::Welberix.DALNENOR.Manager.Images.Copy;
            this.toolStripMenuCopy.Name = "toolStripMenuCopy";
            this.toolStripMenuCopy.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuCopy.Text = "Copy Files...";
            this.toolStripMenuCopy.Click += new System.EventHandler(this.toolStripMenuCopy_Click);
            // 
            // toolStripMenuDelete
            // 
            this.toolStripMenuDelete.Image = global::Welberix.DALNENOR.Manager.Images.Delete;
            this.toolStripMenuDelete.Name = "toolStripMenuDelete";
            this.toolStripMenuDelete.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuDelete.Text = "Delete Files...";
            this.toolStripMenuDelete.Click += new System.EventHandler(this.toolStripMenuDelete_Click);
            // 
            // gridFileList
            // 
            this.gridFileList.AllowUserToAddRows = false;
            this.gridFileList.AllowUserToDeleteRows = false;
            this.gridFileList.AllowUserToResizeRows = false;
            this.gridFileList.AutoGenerateColumns = false;
            this.gridFileList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridFileList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFileList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnPath,
            this.ColumnSize,
            this.ColumnHits,
            this.SearchComputerFileTypeDs,
            this.ColumnModified,
            this.ColumnSearchComputerFileId});
            this.gridFileList.ContextMenuStrip = this.contextMenuFile;
            this.gridFileList.DataSource = this.m_bindingFileList;
            this.gridFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFileList.Location = new System.Drawing.Point(0, 0);
            this.gridFileList.Name = "gridFileList";
            this.gridFileList.ReadOnly = true;
            this.gridFileList.RowHeadersVisible = false;
            this.gridFileList.RowTemplate.Height = IMAGE_PADDING;
            this.gridFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFileList.Size = new System.Drawing.Size(150, 150);
            this.gridFileList.StandardTab = true;
            this.gridFileList.TabIndex = 1;
            this.gridFileList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gridFileList_CellPainting);
            this.gridFileList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridFileList_ColumnHeaderMouseClick);
            this.gridFileList.SelectionChanged += new System.EventHandler(this.gridFileList_SelectionChanged);
            this.gridFileList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridFileList_MouseDown);
            this.gridFileList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridFileList_MouseMove);
            this.gridFileList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridFileList_MouseUp);
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "SearchComputerFileNm";
            this.ColumnName.FillWeight = 21.33165F;
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnName.Width = 120;
            // 
            // ColumnPath
            // 
            this.ColumnPath.DataPropertyName = "SearchComputerFilePathNm";
            this.ColumnPath.FillWeight = 369.5431F;
            this.ColumnPath.HeaderText = "Path";
            this.ColumnPath.Name = "ColumnPath";
            this.ColumnPath.ReadOnly = true;
            this.ColumnPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnPath.Width = 200;
            // 
            // ColumnSize
            // 
            this.ColumnSize.DataPropertyName = "ComputeFileSizeKB";
            dataGridViewCellStyle1.Format = "#,##0 KB";
            this.ColumnSize.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnSize.HeaderText = "Size";
            this.ColumnSize.Name = "ColumnSize";
            this.ColumnSize.ReadOnly = true;
            // 
            // ColumnHits
            // 
            this.ColumnHits.DataPropertyName = "SearchComputerFileHitCountNr";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "#,##0";
            this.ColumnHits.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnHits.HeaderText = "Hits";
            this.ColumnHits.Name = "ColumnHits";
            this.ColumnHits.ReadOnly = true;
            this.ColumnHits.Width = 50;
            // 
            // SearchComputerFileTypeDs
            // 
            this.SearchComputerFileTypeDs.DataPropertyName = "SearchComputerFileTypeDs";
            this.SearchComputerFileTypeDs.HeaderText = "Type";
            this.SearchComputerFileTypeDs.Name = "SearchComputerFileTypeDs";
            this.SearchComputerFileTypeDs.ReadOnly = true;
            this.SearchComputerFileTypeDs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnModified
            // 
            this.ColumnModified.DataPropertyName = "SearchComputerFileModifiedDt";
            dataGridViewCellStyle3.Format = "G";
            dataGridViewCellStyle3.NullValue = null;
            this.ColumnModified.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnModified.FillWeight = 4.562603F;
            this.ColumnModified.HeaderText = "Date Modified";
            this.ColumnModified.Name = "ColumnModified";
            this.ColumnModified.ReadOnly = true;
            this.ColumnModified.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnModified.Width = 150;
            // 
            // ColumnSearchComputerFileId
            // 
            this.ColumnSearchComputerFileId.DataPropertyName = "SearchComputerFileId";
            this.ColumnSearchComputerFileId.HeaderText = "SearchComputerFileId";
            this.ColumnSearchComputerFileId.Name = "ColumnSearchComputerFileId";
            this.ColumnSearchComputerFileId.ReadOnly = true;
            this.ColumnSearchComputerFileId.Visible = false;
            // 
            // ComputerFileList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridFileList);
            this.Name = "ComputerFileList";
            this.Load += new System.EventHandler(this.ComputerFileList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingFileList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dsetFileList)).EndInit();
            this.contextMenuFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFileList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource m_bindingFileList;
        private Welberix.DALNENOR.Data.DSSearchComputerFile m_dsetFileList;
        private System.Windows.Forms.ContextMenuStrip contextMenuFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuDelete;
        private System.Windows.Forms.DataGridView gridFileList;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHits;
        private System.Windows.Forms.DataGridViewTextBoxColumn SearchComputerFileTypeDs;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnModified;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSearchComputerFileId;
    }
}
