namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
    partial class DeleteFileOptions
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupAuth = new System.Windows.Forms.GroupBox();
            this.panelAuth = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.pictureDelete = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioAllComputers = new System.Windows.Forms.RadioButton();
            this.radioSelectedComputer = new System.Windows.Forms.RadioButton();
            this.panelSelectedOptions = new System.Windows.Forms.Panel();
            this.radioAllFiles = new System.Windows.Forms.RadioButton();
            this.radioSelectedFiles = new System.Windows.Forms.RadioButton();
            this.groupAuth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDelete)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panelSelectedOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupAuth
            // 
            this.groupAuth.Controls.Add(this.panelAuth);
            this.groupAuth.Location = new System.Drawing.Point(76, 145);
            this.groupAuth.Name = "groupAuth";
            this.groupAuth.Size = new System.Drawing.Size(499, 144);
            this.groupAuth.TabIndex = 8;
            this.groupAuth.TabStop = false;
            this.groupAuth.Text = "Authentication";
            // 
            // panelAuth
            // 
            this.panelAuth.Location = new System.Drawing.Point(28, 19);
            this.panelAuth.Name = "panelAuth";
            this.panelAuth.Size = new System.Drawing.Size(466, 108);
            this.panelAuth.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(500, 303);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(398, 303);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(96, 23);
            this.buttonStart.TabIndex = 9;
            this.buttonStart.Text = "&Start Delete";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // pictureDelete
            // 
            this.pictureDelete.Location = new System.Drawing.Point(9, 12);
            this.pictureDelete.Name = "pictureDelete";
            this.pictureDelete.Size = new System.Drawing.Size(61, 66);
            this.pictureDelete.TabIndex = 6;
            this.pictureDelete.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioAllComputers);
            this.groupBox1.Controls.Add(this.radioSelectedComputer);
            this.groupBox1.Controls.Add(this.panelSelectedOptions);
            this.groupBox1.Location = new System.Drawing.Point(76, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(499, 127);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Delete &From:";
            // 
            // radioAllComputers
            // 
            this.radioAllComputers.AutoSize = true;
            this.radioAllComputers.Location = new System.Drawing.Point(28, 22);
            this.radioAllComputers.Name = "radioAllComputers";
            this.radioAllComputers.Size = new System.Drawing.Size(88, 17);
            this.radioAllComputers.TabIndex = 1;
            this.radioAllComputers.TabStop = true;
            this.radioAllComputers.Text = "&All computers";
            this.radioAllComputers.UseVisualStyleBackColor = true;
            this.radioAllComputers.CheckedChanged += new System.EventHandler(this.radioAllComputers_CheckedChanged);
            // 
            // radioSelectedComputer
            // 
            this.radioSelectedComputer.AutoSize = true;
            this.radioSelectedComputer.Location = new System.Drawing.Point(28, 45);
            this.radioSelectedComputer.Name = "radioSelectedComputer";
            this.radioSelectedComputer.Size = new System.Drawing.Size(114, 17);
            this.radioSelectedComputer.TabIndex = 2;
            this.radioSelectedComputer.TabStop = true;
            this.radioSelectedComputer.Text = "&Selected computer";
            this.radioSelectedComputer.UseVisualStyleBackColor = true;
            this.radioSelectedComputer.CheckedChanged += new System.EventHandler(this.radioSelectedComputer_CheckedChanged);
            // 
            // panelSelectedOptions
            // 
            this.panelSelectedOptions.Controls.Add(this.radioAllFiles);
            this.panelSelectedOptions.Controls.Add(this.radioSelectedFiles);
            this.panelSelectedOptions.Location = new System.Drawing.Point(55, 68);
            this.panelSelectedOptions.Name = "panelSelectedOptions";
            this.panelSelectedOptions.Size = new System.Drawing.Size(221, 47);
            this.panelSelectedOptions.TabIndex = 3;
            // 
            // radioAllFiles
            // 
            this.radioAllFiles.AutoSize = true;
            this.radioAllFiles.Location = new System.Drawing.Point(3, 26);
            this.radioAllFiles.Name = "radioAllFiles";
            this.radioAllFiles.Size = new System.Drawing.Size(57, 17);
            this.radioAllFiles.TabIndex = 1;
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
            this.radioSelectedFiles.TabIndex = 0;
            this.radioSelectedFiles.TabStop = true;
            this.radioSelectedFiles.Text = "Selected files";
            this.radioSelectedFiles.UseVisualStyleBackColor = true;
            // 
            // DeleteFileOptions
            // 
            this.AcceptButton = this.buttonStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(596, 338);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupAuth);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.pictureDelete);
            this.Name = "DeleteFileOptions";
            this.ShowInTaskbar = false;
            this.Text = "Delete Files";
            this.Load += new System.EventHandler(this.DeleteFileOptions_Load);
            this.groupAuth.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureDelete)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelSelectedOptions.ResumeLayout(false);
            this.panelSelectedOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupAuth;
        private System.Windows.Forms.Panel panelAuth;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.PictureBox pictureDelete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioAllComputers;
        private System.Windows.Forms.RadioButton radioSelectedComputer;
        private System.Windows.Forms.Panel panelSelectedOptions;
        private System.Windows.Forms.RadioButton radioAllFiles;
        private System.Windows.Forms.RadioButton radioSelectedFiles;
    }
}
