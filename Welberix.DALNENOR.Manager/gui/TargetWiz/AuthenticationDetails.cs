using System;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.gui.TargetWiz
{
    /// <summary>
    /// Chooses the logon used with the remote computers: the current user's, or a user name and
    /// password given here.
    /// </summary>
    public class AuthenticationDetails : UserControl
    {
        private RadioButton radioCurrentUser;
        private RadioButton radioSpecifiedUser;
        private Label labelUser;
        private Label labelPassword;
        private TextBox textUser;
        private TextBox textPassword;

        public AuthenticationDetails()
        {
            InitializeComponent();
        }

        public void load(TargetConfig config)
        {
            load(config.AuthenticateWithCurrentUser, config.LogonUser, config.LogonPassword);
        }

        public void load(bool bCurrentUser, string strUser, string strPassword)
        {
            radioCurrentUser.Checked = bCurrentUser;
            radioSpecifiedUser.Checked = !bCurrentUser;
            textUser.Text = strUser;
            textPassword.Text = strPassword;
            enableControls();
        }

        /// <summary>
        /// Writes the logon into the config only when it is valid; returns "" then, else the error.
        /// </summary>
        public string validate(TargetConfig config)
        {
            bool bCurrentUser;
            string strUser, strPassword;
            string strError = validate(out bCurrentUser, out strUser, out strPassword);
            if (strError.Length == 0)
            {
                config.AuthenticateWithCurrentUser = bCurrentUser;
                config.LogonUser = strUser;
                config.LogonPassword = strPassword;
            }
            return strError;
        }

        /// <summary>
        /// Returns "" when valid, else the error. A given logon needs a user name; with the current
        /// user's logon the user name and password are returned empty.
        /// </summary>
        public string validate(out bool bCurrentUser, out string strUser, out string strPassword)
        {
            bCurrentUser = radioCurrentUser.Checked;
            strUser = bCurrentUser ? "" : textUser.Text.Trim();
            strPassword = bCurrentUser ? "" : textPassword.Text;
            if (!bCurrentUser && strUser.Length == 0)
                return "Please enter the user name to log on with.";
            return "";
        }

        private void enableControls()
        {
            labelUser.Enabled = textUser.Enabled = radioSpecifiedUser.Checked;
            labelPassword.Enabled = textPassword.Enabled = radioSpecifiedUser.Checked;
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            enableControls();
        }

        private void InitializeComponent()
        {
            this.radioCurrentUser = new RadioButton();
            this.radioSpecifiedUser = new RadioButton();
            this.labelUser = new Label();
            this.labelPassword = new Label();
            this.textUser = new TextBox();
            this.textPassword = new TextBox();
            this.SuspendLayout();
            this.radioCurrentUser.Location = new System.Drawing.Point(3, 3);
            this.radioCurrentUser.Name = "radioCurrentUser";
            this.radioCurrentUser.Size = new System.Drawing.Size(390, 20);
            this.radioCurrentUser.Text = "Use my current logon credentials";
            this.radioCurrentUser.Checked = true;
            this.radioCurrentUser.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radioSpecifiedUser.Location = new System.Drawing.Point(3, 26);
            this.radioSpecifiedUser.Name = "radioSpecifiedUser";
            this.radioSpecifiedUser.Size = new System.Drawing.Size(390, 20);
            this.radioSpecifiedUser.Text = "Use the following logon credentials:";
            this.radioSpecifiedUser.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.labelUser.Location = new System.Drawing.Point(22, 54);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(80, 20);
            this.labelUser.Text = "User name:";
            this.textUser.Location = new System.Drawing.Point(105, 51);
            this.textUser.Name = "textUser";
            this.textUser.Size = new System.Drawing.Size(220, 20);
            this.labelPassword.Location = new System.Drawing.Point(22, 80);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(80, 20);
            this.labelPassword.Text = "Password:";
            this.textPassword.Location = new System.Drawing.Point(105, 77);
            this.textPassword.Name = "textPassword";
            this.textPassword.Size = new System.Drawing.Size(220, 20);
            this.textPassword.PasswordChar = '*';
            this.Controls.AddRange(new Control[] { this.radioCurrentUser, this.radioSpecifiedUser, this.labelUser, this.textUser, this.labelPassword, this.textPassword });
            this.Name = "AuthenticationDetails";
            this.Size = new System.Drawing.Size(400, 104);
            this.ResumeLayout(false);
            this.PerformLayout();
            enableControls();
        }
    }
}
