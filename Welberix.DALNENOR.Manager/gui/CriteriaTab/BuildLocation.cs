using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    /// <summary>
    /// Edits a location of several entries one per line; LookIn joins them with ";".
    /// </summary>
    public class BuildLocation : Form
    {
        private Label labelHelp;
        private TextBox textLocations;
        private Button buttonOK;
        private Button buttonCancel;

        public BuildLocation()
        {
            InitializeComponent();
        }

        public string LookIn
        {
            get
            {
                List<string> listEntries = new List<string>();
                foreach (string strLine in textLocations.Lines)
                    if (strLine.Trim().Length > 0)
                        listEntries.Add(strLine.Trim());
                return string.Join(";", listEntries);
            }
            set
            {
                textLocations.Lines = (value ?? "").Split(';');
            }
        }

        private void InitializeComponent()
        {
            this.labelHelp = new Label();
            this.textLocations = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelHelp.Location = new System.Drawing.Point(8, 8);
            this.labelHelp.Size = new System.Drawing.Size(400, 44);
            this.labelHelp.Text = "One location on each line: a folder (C:\\Data), a share of each computer (\\share\\folder), " +
                "a computer's share (\\\\computer\\share) or a special folder (%AppData%).";
            this.textLocations.Location = new System.Drawing.Point(8, 56);
            this.textLocations.Multiline = true;
            this.textLocations.Name = "textLocations";
            this.textLocations.ScrollBars = ScrollBars.Vertical;
            this.textLocations.Size = new System.Drawing.Size(400, 120);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(252, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(333, 184);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(416, 216);
            this.Controls.AddRange(new Control[] { this.labelHelp, this.textLocations, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuildLocation";
            this.ShowIcon = false;
            this.Text = "Search Location";
            this.ResumeLayout(false);
        }
    }
}
