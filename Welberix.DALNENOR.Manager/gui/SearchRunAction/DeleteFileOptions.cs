/*
 * Edits a caller-owned FileActionParms in place for a delete action. The Load handler copies its
 * credentials and scope flags into the controls, the radio handlers enable the file-scope panel
 * only while the selected computer is chosen, and the Start handler validates the credentials and
 * writes everything back before closing with OK. Cancel leaves the parms unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Welberix.DALNENOR.Manager.gui.TargetWiz;

namespace Welberix.DALNENOR.Manager.gui.SearchRunAction
{
    public partial class DeleteFileOptions : Form
    {
        /// <summary>
        /// Shared with the caller and changed only when Start succeeds.
        /// </summary>
        private FileActionParms m_parms;
        /// <summary>
        /// An empty name means no computer is selected, which makes Load disable the
        /// selected-computer option.
        /// </summary>
        private String m_strSelComputerNm = "";
        private int m_nSelFileCount = 0;

        private Welberix.DALNENOR.Manager.gui.TargetWiz.AuthenticationDetails m_controlAuth;
        /// <summary>
        /// The authentication control is created only in Load, so buttonStart_Click depends on Load
        /// having run first.
        /// </summary>
        public DeleteFileOptions(FileActionParms parm, String strSelectedComputerNm, int nSelectedFileCount)
        {
            m_parms = parm;
            m_strSelComputerNm = strSelectedComputerNm;
            m_nSelFileCount = nSelectedFileCount;
            InitializeComponent();

        }

        private void DeleteFileOptions_Load(object sender, EventArgs e)
        {
            this.pictureDelete.Image = Manager.Images.Delete_Large;

            m_controlAuth = new Welberix.DALNENOR.Manager.gui.TargetWiz.AuthenticationDetails();
            this.panelAuth.Controls.Add(m_controlAuth);
            m_controlAuth.load(m_parms.AuthenticateWithCurrentUser,m_parms.LogonUser, m_parms.LogonPassword);

            this.radioAllComputers.Checked = m_parms.AllComputers;
            // Setting a radio button's Checked to false does not check its sibling, so the
            // opposite button is set explicitly to keep exactly one checked.
            this.radioSelectedComputer.Checked = !this.radioAllComputers.Checked;

            this.radioAllFiles.Checked = m_parms.AllFiles;
            this.radioSelectedFiles.Checked = !this.radioAllFiles.Checked;

            this.panelSelectedOptions.Enabled = this.radioSelectedComputer.Checked;
            // These overrides run after the saved flags. With no computer name, All computers is
            // forced even if the parms said otherwise. With a name such as "PC1" and a file count
            // of 0, Selected files is disabled and All files is checked.
            if (m_strSelComputerNm.Length > 0)
            {
                this.radioSelectedComputer.Text += String.Format(" ({0})", m_strSelComputerNm);
                if (m_nSelFileCount > 0)
                {
                    this.radioSelectedFiles.Text += String.Format(" ({0} files)", m_nSelFileCount);
                }
                else
                {
                    this.radioSelectedFiles.Enabled = false;
                    this.radioAllFiles.Checked = true;
                }
            }
            else
            {
                this.radioSelectedComputer.Enabled = false;
                this.radioAllComputers.Checked = true;
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            bool bAuthenticateWithCurrentUser = m_parms.AuthenticateWithCurrentUser;
            String strLogonUser = m_parms.LogonUser;
            String strPassword = m_parms.LogonPassword;
            // An empty error string means the details are valid, and only then are the out values
            // copied to the parms.
            String strError = m_controlAuth.validate(out bAuthenticateWithCurrentUser, out strLogonUser, out strPassword);
            if (strError.Length == 0)
            {
                m_parms.AuthenticateWithCurrentUser = bAuthenticateWithCurrentUser;
                m_parms.LogonUser = strLogonUser;
                m_parms.LogonPassword = strPassword;
                m_parms.AllComputers = this.radioAllComputers.Checked;
                m_parms.AllFiles = this.radioAllFiles.Checked;

                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // The dialog stays open so the user can correct the details, and the parms are
                // left untouched.
                MessageBox.Show("Authentication details are not valid", "Authentication details");
                return;
            }
        }

        private void radioSelectedComputer_CheckedChanged(object sender, EventArgs e)
        {
            this.panelSelectedOptions.Enabled = this.radioSelectedComputer.Checked;
        }

        /// <summary>
        /// Both radio handlers set the same panel state, so whichever event fires keeps the panel
        /// consistent.
        /// </summary>
        private void radioAllComputers_CheckedChanged(object sender, EventArgs e)
        {
            this.panelSelectedOptions.Enabled = !this.radioAllComputers.Checked;
        }

    }
}
