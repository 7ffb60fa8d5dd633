/*
 * A dialog that edits an ExportFormat held in Format. On load it copies Format into the controls,
 * fills the file and transform history combos and the list of standard formats, then enables
 * controls to match. Changing any of the wired radio buttons runs checkEnable again. Save checks
 * the output file and the custom transform, writes every control back into Format, and stores
 * Format and both combo histories. Cancel writes nothing back.
 */
using System;
using System.Windows.Forms;
using Welberix.DALNENOR.Core;
using System.ComponentModel;
using Welberix.DALNENOR.Manager.common;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using System.Xml;
using System.IO;

namespace Welberix.DALNENOR.Manager.gui.SearchRunUI
{
    public partial class ExportResult : Form
    {
        /// <summary>
        /// Format gets a default here, so Load and checkEnable have an object to read even when no
        /// other Format is assigned before the form loads.
        /// </summary>
        public ExportResult()
        {
            InitializeComponent();
            this.Format = new ExportFormat();
        }

        /// <summary>
        /// Load and checkEnable read this, and only buttonSave_Click writes control values back
        /// into it, after validation passes.
        /// </summary>
        public ExportFormat Format { get; set; }

        #region Private methods
        /// <summary>
        /// Binds five display-name and value pairs so the selected value is an ExportFormatType and
        /// not a display string.
        /// </summary>
        private void loadStandardFormats()
        {
            BindingList<ComboBoxItem<ExportFormatType>> bl = new BindingList<ComboBoxItem<ExportFormatType>>();
            bl.Add(new ComboBoxItem<ExportFormatType>("Text", ExportFormatType.Text));
            bl.Add(new ComboBoxItem<ExportFormatType>("Comma separated (CSV)", ExportFormatType.CSV));
            bl.Add(new ComboBoxItem<ExportFormatType>("Tab separated", ExportFormatType.TabSeparated));
            bl.Add(new ComboBoxItem<ExportFormatType>("XML", ExportFormatType.XML));
            bl.Add(new ComboBoxItem<ExportFormatType>("HTML", ExportFormatType.HTML));

            // DataSource is set before SelectedValue so the preselection can match an item's Data
            // value; the member names must match ComboBoxItem's property names.
            this.comboFormat.DataSource = bl;
            this.comboFormat.DisplayMember = "Name";
            this.comboFormat.ValueMember = "Data";
            this.comboFormat.SelectedValue = this.Format.FormatType;
        }

        private void ExportResult_Load(object sender, EventArgs e)
        {
            // SanityCheck runs before any field is read, so the controls show the values it leaves
            // in Format.
            this.Format.SanityCheck();

            this.radioClipboard.Checked = this.Format.ExportToClipboard;
            // Each pair is set both ways instead of relying on auto-uncheck, so the controls
            // always start with exactly one of the pair checked.
            this.radioFile.Checked = !this.radioClipboard.Checked;

            // These two buttons sit in panel1, so they form their own group and do not uncheck the
            // Clipboard or File buttons.
            this.radioOverwrite.Checked = this.Format.OverwriteFile;
            this.radioAppend.Checked = !this.radioOverwrite.Checked;

            this.comboFile.Text = this.Format.ExportFile;
            this.radioStandard.Checked = this.Format.StandardFormat;
            this.radioCustom.Checked = !this.radioStandard.Checked;
            this.comboCustom.Text = this.Format.CustomTransform;

            this.radioExportAll.Checked = this.Format.ExportAllComputers;
            this.radioSelectedComputer.Checked = !this.radioExportAll.Checked;

            this.radioAllFiles.Checked = this.Format.ExportAllFiles;
            this.radioSelectedFiles.Checked = !this.radioAllFiles.Checked;

            this.checkIncludeComputer.Checked = this.Format.IncludeComputer;
            this.checkIncludeContents.Checked = this.Format.IncludeContents;
            this.checkIncludeFile.Checked = this.Format.IncludeFileName;
            this.checkIncludeSurrounding.Checked = this.Format.IncludeSurrounding;

            // Load history
            History h = new History();
            // The same Constant keys are passed to updateHistoryCombo on save, so the entries
            // saved there are the ones offered here.
            h.loadHistoryCombo(this.comboFile, Constant.ExportFileHistory);
            h.loadHistoryCombo(this.comboCustom, Constant.CustomTransformHistory);

            // Load standard formats
            this.loadStandardFormats();

            // Update enabled controls
            this.checkEnable();
        }

        /// <summary>
        /// Derives Enabled states only; it never changes a Checked value, so a disabled option
        /// keeps its state and is still saved.
        /// </summary>
        private void checkEnable()
        {
            this.radioOverwrite.Enabled = this.radioFile.Checked;
            this.radioAppend.Enabled = this.radioFile.Checked;
            this.comboFile.Enabled = this.radioFile.Checked;
            this.buttonBrowseFile.Enabled = this.radioFile.Checked;

            this.comboFormat.Enabled = this.radioStandard.Checked;
            this.comboCustom.Enabled = this.radioCustom.Checked;
            this.buttonBrowseCustom.Enabled = this.radioCustom.Checked;

            // With no computer selected in Format, this disables Selected computer; the next line
            // then disables both file options.
            this.radioSelectedComputer.Enabled = this.Format.ComputerSelected;
            // Selected files is enabled only when Selected computer is checked and enabled and
            // Format.FileSelected is true, and All files follows it.
            this.radioSelectedFiles.Enabled = this.radioSelectedComputer.Checked & this.radioSelectedComputer.Enabled && this.Format.FileSelected;
            this.radioAllFiles.Enabled = this.radioSelectedFiles.Enabled;

            // Contents and surrounding lines are offered only when Format marks a content search.
            this.checkIncludeContents.Enabled = this.Format.ContentSearch;
            this.checkIncludeSurrounding.Enabled = this.Format.ContentSearch;
        }
        #endregion

