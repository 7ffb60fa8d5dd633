/*
 * Edits the attribute part of the search criteria that getCriteria returns. On Load it copies the
 * Active flag and nine attribute states into a checkbox and nine three-way combos, then enables or
 * disables the combos to match the checkbox. applyChanges writes them back only after Load has
 * run; before that, isActive reads the stored criteria instead. Ticking the checkbox re-enables
 * the combos and labels.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Welberix.DALNENOR.Core;
using Welberix.Search.Core;
using Welberix;

namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    public partial class Attributes : CriteriaControl
    {
        /// <summary>
        /// Set as the last step of Attributes_Load; until then the combos have no data source, so
        /// isActive and applyChanges must not read them.
        /// </summary>
        bool m_bLoaded = false;

        public Attributes()
        {
            InitializeComponent();
        }

        private void loadAttrCombo(ComboBox comboLoad, AttributeState attrState)
        {
            // Each combo gets its own new list, because combos bound to one shared list would
            // share its current position and change together.
            BindingList<common.ComboBoxItem<AttributeState>> attrList = new BindingList<common.ComboBoxItem<AttributeState>>();

            // The three entries map "--", "Off" and "On" onto DontCare, Off and On, so each combo
            // can hold only these states.
            attrList.Add(new common.ComboBoxItem<AttributeState>("--", AttributeState.DontCare));
            attrList.Add(new common.ComboBoxItem<AttributeState>("Off", AttributeState.Off));
            attrList.Add(new common.ComboBoxItem<AttributeState>("On", AttributeState.On));

            comboLoad.DataSource = attrList;
            comboLoad.DisplayMember = "Name";
            comboLoad.ValueMember = "Data";

            // This must come after DataSource and ValueMember, since the state is matched against
            // the Data of the bound items to choose the shown entry.
            comboLoad.SelectedValue = attrState;

        }

        /// <summary>
        /// Only the nine combos and their labels follow the checkbox; the checkbox itself and Clear
        /// All stay enabled.
        /// </summary>
        private void enableControls()
        {
            this.SuspendLayout();
            comboArchive.Enabled = checkUseAttributes.Checked;
            comboCompressed.Enabled = checkUseAttributes.Checked;
            comboEncrypted.Enabled = checkUseAttributes.Checked;
            comboFolder.Enabled = checkUseAttributes.Checked;
            comboHidden.Enabled = checkUseAttributes.Checked;
            comboOffline.Enabled = checkUseAttributes.Checked;
            comboReadOnly.Enabled = checkUseAttributes.Checked;
            comboSparse.Enabled = checkUseAttributes.Checked;
            comboSystem.Enabled = checkUseAttributes.Checked;

            labelArchive.Enabled = checkUseAttributes.Checked;
            labelCompressed.Enabled = checkUseAttributes.Checked;
            labelEncrypted.Enabled = checkUseAttributes.Checked;
            labelFolder.Enabled = checkUseAttributes.Checked;
            labelHidden.Enabled = checkUseAttributes.Checked;
            labelOffline.Enabled = checkUseAttributes.Checked;
            labelReadOnly.Enabled = checkUseAttributes.Checked;
            labelSparse.Enabled = checkUseAttributes.Checked;
            labelSystem.Enabled = checkUseAttributes.Checked;
            this.ResumeLayout();
        }

        private void Attributes_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();
            SearchCriteriaWrapper currentCriteria = getCriteria();
            // Setting Checked here can raise CheckedChanged before the combos are bound; the
            // explicit enableControls call below sets the final state either way.
            checkUseAttributes.Checked = currentCriteria.Attributes.Active;
            loadAttrCombo(comboArchive, currentCriteria.Attributes.Archive);
            loadAttrCombo(comboCompressed, currentCriteria.Attributes.Compressed);
            loadAttrCombo(comboEncrypted, currentCriteria.Attributes.Encrypted);
            loadAttrCombo(comboFolder, currentCriteria.Attributes.Folder);
            loadAttrCombo(comboHidden, currentCriteria.Attributes.Hidden);
            loadAttrCombo(comboOffline, currentCriteria.Attributes.Offline);
            loadAttrCombo(comboReadOnly, currentCriteria.Attributes.ReadOnly);
            loadAttrCombo(comboSparse, currentCriteria.Attributes.Sparse);
            loadAttrCombo(comboSystem, currentCriteria.Attributes.SystemFile);

            enableControls();
            this.ResumeLayout();
            m_bLoaded = true;
        }

        public override bool isActive()
        {
            // Before Load has run, the answer comes straight from the stored criteria rather than
            // from the unbound checkbox.
            if (m_bLoaded)
                return checkUseAttributes.Checked;
            else
                return getCriteria().Attributes.Active;
        }

        public override bool validate()
        {
            // No check is needed because each DropDownList combo can only hold one of its three
            // bound states.
            return true;
        }

        public override void applyChanges()
        {
            // If the tab was never loaded, the criteria stay exactly as they were.
            if (m_bLoaded)
            {
                SearchCriteriaWrapper currentCriteria = getCriteria();
                currentCriteria.Attributes.Archive = (AttributeState)(comboArchive.SelectedValue);
                currentCriteria.Attributes.Compressed = (AttributeState)(comboCompressed.SelectedValue);
                currentCriteria.Attributes.Encrypted = (AttributeState)(comboEncrypted.SelectedValue);
                currentCriteria.Attributes.Folder = (AttributeState)(comboFolder.SelectedValue);
                currentCriteria.Attributes.Hidden = (AttributeState)(comboHidden.SelectedValue);
                currentCriteria.Attributes.Offline = (AttributeState)(comboOffline.SelectedValue);
                currentCriteria.Attributes.ReadOnly = (AttributeState)(comboReadOnly.SelectedValue);
                currentCriteria.Attributes.Sparse = (AttributeState)(comboSparse.SelectedValue);
                currentCriteria.Attributes.SystemFile = (AttributeState)(comboSystem.SelectedValue);
                // Active is written separately from the states, so unticking keeps the chosen
                // states and ticking again restores them.
                currentCriteria.Attributes.Active = checkUseAttributes.Checked;
            }
        }

        private void checkUseAttributes_CheckedChanged(object sender, EventArgs e)
        {
            enableControls();
        }

        /// <summary>
        /// Sets every attribute back to "--", so that none of them limits the search.
        /// </summary>
        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            // The checkbox is left as it is; only the nine combos are reset.
            ComboBox[] listCombos = { comboArchive, comboCompressed, comboEncrypted, comboFolder, comboHidden,
                comboOffline, comboReadOnly, comboSparse, comboSystem };
            foreach (ComboBox combo in listCombos)
                combo.SelectedValue = AttributeState.DontCare;
        }
    }
}
