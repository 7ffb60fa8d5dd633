/*
 * Builds the control's layout: a grid bound through bindingTarget, with a type combo column fed by
 * bindingTargetType and hidden id and status columns. It also adds a Clear All button, a one-item
 * context menu and a hidden red error label. Handlers for the grid, menu, button and Load events
 * are wired here.
 */
namespace Welberix.DALNENOR.Manager.gui.TargetControl
{
  using System.Windows.Forms;
  using Welberix.DALNENOR.Data;
  partial class TargetList
  {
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
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.gridTargetList = new System.Windows.Forms.DataGridView();
      this.bindingTargetType = new System.Windows.Forms.BindingSource( this.components );
      this.dsetTargetType = new DSTargetType();
      this.menuTargetList = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.bindingTarget = new System.Windows.Forms.BindingSource( this.components );
      this.dsSearchTarget1 = new Welberix.DALNENOR.Data.DSSearchTarget();
      this.ColumnTargetTypeCd = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.ColumnTargetNm = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnTargetId = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnTargetStatusCd = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonDelete = new System.Windows.Forms.Button();
      this.labelError = new System.Windows.Forms.Label();
      ( ( System.ComponentModel.ISupportInitialize )( this.gridTargetList ) ).BeginInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.bindingTargetType ) ).BeginInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.dsetTargetType ) ).BeginInit();
      this.menuTargetList.SuspendLayout();
      ( ( System.ComponentModel.ISupportInitialize )( this.bindingTarget ) ).BeginInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.dsSearchTarget1 ) ).BeginInit();
      this.SuspendLayout();
      // 
      // gridTargetList
      // 
      this.gridTargetList.AllowUserToDeleteRows = false;
      this.gridTargetList.AllowUserToResizeRows = false;
      this.gridTargetList.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.gridTargetList.AutoGenerateColumns = false;
      this.gridTargetList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.gridTargetList.BackgroundColor = System.Drawing.SystemColors.Window;
      this.gridTargetList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
      this.gridTargetList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      this.gridTargetList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gridTargetList.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTargetTypeCd,
            this.ColumnTargetNm,
            this.ColumnTargetId,
            this.ColumnTargetStatusCd} );
      this.gridTargetList.ContextMenuStrip = this.menuTargetList;
      this.gridTargetList.DataSource = this.bindingTarget;
      this.gridTargetList.Location = new System.Drawing.Point( 6, 31 );
      this.gridTargetList.MultiSelect = false;
      this.gridTargetList.Name = "gridTargetList";
      this.gridTargetList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      this.gridTargetList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.gridTargetList.Size = new System.Drawing.Size( 480, 157 );
      this.gridTargetList.TabIndex = 0;
      this.gridTargetList.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler( this.gridTargetList_CellMouseDown );
      this.gridTargetList.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler( this.gridTargetList_CellParsing );
      this.gridTargetList.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler( this.gridTargetList_DefaultValuesNeeded );
      this.gridTargetList.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler( this.gridTargetList_CellValidating );
      this.gridTargetList.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler( this.gridTargetList_RowValidating );
      // 
      // bindingTargetType
      // 
      this.bindingTargetType.DataMember = "TargetType";
      this.bindingTargetType.DataSource = this.dsetTargetType;
      this.bindingTargetType.Filter = "";
      // 
      // dsetTargetType
      // 
      this.dsetTargetType.DataSetName = "DSTargetType";
      this.dsetTargetType.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      // 
      // menuTargetList
      // 
      this.menuTargetList.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuDelete} );
      this.menuTargetList.Name = "menuTargetList";
      this.menuTargetList.Size = new System.Drawing.Size( 134, 26 );
      this.menuTargetList.Opening += new System.ComponentModel.CancelEventHandler( this.menuTargetList_Opening );
      // 
      // menuDelete
      // 
      this.menuDelete.Name = "menuDelete";
      this.menuDelete.Size = new System.Drawing.Size( 133, 22 );
      this.menuDelete.Text = "Delete Row";
      this.menuDelete.Click += new System.EventHandler( this.menuDelete_Click );
      // 
      // bindingTarget
      // 
      this.bindingTarget.DataMember = "Target";
      this.bindingTarget.DataSource = this.dsSearchTarget1;
      // 
      // dsSearchTarget1
      // 
      this.dsSearchTarget1.DataSetName = "DSSearchTarget";
      this.dsSearchTarget1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point( 3, 5 );
      this.label1.Margin = new System.Windows.Forms.Padding( 3 );
      this.label1.Name = "label1";
      this.label1.Padding = new System.Windows.Forms.Padding( 2 );
      this.label1.Size = new System.Drawing.Size( 348, 17 );
      this.label1.TabIndex = 1;
      this.label1.Text = "Specify target computers by either Host name, IP Address, or IP Range:";
      // 
      // buttonDelete
      // 
      this.buttonDelete.Location = new System.Drawing.Point( 357, 3 );
      this.buttonDelete.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 5 );
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size( 86, 23 );
      this.buttonDelete.TabIndex = 5;
      this.buttonDelete.Text = "Clear All";
      this.buttonDelete.UseVisualStyleBackColor = true;
      this.buttonDelete.Click += new System.EventHandler( this.buttonDelete_Click );
      // 
      // labelError
      // 
      this.labelError.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.labelError.AutoSize = true;
      this.labelError.ForeColor = System.Drawing.Color.Red;
      this.labelError.Location = new System.Drawing.Point( 3, 194 );
      this.labelError.Margin = new System.Windows.Forms.Padding( 3 );
      this.labelError.Name = "labelError";
      this.labelError.Padding = new System.Windows.Forms.Padding( 2 );
      this.labelError.Size = new System.Drawing.Size( 36, 17 );
      this.labelError.TabIndex = 6;
      this.labelError.Text = "Error!";
      this.labelError.Visible = false;
      // 
      // ColumnTargetTypeCd
      // 
      this.ColumnTargetTypeCd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.ColumnTargetTypeCd.DataPropertyName = "TargetTypeCd";
      this.ColumnTargetTypeCd.DataSource = this.bindingTargetType;
      this.ColumnTargetTypeCd.DisplayMember = "TargetTypeShortDs";
      this.ColumnTargetTypeCd.HeaderText = "Target Type";
      this.ColumnTargetTypeCd.Name = "ColumnTargetTypeCd";
      this.ColumnTargetTypeCd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.ColumnTargetTypeCd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.ColumnTargetTypeCd.ValueMember = "TargetTypeCd";
      this.ColumnTargetTypeCd.Width = 170;
      // 
      // ColumnTargetNm
      // 
      this.ColumnTargetNm.DataPropertyName = "TargetNm";
      this.ColumnTargetNm.HeaderText = "Value";
      this.ColumnTargetNm.Name = "ColumnTargetNm";
      // 
      // ColumnTargetId
      // 
      this.ColumnTargetId.DataPropertyName = "TargetId";
      this.ColumnTargetId.HeaderText = "TargetId";
      this.ColumnTargetId.Name = "ColumnTargetId";
      this.ColumnTargetId.Visible = false;
      // 
      // ColumnTargetStatusCd
      // 
      this.ColumnTargetStatusCd.DataPropertyName = "TargetStatusCd";
      this.ColumnTargetStatusCd.HeaderText = "TargetStatusCd";
      this.ColumnTargetStatusCd.Name = "ColumnTargetStatusCd";
      this.ColumnTargetStatusCd.Visible = false;
      // 
      // TargetList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.label1 );
      this.Controls.Add( this.gridTargetList );
      this.Controls.Add( this.buttonDelete );
      this.Controls.Add( this.labelError );
      this.Name = "TargetList";
      this.Size = new System.Drawing.Size( 489, 217 );
      this.Load += new System.EventHandler( this.TargetList_Load );
      ( ( System.ComponentModel.ISupportInitialize )( this.gridTargetList ) ).EndInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.bindingTargetType ) ).EndInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.dsetTargetType ) ).EndInit();
      this.menuTargetList.ResumeLayout( false );
      ( ( System.ComponentModel.ISupportInitialize )( this.bindingTarget ) ).EndInit();
      ( ( System.ComponentModel.ISupportInitialize )( this.dsSearchTarget1 ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion

    private DataGridView gridTargetList;
    private BindingSource bindingTarget;
    private Label label1;
    private BindingSource bindingTargetType;
    private DSTargetType dsetTargetType;
    private ContextMenuStrip menuTargetList;
    private ToolStripMenuItem menuDelete;
    private DataGridViewTextBoxColumn ColumnTargetNm;
    private DataGridViewTextBoxColumn ColumnTargetId;
    /// <summary>
    /// Combo column that stores TargetTypeCd while showing TargetTypeShortDs. Its choices come from
    /// bindingTargetType, which loadTypes fills and filters.
    /// </summary>
    private DataGridViewComboBoxColumn ColumnTargetTypeCd;
    private DataGridViewTextBoxColumn ColumnTargetStatusCd;
    private Button buttonDelete;
    private Label labelError;
    private DSSearchTarget dsSearchTarget1;
  }
}
