/*
 * A modal dialog for choosing how files are copied. Load copies the caller's FileActionParms into
 * the controls, hosts an AuthenticationDetails control in panelAuth and fills the destination
 * combo from history. Start checks the credentials first, then the destination folder, and writes
 * the choices back into the same FileActionParms object before closing with OK. Two CheckedChanged
 * handlers keep the files-choice panel enabled only while the selected-computer option is checked.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Manager.common;
using Welberix.DALNENOR.Manager.gui.TargetWiz;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction 
{
	/// <summary>
	/// Dialog that edits the FileActionParms passed in, in place. It writes to them only from
	/// Start, and Cancel closes without touching them.
	/// </summary>
	public class CopyFileOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared with the caller. It is read in Load and written only in buttonStart_Click, so the
		/// caller sees the changes after the dialog closes.
		/// </summary>
		FileActionParms m_parms;
		string m_strSelComputerNm;
        int m_nSelFileCount;

		/// <summary>
		/// Created in CopyFile_Load; buttonStart_Click calls validate on it, so Start relies on
		/// Load having run.
		/// </summary>
		AuthenticationDetails m_controlAuth;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureCopy;
		private System.Windows.Forms.RadioButton radioAllComputers;
		private System.Windows.Forms.RadioButton radioSelectedComputer;
		private System.Windows.Forms.CheckBox checkDelete;
		private System.Windows.Forms.Panel panelSelectedOptions;
		private System.Windows.Forms.RadioButton radioAllFiles;
		private System.Windows.Forms.RadioButton radioSelectedFiles;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radioRename;
		private System.Windows.Forms.RadioButton radioPreserve;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboCopyTo;
		private System.Windows.Forms.GroupBox groupAuth;
		private System.Windows.Forms.Panel panelAuth;

        /// <summary>
        /// An empty computer name disables the selected-computer option, and a file count of zero
        /// disables the selected-files option.
        /// </summary>
        public CopyFileOptions(FileActionParms parms, string strSelectedComputerNm, int nSelectedFileCount)
        {
            m_parms = parms;
            m_strSelComputerNm = strSelectedComputerNm;
            m_nSelFileCount = nSelectedFileCount;

            InitializeComponent();
        }

        private void CopyFile_Load(object sender, System.EventArgs e)
        {
            // set the Copy image
            pictureCopy.Image = Images.Copy_Large;

            // add the AuthnticationDetails control
            m_controlAuth = new AuthenticationDetails();
            panelAuth.Controls.Add(m_controlAuth);
            // The control starts with the credentials already held in m_parms.
            m_controlAuth.load(m_parms.AuthenticateWithCurrentUser, m_parms.LogonUser, m_parms.LogonPassword);

            radioAllComputers.Checked = m_parms.AllComputers;
            // Both buttons of each pair are set explicitly, because setting a radio button to
            // false does not check its partner.
            radioSelectedComputer.Checked = !radioAllComputers.Checked;

            radioAllFiles.Checked = m_parms.AllFiles;
            radioSelectedFiles.Checked = !radioAllFiles.Checked;

            comboCopyTo.Text = m_parms.CopyTo;
            radioPreserve.Checked = m_parms.PreserveFolderHierarchy;
            radioRename.Checked = !radioPreserve.Checked;
            checkDelete.Checked = m_parms.DeleteFiles;

            // The panel is set directly because the CheckedChanged handlers do not fire when
            // Checked is assigned its current value.
            panelSelectedOptions.Enabled = radioSelectedComputer.Checked;

            // The name must not be null. An empty name means no computer is selected.
            if( m_strSelComputerNm.Length > 0 ) {

                // With a name of PC1, the label becomes "&Selected computer (PC1)".
                radioSelectedComputer.Text += String.Format(@" ({0})", m_strSelComputerNm);

                if (m_nSelFileCount > 0) {

                    // With a count of 3, the label gains " (3 files)".
                    radioSelectedFiles.Text += String.Format(@" ({0} files)", m_nSelFileCount);
                }
                else {

                    // With no selected files, All files is forced on, overriding the stored
                    // AllFiles value.
                    radioSelectedFiles.Enabled = false;
                    radioAllFiles.Checked = true;
                }

            }
            else {

                // Checking All computers unchecks its partner in the same group box and fires the
                // CheckedChanged handlers if the state changes, which disables
                // panelSelectedOptions.
                radioSelectedComputer.Enabled = false;
                radioAllComputers.Checked = true;
            }

            History h = new History();
            // Start writes back with updateHistoryCombo under the same
            // Constant.CopyFileLocationHistory key, so both calls read and write one history list.
            h.loadHistoryCombo(comboCopyTo, Constant.CopyFileLocationHistory);
        }

        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            // The current combo text, typed or picked from history, seeds the browser.
            string s = comboCopyTo.Text;
            // Only an existing folder is preselected. A MyComputer root lets any drive be browsed.
            if( Directory.Exists(s) ) {

                // If the folder does not exist, the browser opens with its default root and no
                // preselection.
                dlg.RootFolder = System.Environment.SpecialFolder.MyComputer;
                dlg.SelectedPath = s;
            }

            // Only OK replaces the combo text, so cancelling the browser keeps whatever was typed.
            if( dlg.ShowDialog() == DialogResult.OK ) {
                comboCopyTo.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// This handler and radioSelectedComputer_CheckedChanged both set the panel. When the pair
        /// flips, both fire and agree: checking Selected computer enables it, and checking All
        /// computers disables it.
        /// </summary>
        private void radioAllComputers_CheckedChanged(object sender, System.EventArgs e)
        {
            panelSelectedOptions.Enabled = !radioAllComputers.Checked;
        }

        private void radioSelectedComputer_CheckedChanged(object sender, System.EventArgs e)
        {
            panelSelectedOptions.Enabled = radioSelectedComputer.Checked;
        }

        private void buttonStart_Click(object sender, System.EventArgs e)
        {
            bool auth = m_parms.AuthenticateWithCurrentUser;
            string user = m_parms.LogonUser;
            string pwd = m_parms.LogonPassword;
            // validate returns an empty string when the details are acceptable, and a non-empty
            // status otherwise.
            string status = m_controlAuth.validate(out auth, out user, out pwd);

            // When validation fails, nothing in m_parms changes and the dialog stays open after
            // the message.
            if( status.Length == 0 ) {

                // The credentials are stored before the location is checked, so they stay saved
                // even if the location is rejected below.
                m_parms.AuthenticateWithCurrentUser = auth;
                m_parms.LogonUser = user;
                m_parms.LogonPassword = pwd;

                // The location must be non-empty after trimming and must already exist. It is
                // never created here.
                string copyTo = comboCopyTo.Text.Trim();
                if( copyTo.Length > 0 && Directory.Exists(copyTo) ) {

                    // The copy settings are written only after both the credentials and the
                    // location pass, so a rejected location leaves these fields as they were.
                    m_parms.AllComputers = radioAllComputers.Checked;
                    m_parms.AllFiles = radioAllFiles.Checked;
                    m_parms.DeleteFiles = checkDelete.Checked;
                    m_parms.PreserveFolderHierarchy = radioPreserve.Checked;
                    // The trimmed text is stored, so "  C:\Out " is saved as "C:\Out".
                    m_parms.CopyTo = copyTo;

                    History h = new History();
                    // History is updated only for a location that was accepted.
                    h.updateHistoryCombo(comboCopyTo, Constant.CopyFileLocationHistory);

                    // Setting DialogResult to OK is what tells the caller to use the edited parms.
                    // Cancel returns DialogResult.Cancel through buttonCancel.
                    DialogResult = DialogResult.OK;
                    Close();

                }
                else {

                    // The dialog stays open so the location can be corrected.
                    MessageBox.Show("Please enter a valid location to Copy the files to", "Copy To is not a valid location");
                    comboCopyTo.Focus();
                }
            }
            else {

                MessageBox.Show("Authentication details are not valid", "Authentication details");
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes its child controls and window handle.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pictureCopy = new System.Windows.Forms.PictureBox();
            this.radioAllComputers = new System.Windows.Forms.RadioButton();
            this.radioSelectedComputer = new System.Windows.Forms.RadioButton();
            this.checkDelete = new System.Windows.Forms.CheckBox();
            this.panelSelectedOptions = new System.Windows.Forms.Panel();
            this.radioAllFiles = new System.Windows.Forms.RadioButton();
            this.radioSelectedFiles = new System.Windows.Forms.RadioButton();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboCopyTo = new System.Windows.Forms.ComboBox();
            this.radioRename = new System.Windows.Forms.RadioButton();
            this.radioPreserve = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupAuth = new System.Windows.Forms.GroupBox();
            this.panelAuth = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCopy)).BeginInit();
            this.panelSelectedOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupAuth.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureCopy
            // 
            this.pictureCopy.Location = new System.Drawing.Point(13, 13);
            this.pictureCopy.Name = "pictureCopy";
            this.pictureCopy.Size = new System.Drawing.Size(61, 66);
            this.pictureCopy.TabIndex = 0;
            this.pictureCopy.TabStop = false;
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
            // checkDelete
            // 
            this.checkDelete.AutoSize = true;
            this.checkDelete.Location = new System.Drawing.Point(28, 144);
            this.checkDelete.Name = "checkDelete";
            this.checkDelete.Size = new System.Drawing.Size(186, 17);
            this.checkDelete.TabIndex = 5;
            this.checkDelete.Text = "&Delete files from source after copy";
            this.checkDelete.UseVisualStyleBackColor = true;
            // 
            // panelSelectedOptions
            // 
            this.panelSelectedOptions.Controls.Add(this.radioAllFiles);
            this.panelSelectedOptions.Controls.Add(this.radioSelectedFiles);
            this.panelSelectedOptions.Location = new System.Drawing.Point(55, 68);
            this.panelSelectedOptions.Name = "panelSelectedOptions";
            this.panelSelectedOptions.Size = new System.Drawing.Size(265, 47);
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
            // buttonStart
            // 
            this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStart.Location = new System.Drawing.Point(401, 482);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(96, 23);
            this.buttonStart.TabIndex = 3;
            this.buttonStart.Text = "&Start Copy";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(503, 482);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(404, 29);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "&Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.radioAllComputers);
            this.groupBox1.Controls.Add(this.radioSelectedComputer);
            this.groupBox1.Controls.Add(this.panelSelectedOptions);
            this.groupBox1.Location = new System.Drawing.Point(84, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(494, 127);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Copy &From:";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.comboCopyTo);
            this.groupBox2.Controls.Add(this.radioRename);
            this.groupBox2.Controls.Add(this.radioPreserve);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.checkDelete);
            this.groupBox2.Controls.Add(this.buttonBrowse);
            this.groupBox2.Location = new System.Drawing.Point(84, 147);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(494, 167);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Copy &To:";
            // 
            // comboCopyTo
            // 
            this.comboCopyTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboCopyTo.FormattingEnabled = true;
            this.comboCopyTo.Location = new System.Drawing.Point(28, 31);
            this.comboCopyTo.Name = "comboCopyTo";
            this.comboCopyTo.Size = new System.Drawing.Size(370, 21);
            this.comboCopyTo.TabIndex = 0;
            // 
            // radioRename
            // 
            this.radioRename.AutoSize = true;
            this.radioRename.Location = new System.Drawing.Point(55, 103);
            this.radioRename.Name = "radioRename";
            this.radioRename.Size = new System.Drawing.Size(170, 17);
            this.radioRename.TabIndex = 4;
            this.radioRename.TabStop = true;
            this.radioRename.Text = "&Copy all files to the same folder";
            this.radioRename.UseVisualStyleBackColor = true;
            // 
            // radioPreserve
            // 
            this.radioPreserve.AutoSize = true;
            this.radioPreserve.Location = new System.Drawing.Point(55, 80);
            this.radioPreserve.Name = "radioPreserve";
            this.radioPreserve.Size = new System.Drawing.Size(142, 17);
            this.radioPreserve.TabIndex = 3;
            this.radioPreserve.TabStop = true;
            this.radioPreserve.Text = "&Preserve folder hierarchy";
            this.radioPreserve.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Copy type:";
            // 
            // groupAuth
            // 
            this.groupAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupAuth.Controls.Add(this.panelAuth);
            this.groupAuth.Location = new System.Drawing.Point(84, 321);
            this.groupAuth.Name = "groupAuth";
            this.groupAuth.Size = new System.Drawing.Size(494, 144);
            this.groupAuth.TabIndex = 2;
            this.groupAuth.TabStop = false;
            this.groupAuth.Text = "Authentication";
            // 
            // panelAuth
            // 
            this.panelAuth.Location = new System.Drawing.Point(20, 22);
            this.panelAuth.Name = "panelAuth";
            this.panelAuth.Size = new System.Drawing.Size(466, 108);
            this.panelAuth.TabIndex = 0;
            // 
            // CopyFileOptions
            // 
            this.AcceptButton = this.buttonStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(590, 517);
            this.ControlBox = false;
            this.Controls.Add(this.groupAuth);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.pictureCopy);
            this.Name = "CopyFileOptions";
            this.ShowInTaskbar = false;
            this.Text = "Copy Files";
            this.Load += new System.EventHandler(this.CopyFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureCopy)).EndInit();
            this.panelSelectedOptions.ResumeLayout(false);
            this.panelSelectedOptions.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupAuth.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
