using System;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    /// <summary>
    /// Edits a search's criteria on tabs (Main, Attributes). The tabs read and write the criteria
    /// given here; OK checks every tab, each as it is shown, and then applies each one to it.
    /// </summary>
    public class SearchCriteria : Form
    {
        private SearchCriteriaWrapper m_criteria;
        private bool m_bHome;

        private TabControl tabCriteria;
        private TabPage tabMain;
        private TabPage tabAttributes;
        private Main controlMain;
        private Attributes controlAttributes;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// bHome tells the tabs that the home edition of the product runs them.
        /// </summary>
        public SearchCriteria(SearchCriteriaWrapper criteria, bool bHome)
        {
            m_criteria = criteria;
            m_bHome = bHome;
            InitializeComponent();
        }

        public SearchCriteriaWrapper getCriteria()
        {
            return m_criteria;
        }

        public bool isHome()
        {
            return m_bHome;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CriteriaControl[] listControls = { controlMain, controlAttributes };
            foreach (CriteriaControl control in listControls)
            {
                // Each tab is shown while it is checked, as its checks cover the visible fields; the
                // tab whose field holds an error stays shown.
                tabCriteria.SelectedTab = (TabPage)control.Parent;
                if (!control.validate())
                    return;
            }
            foreach (CriteriaControl control in listControls)
            {
                control.applyChanges();
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.tabCriteria = new TabControl();
            this.tabMain = new TabPage("Main");
            this.tabAttributes = new TabPage("Attributes");
            this.controlMain = new Main();
            this.controlAttributes = new Attributes();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.controlMain.Dock = DockStyle.Fill;
            this.controlAttributes.Dock = DockStyle.Fill;
            this.tabMain.Controls.Add(this.controlMain);
            this.tabAttributes.Controls.Add(this.controlAttributes);
            this.tabCriteria.Controls.Add(this.tabMain);
            this.tabCriteria.Controls.Add(this.tabAttributes);
            this.tabCriteria.Location = new System.Drawing.Point(8, 8);
            this.tabCriteria.Size = new System.Drawing.Size(576, 200);
            this.tabCriteria.Name = "tabCriteria";
            this.buttonOK.Location = new System.Drawing.Point(428, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(509, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(592, 248);
            this.Controls.AddRange(new Control[] { this.tabCriteria, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchCriteria";
            this.ShowIcon = false;
            this.Text = "Search Criteria";
            this.ResumeLayout(false);
        }
    }
}
