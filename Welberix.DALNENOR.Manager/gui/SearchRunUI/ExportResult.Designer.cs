namespace Welberix.DALNENOR.Manager.gui.SearchRunUI
{
    partial class ExportResult
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioOverwrite = new System.Windows.Forms.RadioButton();
            this.radioAppend = new System.Windows.Forms.RadioButton();
            this.buttonBrowseFile = new System.Windows.Forms.Button();
            this.comboFile = new System.Windows.Forms.ComboBox();
            this.radioFile = new System.Windows.Forms.RadioButton();
            this.radioClipboard = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonBrowseCustom = new System.Windows.Forms.Button();
            this.comboCustom = new System.Windows.Forms.ComboBox();
            this.radioCustom = new System.Windows.Forms.RadioButton();
            this.comboFormat = new System.Windows.Forms.ComboBox();
            this.radioStandard = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioAllFiles = new System.Windows.Forms.RadioButton();
            this.radioSelectedFiles = new System.Windows.Forms.RadioButton();
            this.radioSelectedComputer = new System.Windows.Forms.RadioButton();
            this.radioExportAll = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkIncludeComputer = new System.Windows.Forms.CheckBox();
            this.checkIncludeSurrounding = new System.Windows.Forms.CheckBox();
            this.checkIncludeContents = new System.Windows.Forms.CheckBox();
            this.checkIncludeFile = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.buttonBrowseFile);
            this.groupBox1.Controls.Add(this.comboFile);
            this.groupBox1.Controls.Add(this.radioFile);
            this.groupBox1.Controls.Add(this.radioClipboard);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(519, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Save to";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioOverwrite);
            this.panel1.Controls.Add(this.radioAppend);
            this.panel1.Location = new System.Drawing.Point(75, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(349, 24);
            this.panel1.TabIndex = 6;
            // 
            // radioOverwrite
            // 
            this.radioOverwrite.AutoSize = true;
            this.radioOverwrite.Location = new System.Drawing.Point(3, 3);
            this.radioOverwrite.Name = "radioOverwrite";
            this.radioOverwrite.Size = new System.Drawing.Size(86, 17);
            this.radioOverwrite.TabIndex = 4;
            this.radioOverwrite.TabStop = true;
            this.radioOverwrite.Text = "&Overwrite file";
            this.radioOverwrite.UseVisualStyleBackColor = true;
            // 
            // radioAppend
            // 
            this.radioAppend.AutoSize = true;
            this.radioAppend.Location = new System.Drawing.Point(95, 3);
            this.radioAppend.Name = "radioAppend";
            this.radioAppend.Size = new System.Drawing.Size(90, 17);
            this.radioAppend.TabIndex = 5;
            this.radioAppend.TabStop = true;
            this.radioAppend.Text = "&Append to file";
            this.radioAppend.UseVisualStyleBackColor = true;
            // 
            // buttonBrowseFile
            // 
            this.buttonBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseFile.Location = new System.Drawing.Point(431, 41);
            this.buttonBrowseFile.Name = "buttonBrowseFile";
            this.buttonBrowseFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseFile.TabIndex = 3;
            this.buttonBrowseFile.Text = "&Browse...";
            this.buttonBrowseFile.UseVisualStyleBackColor = true;
            this.buttonBrowseFile.Click += new System.EventHandler(this.buttonBrowseFile_Click);
            // 
            // comboFile
            // 
            this.comboFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFile.FormattingEnabled = true;
            this.comboFile.Location = new System.Drawing.Point(75, 42);
            this.comboFile.Name = "comboFile";
            this.comboFile.Size = new System.Drawing.Size(350, 21);
            this.comboFile.TabIndex = 2;
            // 
            // radioFile
            // 
            this.radioFile.AutoSize = true;
            this.radioFile.Location = new System.Drawing.Point(28, 43);
            this.radioFile.Name = "radioFile";
            this.radioFile.Size = new System.Drawing.Size(41, 17);
            this.radioFile.TabIndex = 1;
            this.radioFile.TabStop = true;
            this.radioFile.Text = "&File";
            this.radioFile.UseVisualStyleBackColor = true;
            this.radioFile.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // radioClipboard
            // 
            this.radioClipboard.AutoSize = true;
            this.radioClipboard.Location = new System.Drawing.Point(28, 19);
            this.radioClipboard.Name = "radioClipboard";
            this.radioClipboard.Size = new System.Drawing.Size(69, 17);
            this.radioClipboard.TabIndex = 0;
            this.radioClipboard.TabStop = true;
            this.radioClipboard.Text = "&Clipboard";
            this.radioClipboard.UseVisualStyleBackColor = true;
            this.radioClipboard.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.buttonBrowseCustom);
            this.groupBox2.Controls.Add(this.comboCustom);
            this.groupBox2.Controls.Add(this.radioCustom);
            this.groupBox2.Controls.Add(this.comboFormat);
            this.groupBox2.Controls.Add(this.radioStandard);
            this.groupBox2.Location = new System.Drawing.Point(13, 119);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(518, 91);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Format";
            // 
            // buttonBrowseCustom
            // 
            this.buttonBrowseCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseCustom.Location = new System.Drawing.Point(429, 54);
            this.buttonBrowseCustom.Name = "buttonBrowseCustom";
            this.buttonBrowseCustom.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseCustom.TabIndex = 4;
            this.buttonBrowseCustom.Text = "&Browse...";
            this.buttonBrowseCustom.UseVisualStyleBackColor = true;
            this.buttonBrowseCustom.Click += new System.EventHandler(this.buttonBrowseCustom_Click);
            // 
            // comboCustom
            // 
            this.comboCustom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboCustom.FormattingEnabled = true;
            this.comboCustom.Location = new System.Drawing.Point(128, 55);
            this.comboCustom.Name = "comboCustom";
            this.comboCustom.Size = new System.Drawing.Size(295, 21);
            this.comboCustom.TabIndex = 3;
            // 
            // radioCustom
            // 
            this.radioCustom.AutoSize = true;
            this.radioCustom.Location = new System.Drawing.Point(27, 57);
            this.radioCustom.Name = "radioCustom";
            this.radioCustom.Size = new System.Drawing.Size(96, 17);
            this.radioCustom.TabIndex = 2;
            this.radioCustom.TabStop = true;
            this.radioCustom.Text = "Custom (&XLST)";
            this.radioCustom.UseVisualStyleBackColor = true;
            this.radioCustom.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // comboFormat
            // 
            this.comboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFormat.FormattingEnabled = true;
            this.comboFormat.Location = new System.Drawing.Point(128, 28);
            this.comboFormat.Name = "comboFormat";
            this.comboFormat.Size = new System.Drawing.Size(170, 21);
            this.comboFormat.TabIndex = 1;
            // 
            // radioStandard
            // 
            this.radioStandard.AutoSize = true;
            this.radioStandard.Location = new System.Drawing.Point(27, 29);
            this.radioStandard.Name = "radioStandard";
            this.radioStandard.Size = new System.Drawing.Size(68, 17);
            this.radioStandard.TabIndex = 0;
            this.radioStandard.TabStop = true;
            this.radioStandard.Text = "&Standard";
            this.radioStandard.UseVisualStyleBackColor = true;
            this.radioStandard.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.radioSelectedComputer);
            this.groupBox3.Controls.Add(this.radioExportAll);
            this.groupBox3.Location = new System.Drawing.Point(13, 228);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(246, 120);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Export";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioAllFiles);
            this.panel2.Controls.Add(this.radioSelectedFiles);
            this.panel2.Location = new System.Drawing.Point(40, 67);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(154, 47);
            this.panel2.TabIndex = 2;
            // 
            // radioAllFiles
            // 
            this.radioAllFiles.AutoSize = true;
            this.radioAllFiles.Location = new System.Drawing.Point(3, 26);
            this.radioAllFiles.Name = "radioAllFiles";
            this.radioAllFiles.Size = new System.Drawing.Size(57, 17);
            this.radioAllFiles.TabIndex = 2;
            this.radioAllFiles.TabStop = true;
            this.radioAllFiles.Text = "A&ll files";
            this.radioAllFiles.UseVisualStyleBackColor = true;
            // 
            // radioSelectedFiles
            // 
            this.radioSelectedFiles.AutoSize = true;
            this.radioSelectedFiles.Location = new System.Drawing.Point(3, 3);
            this.radioSelectedFiles.Name = "radioSelectedFiles";
            this.radioSelectedFiles.Size = new System.Drawing.Size(88, 17);
            this.radioSelectedFiles.TabIndex = 3;
            this.radioSelectedFiles.TabStop = true;
            this.radioSelectedFiles.Text = "Selected files";
            this.radioSelectedFiles.UseVisualStyleBackColor = true;
            // 
            // radioSelectedComputer
            // 
            this.radioSelectedComputer.AutoSize = true;
            this.radioSelectedComputer.Location = new System.Drawing.Point(27, 43);
            this.radioSelectedComputer.Name = "radioSelectedComputer";
            this.radioSelectedComputer.Size = new System.Drawing.Size(114, 17);
            this.radioSelectedComputer.TabIndex = 1;
            this.radioSelectedComputer.TabStop = true;
            this.radioSelectedComputer.Text = "S&elected computer";
            this.radioSelectedComputer.UseVisualStyleBackColor = true;
            this.radioSelectedComputer.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // radioExportAll
            // 
            this.radioExportAll.AutoSize = true;
            this.radioExportAll.Location = new System.Drawing.Point(27, 20);
            this.radioExportAll.Name = "radioExportAll";
            this.radioExportAll.Size = new System.Drawing.Size(115, 17);
            this.radioExportAll.TabIndex = 0;
            this.radioExportAll.TabStop = true;
            this.radioExportAll.Text = "&All computers listed";
            this.radioExportAll.UseVisualStyleBackColor = true;
            this.radioExportAll.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.checkIncludeComputer);
            this.groupBox4.Controls.Add(this.checkIncludeSurrounding);
            this.groupBox4.Controls.Add(this.checkIncludeContents);
            this.groupBox4.Controls.Add(this.checkIncludeFile);
            this.groupBox4.Location = new System.Drawing.Point(265, 228);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(266, 120);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Information";
            // 
            // checkIncludeComputer
            // 
            this.checkIncludeComputer.AutoSize = true;
            this.checkIncludeComputer.Location = new System.Drawing.Point(25, 21);
            this.checkIncludeComputer.Name = "checkIncludeComputer";
            this.checkIncludeComputer.Size = new System.Drawing.Size(162, 17);
            this.checkIncludeComputer.TabIndex = 0;
            this.checkIncludeComputer.Text = "Computer name && IP address";
            this.checkIncludeComputer.UseVisualStyleBackColor = true;
            // 
            // checkIncludeSurrounding
            // 
            this.checkIncludeSurrounding.AutoSize = true;
            this.checkIncludeSurrounding.Location = new System.Drawing.Point(25, 90);
            this.checkIncludeSurrounding.Name = "checkIncludeSurrounding";
            this.checkIncludeSurrounding.Size = new System.Drawing.Size(107, 17);
            this.checkIncludeSurrounding.TabIndex = 3;
            this.checkIncludeSurrounding.Text = "Surrounding lines";
            this.checkIncludeSurrounding.UseVisualStyleBackColor = true;
            // 
            // checkIncludeContents
            // 
            this.checkIncludeContents.AutoSize = true;
            this.checkIncludeContents.Location = new System.Drawing.Point(25, 67);
            this.checkIncludeContents.Name = "checkIncludeContents";
            this.checkIncludeContents.Size = new System.Drawing.Size(68, 17);
            this.checkIncludeContents.TabIndex = 2;
            this.checkIncludeContents.Text = "Contents";
            this.checkIncludeContents.UseVisualStyleBackColor = true;
            // 
            // checkIncludeFile
            // 
            this.checkIncludeFile.AutoSize = true;
            this.checkIncludeFile.Location = new System.Drawing.Point(25, 43);
            this.checkIncludeFile.Name = "checkIncludeFile";
            this.checkIncludeFile.Size = new System.Drawing.Size(71, 17);
            this.checkIncludeFile.TabIndex = 1;
            this.checkIncludeFile.Text = "File name";
            this.checkIncludeFile.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(375, 358);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(456, 358);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ExportResult
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(543, 393);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ExportResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Export Results";
            this.Load += new System.EventHandler(this.ExportResult_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboFile;
        private System.Windows.Forms.RadioButton radioFile;
        private System.Windows.Forms.RadioButton radioClipboard;
        private System.Windows.Forms.RadioButton radioAppend;
        private System.Windows.Forms.RadioButton radioOverwrite;
        private System.Windows.Forms.Button buttonBrowseFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonBrowseCustom;
        private System.Windows.Forms.ComboBox comboCustom;
        private System.Windows.Forms.RadioButton radioCustom;
        private System.Windows.Forms.ComboBox comboFormat;
        private System.Windows.Forms.RadioButton radioStandard;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioSelectedFiles;
        private System.Windows.Forms.RadioButton radioAllFiles;
        private System.Windows.Forms.RadioButton radioSelectedComputer;
        private System.Windows.Forms.RadioButton radioExportAll;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox checkIncludeComputer;
        private System.Windows.Forms.CheckBox checkIncludeSurrounding;
        private System.Windows.Forms.CheckBox checkIncludeContents;
        private System.Windows.Forms.CheckBox checkIncludeFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
    }
}
