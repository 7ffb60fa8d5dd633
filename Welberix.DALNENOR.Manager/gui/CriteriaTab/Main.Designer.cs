namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    partial class Main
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
            this.comboFilename = new Welberix.DALNENOR.Manager.common.EditCombo();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboContaining = new Welberix.DALNENOR.Manager.common.EditCombo();
            this.comboLocation = new Welberix.DALNENOR.Manager.common.EditCombo();
            this.checkSubfolders = new System.Windows.Forms.CheckBox();
            this.checkFilenameMatchCase = new System.Windows.Forms.CheckBox();
            this.checkContainingMatchCase = new System.Windows.Forms.CheckBox();
            this.comboContainingExprType = new System.Windows.Forms.ComboBox();
            this.comboFilenameExprType = new System.Windows.Forms.ComboBox();
            this.comboLocationExprType = new System.Windows.Forms.ComboBox();
            this.buttonBuild = new System.Windows.Forms.Button();
            this.errorContaining = new System.Windows.Forms.ErrorProvider(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.comboRetrieve = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorContaining)).BeginInit();
            this.SuspendLayout();
            // 
            // comboFilename
            // 
            this.comboFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFilename.DataSource = this.bindingSource1;
            this.comboFilename.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboFilename.FormattingEnabled = true;
            this.comboFilename.HistoryId = -1;
            this.comboFilename.Location = new System.Drawing.Point(112, 3);
            this.comboFilename.Name = "comboFilename";
            this.comboFilename.Size = new System.Drawing.Size(223, 21);
            this.comboFilename.TabIndex = 1;
            this.comboFilename.ValueMember = "Data";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "File &name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "&Containing text:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Default &Location:";
            // 
            // comboContaining
            // 
            this.comboContaining.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboContaining.DataSource = this.bindingSource1;
            this.comboContaining.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboContaining.FormattingEnabled = true;
            this.comboContaining.HistoryId = -1;
            this.comboContaining.Location = new System.Drawing.Point(112, 30);
            this.comboContaining.Name = "comboContaining";
            this.comboContaining.Size = new System.Drawing.Size(223, 21);
            this.comboContaining.TabIndex = 5;
            this.comboContaining.ValueMember = "Data";
            this.comboContaining.Validating += new System.ComponentModel.CancelEventHandler(this.comboContaining_Validating);
            // 
            // comboLocation
            // 
            this.comboLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLocation.DataSource = this.bindingSource1;
            this.comboLocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLocation.FormattingEnabled = true;
            this.comboLocation.HistoryId = -1;
            this.comboLocation.Location = new System.Drawing.Point(112, 57);
            this.comboLocation.Name = "comboLocation";
            this.comboLocation.Size = new System.Drawing.Size(223, 21);
            this.comboLocation.TabIndex = 9;
            this.comboLocation.ValueMember = "Data";
            this.comboLocation.Validating += new System.ComponentModel.CancelEventHandler(this.comboLocation_Validating);
            this.comboLocation.Validated += new System.EventHandler(this.comboLocation_Validated);
            // 
            // checkSubfolders
            // 
            this.checkSubfolders.AutoSize = true;
            this.checkSubfolders.Location = new System.Drawing.Point(112, 84);
            this.checkSubfolders.Name = "checkSubfolders";
            this.checkSubfolders.Size = new System.Drawing.Size(111, 17);
            this.checkSubfolders.TabIndex = 12;
            this.checkSubfolders.Text = "Search s&ubfolders";
            this.checkSubfolders.UseVisualStyleBackColor = true;
            // 
            // checkFilenameMatchCase
            // 
            this.checkFilenameMatchCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkFilenameMatchCase.AutoSize = true;
            this.checkFilenameMatchCase.Location = new System.Drawing.Point(466, 5);
            this.checkFilenameMatchCase.Name = "checkFilenameMatchCase";
            this.checkFilenameMatchCase.Size = new System.Drawing.Size(82, 17);
            this.checkFilenameMatchCase.TabIndex = 3;
            this.checkFilenameMatchCase.Text = "&Match case";
            this.checkFilenameMatchCase.UseVisualStyleBackColor = true;
            // 
            // checkContainingMatchCase
            // 
            this.checkContainingMatchCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkContainingMatchCase.AutoSize = true;
            this.checkContainingMatchCase.Location = new System.Drawing.Point(466, 32);
            this.checkContainingMatchCase.Name = "checkContainingMatchCase";
            this.checkContainingMatchCase.Size = new System.Drawing.Size(82, 17);
            this.checkContainingMatchCase.TabIndex = 7;
            this.checkContainingMatchCase.Text = "Ma&tch case";
            this.checkContainingMatchCase.UseVisualStyleBackColor = true;
            // 
            // comboContainingExprType
            // 
            this.comboContainingExprType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboContainingExprType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboContainingExprType.FormattingEnabled = true;
            this.comboContainingExprType.Location = new System.Drawing.Point(341, 30);
            this.comboContainingExprType.Name = "comboContainingExprType";
            this.comboContainingExprType.Size = new System.Drawing.Size(119, 21);
            this.comboContainingExprType.TabIndex = 6;
            // 
            // comboFilenameExprType
            // 
            this.comboFilenameExprType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFilenameExprType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFilenameExprType.FormattingEnabled = true;
            this.comboFilenameExprType.Location = new System.Drawing.Point(341, 3);
            this.comboFilenameExprType.Name = "comboFilenameExprType";
            this.comboFilenameExprType.Size = new System.Drawing.Size(119, 21);
            this.comboFilenameExprType.TabIndex = 2;
            // 
            // comboLocationExprType
            // 
            this.comboLocationExprType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLocationExprType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLocationExprType.FormattingEnabled = true;
            this.comboLocationExprType.Location = new System.Drawing.Point(341, 57);
            this.comboLocationExprType.Name = "comboLocationExprType";
            this.comboLocationExprType.Size = new System.Drawing.Size(119, 21);
            this.comboLocationExprType.TabIndex = 10;
            // 
            // buttonBuild
            // 
            this.buttonBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBuild.Location = new System.Drawing.Point(466, 56);
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.Size = new System.Drawing.Size(75, 22);
            this.buttonBuild.TabIndex = 11;
            this.buttonBuild.Text = "&Advanced...";
            this.buttonBuild.UseVisualStyleBackColor = true;
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // errorContaining
            // 
            this.errorContaining.ContainerControl = this;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 109);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "&Retrieve:";
            this.label4.Visible = false;
            // 
            // comboRetrieve
            // 
            this.comboRetrieve.FormattingEnabled = true;
            this.comboRetrieve.Location = new System.Drawing.Point(112, 106);
            this.comboRetrieve.Name = "comboRetrieve";
            this.comboRetrieve.Size = new System.Drawing.Size(156, 21);
            this.comboRetrieve.TabIndex = 14;
            this.comboRetrieve.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(274, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(115, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Max data size (per file):";
            this.label5.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(395, 106);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(65, 20);
            this.textBox1.TabIndex = 17;
            this.textBox1.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(463, 109);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "MB";
            this.label6.Visible = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboRetrieve);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.comboLocationExprType);
            this.Controls.Add(this.comboFilenameExprType);
            this.Controls.Add(this.comboContainingExprType);
            this.Controls.Add(this.checkContainingMatchCase);
            this.Controls.Add(this.checkFilenameMatchCase);
            this.Controls.Add(this.checkSubfolders);
            this.Controls.Add(this.comboFilename);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboContaining);
            this.Controls.Add(this.comboLocation);
            this.Name = "Main";
            this.Size = new System.Drawing.Size(556, 132);
            this.Load += new System.EventHandler(this.Main_Load);
            this.Resize += new System.EventHandler(this.Main_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorContaining)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Welberix.DALNENOR.Manager.common.EditCombo comboFilename;
        private Welberix.DALNENOR.Manager.common.EditCombo comboContaining;
        private Welberix.DALNENOR.Manager.common.EditCombo comboLocation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkSubfolders;
        private System.Windows.Forms.CheckBox checkFilenameMatchCase;
        private System.Windows.Forms.CheckBox checkContainingMatchCase;
        private System.Windows.Forms.ComboBox comboContainingExprType;
        private System.Windows.Forms.ComboBox comboFilenameExprType;
        private System.Windows.Forms.ComboBox comboLocationExprType;
        private System.Windows.Forms.Button buttonBuild;
        private System.Windows.Forms.ErrorProvider errorContaining;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboRetrieve;
        private System.Windows.Forms.ToolTip toolTipMain;
        private System.Windows.Forms.BindingSource bindingSource1;
    }
}
