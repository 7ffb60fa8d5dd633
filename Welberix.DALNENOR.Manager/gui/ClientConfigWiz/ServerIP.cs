/*
 * Wizard page that sets which addresses the Search Agent accepts commands from: any, one address,
 * a range, or a regular expression. On load it copies the ServerIP settings from getConfig into
 * four radio buttons and four text boxes. When the wizard validates the step, the text boxes'
 * Validating handlers run through ValidateChildren; if they pass, the chosen type and all four
 * texts are written back. The Test button runs the same validation and then checks a sample
 * address against the selected rule. Two flags tell the Validating handlers when a failure should
 * block and when the test box is checked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using TSWizards;

using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Data.Types;

namespace Welberix.DALNENOR.Manager.gui.ClientConfigWiz
{
    public partial class ServerIP : BaseConfigPage
    {
        /// <summary>
        /// Only while true does textIPTest_Validating check the test box, so moving between wizard
        /// steps never depends on it.
        /// </summary>
        bool m_bInTestMode = false;
        /// <summary>
        /// True only inside isValid; the handlers cancel only then, so tabbing out of a bad field
        /// shows the error icon but does not trap focus.
        /// </summary>
        bool m_bCheckValid = false;
        IPMgr m_mgrIP = new IPMgr();

        public ServerIP()
        {
            InitializeComponent();


        }

        /// <summary>
        /// Disabled boxes are skipped by ValidateChildren in isValid, so only the selected option's
        /// fields are validated.
        /// </summary>
        private void optionChanged()
        {
            textSpecific.Enabled = radioSpecific.Checked;
            textRangeStart.Enabled = radioRange.Checked;
            textRangeEnd.Enabled = radioRange.Checked;
            textRegExp.Enabled = radioRegExp.Checked;
        }

        private void radioAll_CheckedChanged(object sender, EventArgs e)
        {
            optionChanged();
        }

        private void radioSpecific_CheckedChanged(object sender, EventArgs e)
        {
            optionChanged();
        }

        private void radioRange_CheckedChanged(object sender, EventArgs e)
        {
            optionChanged();
        }

        private void radioRegExp_CheckedChanged(object sender, EventArgs e)
        {
            optionChanged();
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            // Reset in the finally block so a later step validation never checks the test box.
            m_bInTestMode = true;

            try
            {
                if (isValid())
                {
                    bool bResult = true;

                    if (radioAll.Checked)
                        bResult = true;
                    else
                        if (radioSpecific.Checked)
                            bResult = (textSpecific.Text == textIPTest.Text);
                        else
                            if (radioRange.Checked)
                                bResult = m_mgrIP.isInRange(textRangeStart.Text, textRangeEnd.Text, textIPTest.Text);
                            else
                                if (radioRegExp.Checked)
                                    bResult = Regex.IsMatch(textIPTest.Text, textRegExp.Text);

                    if (bResult)
                        MessageBox.Show(String.Format("Success. IP Address passed specified validation test."), "Success");
                    else
                        MessageBox.Show(String.Format("Fail. IP Address did not pass specified validation test."), "Failure");
                }
                else
                    MessageBox.Show("Please correct highlighted errors.", "Error");
            }
            finally
            {
                m_bInTestMode = false;
            }
        }


        /// <summary>
        /// With bPerformCheck false the box counts as valid and its icon is cleared, so a
        /// deselected option shows no stale error.
        /// </summary>
        private bool validateIP(bool bPerformCheck, TextBox text)
        {
            bool bValid = true;

            if (bPerformCheck)
                bValid = (m_mgrIP.isValidIPAddress(text.Text));

            errorIP.SetError(text, bValid ? String.Empty : "Invalid IP Address");

            return bValid;
        }

        private bool validateIP(RadioButton radio, TextBox text)
        {
            return (validateIP(radio.Checked, text));
        }

        private bool isValid()
        {
            m_bCheckValid = true;
            // Returns false only if some handler cancelled, which happens only while m_bCheckValid
            // is set.
            bool bValid = ValidateChildren(ValidationConstraints.Enabled | ValidationConstraints.Visible);
            m_bCheckValid = false;

            return bValid;
        }

        private void ServerIP_ValidateStep(object sender, TSWizards.ValidateStepEventArgs e)
        {
            // Cancelling keeps the wizard on this page.
            e.Cancel = !isValid();
            if (!e.Cancel)
            {
                ClientConfig cfg = getConfig();
                if (radioAll.Checked) cfg.ServerIP.Type = (int)IPAddressValidationType.All;
                if (radioSpecific.Checked) cfg.ServerIP.Type = (int)IPAddressValidationType.Specific;
                if (radioRange.Checked) cfg.ServerIP.Type = (int)IPAddressValidationType.Range;
                if (radioRegExp.Checked) cfg.ServerIP.Type = (int)IPAddressValidationType.Regexp;

                // All four texts are saved whatever type is chosen, so unused fields keep their
                // text.
                cfg.ServerIP.SpecificIP = textSpecific.Text;
                cfg.ServerIP.RangeStartIP = textRangeStart.Text;
                cfg.ServerIP.RangeEndIP = textRangeEnd.Text;
                cfg.ServerIP.RegexIP = textRegExp.Text;
            }
            else
                if (e.Direction == BaseWizard.StepDirection.Forward)
                    MessageBox.Show("Please correct errors.", "Invalid IP value");
        }

        private void textSpecific_Validating(object sender, CancelEventArgs e)
        {
            if (!validateIP(radioSpecific, textSpecific))
                e.Cancel = m_bCheckValid;
        }

        private void textRangeStart_Validating(object sender, CancelEventArgs e)
        {
            if (!validateIP(radioRange, textRangeStart))
                e.Cancel = m_bCheckValid;
        }

        private void textRangeEnd_Validating(object sender, CancelEventArgs e)
        {
            if (!validateIP(radioRange, textRangeEnd))
                e.Cancel = m_bCheckValid;
        }

        private void textRegExp_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The Regex is built only to test the pattern and is then discarded.
                Regex regExp = new Regex(textRegExp.Text);
            }
            catch
            {
                e.Cancel = m_bCheckValid;
            }

            // The icon follows e.Cancel, so an invalid pattern is marked only during isValid.
            errorIP.SetError(textRegExp, e.Cancel ? "Invalid Regular Expression" : String.Empty);
        }

        private void textIPTest_Validating(object sender, CancelEventArgs e)
        {
            if (m_bInTestMode)
                e.Cancel = !validateIP(true, textIPTest);

        }

        private void ServerIP_Load(object sender, EventArgs e)
        {
            ClientConfig cfg = getConfig();
            // If the stored type matches no option, no button is checked and all boxes end up
            // disabled.
            radioAll.Checked = (cfg.ServerIP.Type == (int)IPAddressValidationType.All);
            radioSpecific.Checked = (cfg.ServerIP.Type == (int)IPAddressValidationType.Specific);
            radioRange.Checked = (cfg.ServerIP.Type == (int)IPAddressValidationType.Range);
            radioRegExp.Checked = (cfg.ServerIP.Type == (int)IPAddressValidationType.Regexp);

            textSpecific.Text = cfg.ServerIP.SpecificIP;
            textRangeStart.Text = cfg.ServerIP.RangeStartIP;
            textRangeEnd.Text = cfg.ServerIP.RangeEndIP;
            textRegExp.Text = cfg.ServerIP.RegexIP;

            // Setting Checked to false on an unchecked button raises no CheckedChanged, so this
            // call is needed to set the enabled state.
            optionChanged();
         }


    }
}