        #region Events
        /// <summary>
        /// The dialog opens at the current combo text, and the combo changes only when the user
        /// confirms with OK.
        /// </summary>
        private void buttonBrowseFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // The pattern *.htm* matches both .htm and .html files.
            dlg.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv|HTML Files (*.htm)|*.htm*|All Files (*.*)|*.*";
            dlg.FileName = this.comboFile.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.comboFile.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// An open dialog is used because isCustomTransformValid requires the transform file to
        /// exist.
        /// </summary>
        private void buttonBrowseCustom_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XSL Transforms (*.xsl)|*.xsl|Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            dlg.FileName = this.comboCustom.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.comboCustom.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Passes at once when Clipboard is chosen; otherwise trims the combo text in place and
        /// rejects an empty name.
        /// </summary>
        private bool isFileNameValid()
        {
            String sError = "";

            if (this.radioFile.Checked)
            {
                String sFile = this.comboFile.Text.Trim();
                this.comboFile.Text = sFile;
                if (sFile.Length == 0)
                {
                    sError = "Please specify an output file.";
                }
            }

            // Show
            if (sError.Length > 0)
            {
                MessageBox.Show(sError, "Invalid Export File Name");
                this.comboFile.Focus();
            }

            return sError.Length == 0;
        }

        /// <summary>
        /// When Custom is chosen, requires a non-empty path to an existing file that loads as XML;
        /// the message of any load exception is shown to the user.
        /// </summary>
        private Boolean isCustomTransformValid()
        {
            String sError = "";

            if (this.radioCustom.Checked)
            {
                String sCustom = this.comboCustom.Text.Trim();
                this.comboCustom.Text = sCustom;
                if (sCustom.Length > 0)
                {
                    if (File.Exists(sCustom))
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            // With no resolver, the load does not fetch external DTDs or entities
                            // that the file refers to.
                            doc.XmlResolver = null;
                            doc.Load(sCustom);
                        }
                        catch (Exception ex)
                        {
                            sError = "Invalid custom transform: " + ex.Message;
                        }
                    }
                    else
                    {
                        sError = "Invalid custom transform. File does not exist.";
                    }
                }
                else
                {
                    sError = "Please specify a custom transform.";
                }
            }

            // Show
            if (sError.Length > 0)
            {
                MessageBox.Show(sError, "Invalid Custom Transform");
                this.comboCustom.Focus();
            }

            return sError.Length == 0;
        }

        /// <summary>
        /// The &amp;&amp; stops at the first failure, so a bad file name skips the transform check
        /// and only one message box appears.
        /// </summary>
        private Boolean isValid()
        {
            if (this.isFileNameValid() && this.isCustomTransformValid())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (this.isValid())
            {
                // The values are re-trimmed here, although validation has already trimmed the
                // combos, so stored paths never carry leading or trailing spaces.
                this.Format.ExportToClipboard = this.radioClipboard.Checked;
                this.Format.OverwriteFile = this.radioOverwrite.Checked;
                this.Format.ExportFile = this.comboFile.Text.Trim();
                this.Format.StandardFormat = this.radioStandard.Checked;
                // comboFormat is a bound DropDownList, so its SelectedValue is one of the five
                // ExportFormatType values.
                this.Format.FormatType = (ExportFormatType)this.comboFormat.SelectedValue;
                this.Format.CustomTransform = this.comboCustom.Text.Trim();
                this.Format.ExportAllComputers = this.radioExportAll.Checked;
                this.Format.ExportAllFiles = this.radioAllFiles.Checked;
                this.Format.IncludeComputer = this.checkIncludeComputer.Checked;
                this.Format.IncludeContents = this.checkIncludeContents.Checked;
                this.Format.IncludeFileName = this.checkIncludeFile.Checked;
                this.Format.IncludeSurrounding = this.checkIncludeSurrounding.Checked;

                // Save for next time
                this.Format.saveToHistory();

                // Save the histories
                History h = new History();
                // Histories are saved only after validation passes, so a rejected entry is never
                // added.
                h.updateHistoryCombo(this.comboFile, Constant.ExportFileHistory);
                h.updateHistoryCombo(this.comboCustom, Constant.CustomTransformHistory);
                // Setting DialogResult closes a modally shown form; callers must test for Yes, not
                // OK, to detect a save.
                this.DialogResult = DialogResult.Yes;
            }
        }

        /// <summary>
        /// Shared by the Clipboard, File, Standard, Custom, All computers and Selected computer
        /// buttons, the only ones whose state checkEnable reads.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            this.checkEnable();
        }
    }
}
