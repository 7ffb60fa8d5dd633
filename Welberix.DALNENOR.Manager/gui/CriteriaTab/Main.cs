/*
 * Loads the criteria from getCriteria into the controls on Load, validates user input through the
 * children's Validating handlers, and writes the control values back to the same kind of criteria
 * object in applyChanges. Two flags coordinate this: m_bLoaded keeps validate and applyChanges
 * inert until Load has filled the controls, and m_bCheckValid decides whether a bad entry blocks
 * the focus change or only shows an error icon. After the location is validated, its text is
 * normalized and announced through SearchLocationChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Welberix.Search.Core;
using Welberix.DALNENOR.Manager.common;
using Welberix.DALNENOR.Shared;
using System.IO;
using Welberix.DALNENOR.Core;

namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    public partial class Main : CriteriaControl
    {
        /// <summary>
        /// Supplies the special folder paths and display names that loadSpecialFolders adds as
        /// preset items in the location combo.
        /// </summary>
        MachineEnvironment m_machine = new MachineEnvironment();

        /// <summary>
        /// True only while validate() runs, and the Validating handlers copy it into e.Cancel.
        /// During ordinary focus changes an invalid entry therefore shows the error icon but focus
        /// still moves; inside validate() the same entry makes ValidateChildren return false.
        /// </summary>
        private bool m_bCheckValid;
        /// <summary>
        /// Set only at the end of Main_Load. Until then validate() returns true and applyChanges
        /// does nothing, so the empty controls of a tab that was never loaded are not copied over
        /// the criteria.
        /// </summary>
        private bool m_bLoaded;

        /// <summary>
        /// Raised from comboLocation_Validated with the trimmed, backslash-normalized location
        /// text.
        /// </summary>
        public event LocationChangedEventHandler SearchLocationChanged;

        #region Initialize
        public Main()
        {
            InitializeComponent();
        }

        private void Main_Load(object sender, EventArgs e)
        {
            SearchCriteriaWrapper searchCriteria = getCriteria();

            // The special folders are added as preset items before the stored location text is
            // placed in the combo.
            loadSpecialFolders();
            toolTipMain.SetToolTip(comboLocation, "Location to search on remote computers. Click Advanced... button for more information");

            comboFilename.HistoryId = Constant.FileNameHistory;
            comboContaining.HistoryId = Constant.ContainingHistory;
            comboLocation.HistoryId = Constant.LocationHistory;

            comboFilename.Text = searchCriteria.FileName;
            comboContaining.Text = searchCriteria.ContainingText;
            comboLocation.Text = searchCriteria.LookIn;

            checkSubfolders.Checked = searchCriteria.SearchSubDirectory;
            checkFilenameMatchCase.Checked = searchCriteria.MatchFilenameCase;
            checkContainingMatchCase.Checked = searchCriteria.MatchContentsCase;

            // Each expression-type combo is given its own list, and its selection is set from the
            // type stored in the criteria.
            loadFileNameExprType(searchCriteria.FileNameExprType);
            loadContentsExprType(searchCriteria.ContentsExprType);
            loadLookInExprType(searchCriteria.LookInExprType);

            //m_bLoaded must be set true otherwise applyChanges and validate functions are not called.
            m_bLoaded = true;
        }

        /// <summary>
        /// File names can use five expression types. The contents list adds Whole Word and File
        /// Hash and drops the DOS expression, and the location list offers only three types.
        /// </summary>
        private void loadFileNameExprType(ExpressionType nCurrentExprType)
        {
            BindingList<ComboBoxItem<ExpressionType>> listExprTypes = new BindingList<ComboBoxItem<ExpressionType>>();
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("DOS Expression", ExpressionType.DosExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Boolean", ExpressionType.BooleanExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Boolean RegEx", ExpressionType.BooleanRegularExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Regular Expression", ExpressionType.RegularExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Exact Match", ExpressionType.ExactMatch));

            comboFilenameExprType.DataSource = listExprTypes;
            comboFilenameExprType.DisplayMember = "Name";
            comboFilenameExprType.ValueMember = "Data";
            // Matched against the Data member of each ComboBoxItem, because ValueMember is "Data".
            comboFilenameExprType.SelectedValue = nCurrentExprType;
        }

        private void loadContentsExprType(ExpressionType nCurrentExprType)
        {
            BindingList<ComboBoxItem<ExpressionType>> listExprTypes = new BindingList<ComboBoxItem<ExpressionType>>();
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Boolean", ExpressionType.BooleanExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Boolean RegEx", ExpressionType.BooleanRegularExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Regular Expression", ExpressionType.RegularExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Whole Word", ExpressionType.WholeWord));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Exact Match", ExpressionType.ExactMatch));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("File Hash", ExpressionType.FileHash));

            comboContainingExprType.DataSource = listExprTypes;
            comboContainingExprType.DisplayMember = "Name";
            comboContainingExprType.ValueMember = "Data";
            comboContainingExprType.SelectedValue = nCurrentExprType;
        }

        private void loadLookInExprType(ExpressionType nCurrentExprType)
        {
            BindingList<ComboBoxItem<ExpressionType>> listExprTypes = new BindingList<ComboBoxItem<ExpressionType>>();
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Boolean", ExpressionType.BooleanExpression));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Exact Match", ExpressionType.ExactMatch));
            listExprTypes.Add(new ComboBoxItem<ExpressionType>("Regular Expression", ExpressionType.RegularExpression));

            comboLocationExprType.DataSource = listExprTypes;
            comboLocationExprType.DisplayMember = "Name";
            comboLocationExprType.ValueMember = "Data";
            comboLocationExprType.SelectedValue = nCurrentExprType;
        }

        /// <summary>
        /// A null folder path is turned into an empty string, so for that folder the hint reads
        /// just "e.g. ".
        /// </summary>
        private void addFolder(SpecialFolderType typeFolder)
        {
            String strPath = m_machine.GetSpecialFolderPath(typeFolder);

            if (strPath == null)
            {
                strPath = "";
            }

            String strName = m_machine.GetSpecialFolderTypeName(typeFolder);
            comboLocation.AddPreItem(m_machine.DecorateName(strName), "e.g. " + strPath);
        }

        /// <summary>
        /// Adds eight preset folders, in the order they are listed here.
        /// </summary>
        private void loadSpecialFolders()
        {
            addFolder(SpecialFolderType.AppData);
            addFolder(SpecialFolderType.Desktop);
            addFolder(SpecialFolderType.Fonts);
            addFolder(SpecialFolderType.LocalAppData);
            addFolder(SpecialFolderType.ProgramFiles);
            addFolder(SpecialFolderType.System);
            addFolder(SpecialFolderType.Windows);
            addFolder(SpecialFolderType.ProgramData);
        }
        #endregion

        #region Validation
        /// <summary>
        /// Before Load has run this returns true without any checks. ValidateChildren(Visible) runs
        /// the Validating handlers of visible children only, so the hidden retrieve and size
        /// controls are skipped.
        /// </summary>
        public override bool validate()
        {
            bool bIsValid = true;

            if (m_bLoaded)
            {
                m_bCheckValid = true;
                bIsValid = ValidateChildren(ValidationConstraints.Visible);
                m_bCheckValid = false;
            }

            return bIsValid;
        }
        #endregion

        #region Save data
        /// <summary>
        /// Copies every control back into the criteria. The expression types are taken from each
        /// combo's SelectedValue and cast to ExpressionType.
        /// </summary>
        public override void applyChanges()
        {
            if (m_bLoaded)
            {
                SearchCriteriaWrapper searchCriteria = getCriteria();

                searchCriteria.FileName = comboFilename.Text;
                searchCriteria.ContainingText = comboContaining.Text;
                searchCriteria.LookIn = comboLocation.Text;

                searchCriteria.SearchSubDirectory = checkSubfolders.Checked;
                searchCriteria.MatchFilenameCase = checkFilenameMatchCase.Checked;
                searchCriteria.MatchContentsCase = checkContainingMatchCase.Checked;

                searchCriteria.FileNameExprType = (ExpressionType)comboFilenameExprType.SelectedValue;
                searchCriteria.ContentsExprType = (ExpressionType)comboContainingExprType.SelectedValue;
                searchCriteria.LookInExprType = (ExpressionType)comboLocationExprType.SelectedValue;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The dialog starts from the current location text, and the combo is updated only when the
        /// dialog returns OK.
        /// </summary>
        private void buttonBuild_Click(object sender, EventArgs e)
        {
            BuildLocation dlg = new BuildLocation();
            dlg.LookIn = comboLocation.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                comboLocation.Text = dlg.LookIn;
            }
        }

        private void Main_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// An error is reported only when three things hold: the text starts with '=', the type is
        /// File Hash, and the rest of the text is not an existing file. For example, "=C:\h.txt"
        /// checks C:\h.txt. Any other text or type leaves strError empty, and SetError then clears
        /// the icon.
        /// </summary>
        private void comboContaining_Validating(object sender, CancelEventArgs e)
        {
            String strError = String.Empty;
            if (comboContaining.Text.Length > 0 && comboContaining.Text[0] == '=' 
                && (ExpressionType)comboContainingExprType.SelectedValue == ExpressionType.FileHash
                && !File.Exists(comboContaining.Text.Substring(1)))
            {
                strError = "File containing hash values does not exist.";
                e.Cancel = m_bCheckValid;
            }
            errorContaining.SetError(comboContaining, strError);
        }

        /// <summary>
        /// Validation.isValidLocation returns an error message, or an empty string when the
        /// location is valid. Empty text is not checked, so the error is cleared. This combo shares
        /// the errorContaining provider with the containing-text combo.
        /// </summary>
        private void comboLocation_Validating(object sender, CancelEventArgs e)
        {
            String strError = String.Empty;
            if (comboLocation.Text.Length > 0)
            {
                strError = Validation.isValidLocation(comboLocation.Text);
                if (strError.Length > 0)
                {
                    e.Cancel = m_bCheckValid;
                }
            }
            errorContaining.SetError(comboLocation, strError);
        }

        /// <summary>
        /// Runs after Validating has not cancelled. It trims the text and turns every '/' into '\',
        /// so " //host/share " becomes "\\host\share", and it writes the result back before raising
        /// the event.
        /// </summary>
        private void comboLocation_Validated(object sender, EventArgs e)
        {
            //Normalize remote paths
            String strLocationText = comboLocation.Text.Trim().Replace('/', '\\');
            comboLocation.Text = strLocationText;
            // The null check skips raising the event when no handler is attached.
            if (SearchLocationChanged != null)
            {
                SearchLocationChanged(sender, new LocationChangedEventArgs(strLocationText));
            }
        }
        #endregion
        /// <summary>
        /// Allows the search criteria view to notify any registered listeners
        /// about a change in remote location
        /// </summary>

        public delegate void LocationChangedEventHandler(Object sender, LocationChangedEventArgs e);
        ///<summary>
        /// Provides event parameters for remote location change events
        ///</summary>

        public class LocationChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Constructs a new instance of the LocationChangedEventArgs class
            /// </summary>
            /// <param name="strNewLocation">The new location</param>
            public LocationChangedEventArgs(string strNewLocation)
            {
                // NewLocation has a private setter, so it is assigned only here and cannot change
                // after construction.
                NewLocation = strNewLocation;
            }
            
            /// <summary>
            /// Provides a means to retrieve the new remote location.
            /// </summary>
            public string NewLocation { get; private set; }
        }
    }
}
