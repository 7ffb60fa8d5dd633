namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    partial class Attributes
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

        private void InitializeComponent()
        {
            this.comboSparse = new System.Windows.Forms.ComboBox();
            this.comboSystem = new System.Windows.Forms.ComboBox();
            this.comboReadOnly = new System.Windows.Forms.ComboBox();
            this.labelSparse = new System.Windows.Forms.Label();
            this.labelSystem = new System.Windows.Forms.Label();
            this.labelReadOnly = new System.Windows.Forms.Label();
            this.comboOffline = new System.Windows.Forms.ComboBox();
            this.comboHidden = new System.Windows.Forms.ComboBox();
            this.comboFolder = new System.Windows.Forms.ComboBox();
            this.labelOffline = new System.Windows.Forms.Label();
            this.labelHidden = new System.Windows.Forms.Label();
            this.labelFolder = new System.Windows.Forms.Label();
            this.comboEncrypted = new System.Windows.Forms.ComboBox();
            this.comboCompressed = new System.Windows.Forms.ComboBox();
            this.comboArchive = new System.Windows.Forms.ComboBox();
            this.labelEncrypted = new System.Windows.Forms.Label();
            this.labelCompressed = new System.Windows.Forms.Label();
            this.labelArchive = new System.Windows.Forms.Label();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.checkUseAttributes = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comboSparse
            // 
            this.comboSparse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSparse.FormattingEnabled = true;
            this.comboSparse.Location = new System.Drawing.Point(374, 91);
            this.comboSparse.Name = "comboSparse";
            this.comboSparse.Size = new System.Drawing.Size(69, 21);
            this.comboSparse.TabIndex = 39;
            // 
            // comboSystem
            // 
            this.comboSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSystem.FormattingEnabled = true;
            this.comboSystem.Location = new System.Drawing.Point(225, 91);
            this.comboSystem.Name = "comboSystem";
            this.comboSystem.Size = new System.Drawing.Size(69, 21);
            this.comboSystem.TabIndex = 37;
            // 
            // comboReadOnly
            // 
            this.comboReadOnly.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboReadOnly.FormattingEnabled = true;
            this.comboReadOnly.Location = new System.Drawing.Point(66, 91);
            this.comboReadOnly.Name = "comboReadOnly";
            this.comboReadOnly.Size = new System.Drawing.Size(69, 21);
            this.comboReadOnly.TabIndex = 35;
            // 
            // labelSparse
            // 
            this.labelSparse.AutoSize = true;
            this.labelSparse.Location = new System.Drawing.Point(310, 94);
            this.labelSparse.Name = "labelSparse";
            this.labelSparse.Size = new System.Drawing.Size(43, 13);
            this.labelSparse.TabIndex = 38;
            this.labelSparse.Text = "S&parse:";
            // 
            // labelSystem
            // 
            this.labelSystem.AutoSize = true;
            this.labelSystem.Location = new System.Drawing.Point(151, 94);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(44, 13);
            this.labelSystem.TabIndex = 36;
            this.labelSystem.Text = "S&ystem:";
            // 
            // labelReadOnly
            // 
            this.labelReadOnly.AutoSize = true;
            this.labelReadOnly.Location = new System.Drawing.Point(2, 94);
            this.labelReadOnly.Name = "labelReadOnly";
            this.labelReadOnly.Size = new System.Drawing.Size(58, 13);
            this.labelReadOnly.TabIndex = 34;
            this.labelReadOnly.Text = "&Read only:";
            // 
            // comboOffline
            // 
            this.comboOffline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOffline.FormattingEnabled = true;
            this.comboOffline.Location = new System.Drawing.Point(374, 64);
            this.comboOffline.Name = "comboOffline";
            this.comboOffline.Size = new System.Drawing.Size(69, 21);
            this.comboOffline.TabIndex = 33;
            // 
            // comboHidden
            // 
            this.comboHidden.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHidden.FormattingEnabled = true;
            this.comboHidden.Location = new System.Drawing.Point(225, 64);
            this.comboHidden.Name = "comboHidden";
            this.comboHidden.Size = new System.Drawing.Size(69, 21);
            this.comboHidden.TabIndex = 31;
            // 
            // comboFolder
            // 
            this.comboFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFolder.FormattingEnabled = true;
            this.comboFolder.Location = new System.Drawing.Point(66, 64);
            this.comboFolder.Name = "comboFolder";
            this.comboFolder.Size = new System.Drawing.Size(69, 21);
            this.comboFolder.TabIndex = 29;
            // 
            // labelOffline
            // 
            this.labelOffline.AutoSize = true;
            this.labelOffline.Location = new System.Drawing.Point(310, 67);
            this.labelOffline.Name = "labelOffline";
            this.labelOffline.Size = new System.Drawing.Size(40, 13);
            this.labelOffline.TabIndex = 32;
            this.labelOffline.Text = "&Offline:";
            // 
            // labelHidden
            // 
            this.labelHidden.AutoSize = true;
            this.labelHidden.Location = new System.Drawing.Point(151, 67);
            this.labelHidden.Name = "labelHidden";
            this.labelHidden.Size = new System.Drawing.Size(44, 13);
            this.labelHidden.TabIndex = 30;
            this.labelHidden.Text = "&Hidden:";
            // 
            // labelFolder
            // 
            this.labelFolder.AutoSize = true;
            this.labelFolder.Location = new System.Drawing.Point(2, 67);
            this.labelFolder.Name = "labelFolder";
            this.labelFolder.Size = new System.Drawing.Size(39, 13);
            this.labelFolder.TabIndex = 28;
            this.labelFolder.Text = "Fol&der:";
            // 
            // comboEncrypted
            // 
            this.comboEncrypted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEncrypted.FormattingEnabled = true;
            this.comboEncrypted.Location = new System.Drawing.Point(374, 37);
            this.comboEncrypted.Name = "comboEncrypted";
            this.comboEncrypted.Size = new System.Drawing.Size(69, 21);
            this.comboEncrypted.TabIndex = 27;
            // 
            // comboCompressed
            // 
            this.comboCompressed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCompressed.FormattingEnabled = true;
            this.comboCompressed.Location = new System.Drawing.Point(225, 37);
            this.comboCompressed.Name = "comboCompressed";
            this.comboCompressed.Size = new System.Drawing.Size(69, 21);
            this.comboCompressed.TabIndex = 25;
            // 
            // comboArchive
            // 
            this.comboArchive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboArchive.FormattingEnabled = true;
            this.comboArchive.Location = new System.Drawing.Point(66, 37);
            this.comboArchive.Name = "comboArchive";
            this.comboArchive.Size = new System.Drawing.Size(69, 21);
            this.comboArchive.TabIndex = 23;
            // 
            // labelEncrypted
            // 
            this.labelEncrypted.AutoSize = true;
            this.labelEncrypted.Location = new System.Drawing.Point(310, 40);
            this.labelEncrypted.Name = "labelEncrypted";
            this.labelEncrypted.Size = new System.Drawing.Size(58, 13);
            this.labelEncrypted.TabIndex = 26;
            this.labelEncrypted.Text = "E&ncrypted:";
            // 
            // labelCompressed
            // 
            this.labelCompressed.AutoSize = true;
            this.labelCompressed.Location = new System.Drawing.Point(151, 40);
            this.labelCompressed.Name = "labelCompressed";
            this.labelCompressed.Size = new System.Drawing.Size(68, 13);
            this.labelCompressed.TabIndex = 24;
            this.labelCompressed.Text = "&Compressed:";
            // 
            // labelArchive
            // 
            this.labelArchive.AutoSize = true;
            this.labelArchive.Location = new System.Drawing.Point(2, 40);
            this.labelArchive.Name = "labelArchive";
            this.labelArchive.Size = new System.Drawing.Size(46, 13);
            this.labelArchive.TabIndex = 22;
            this.labelArchive.Text = "&Archive:";
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Location = new System.Drawing.Point(101, 3);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(75, 21);
            this.buttonClearAll.TabIndex = 21;
            this.buttonClearAll.Text = "Clear All";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // checkUseAttributes
            // 
            this.checkUseAttributes.AutoSize = true;
            this.checkUseAttributes.Location = new System.Drawing.Point(3, 3);
            this.checkUseAttributes.Name = "checkUseAttributes";
            this.checkUseAttributes.Size = new System.Drawing.Size(92, 17);
            this.checkUseAttributes.TabIndex = 20;
            this.checkUseAttributes.Text = "&Use Attributes";
            this.checkUseAttributes.UseVisualStyleBackColor = true;
            this.checkUseAttributes.CheckedChanged += new System.EventHandler(this.checkUseAttributes_CheckedChanged);
            // 
            // Attributes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboSparse);
            this.Controls.Add(this.comboSystem);
            this.Controls.Add(this.comboReadOnly);
            this.Controls.Add(this.labelSparse);
            this.Controls.Add(this.labelSystem);
            this.Controls.Add(this.labelReadOnly);
            this.Controls.Add(this.comboOffline);
            this.Controls.Add(this.comboHidden);
            this.Controls.Add(this.comboFolder);
            this.Controls.Add(this.labelOffline);
            this.Controls.Add(this.labelHidden);
            this.Controls.Add(this.labelFolder);
            this.Controls.Add(this.comboEncrypted);
            this.Controls.Add(this.comboCompressed);
            this.Controls.Add(this.comboArchive);
            this.Controls.Add(this.labelEncrypted);
            this.Controls.Add(this.labelCompressed);
            this.Controls.Add(this.labelArchive);
            this.Controls.Add(this.buttonClearAll);
            this.Controls.Add(this.checkUseAttributes);
            this.Name = "Attributes";
            this.Size = new System.Drawing.Size(459, 122);
            this.Load += new System.EventHandler(this.Attributes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboSparse;
        private System.Windows.Forms.ComboBox comboSystem;
        private System.Windows.Forms.ComboBox comboReadOnly;
        private System.Windows.Forms.Label labelSparse;
        private System.Windows.Forms.Label labelSystem;
        private System.Windows.Forms.Label labelReadOnly;
        private System.Windows.Forms.ComboBox comboOffline;
        private System.Windows.Forms.ComboBox comboHidden;
        private System.Windows.Forms.ComboBox comboFolder;
        private System.Windows.Forms.Label labelOffline;
        private System.Windows.Forms.Label labelHidden;
        private System.Windows.Forms.Label labelFolder;
        private System.Windows.Forms.ComboBox comboEncrypted;
        private System.Windows.Forms.ComboBox comboCompressed;
        private System.Windows.Forms.ComboBox comboArchive;
        private System.Windows.Forms.Label labelEncrypted;
        private System.Windows.Forms.Label labelCompressed;
        private System.Windows.Forms.Label labelArchive;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.CheckBox checkUseAttributes;
    }
}
