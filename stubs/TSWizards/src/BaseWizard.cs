// Stands in for the outside wizard framework TSWizards: the wizard form with Back, Next/Finish and Cancel.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards
{
    /// <summary>
    /// Shows one registered step at a time, under a header with the step's title and description.
    /// Next asks the step to validate (Forward) and moves to its NextStep, or finishes with
    /// DialogResult.OK when NextStep is not registered; Back asks it to validate (Back) and moves
    /// to its PreviousStep when registered.
    /// </summary>
    public class BaseWizard : Form
    {
        public enum StepDirection { Back, Forward }

        private Dictionary<string, BaseStep> m_mapSteps = new Dictionary<string, BaseStep>();
        private Panel m_panelSteps = new Panel();
        private Label m_labelTitle = new Label();
        private Label m_labelDescription = new Label();
        private Button m_buttonBack = new Button();
        private Button m_buttonNext = new Button();
        private Button m_buttonCancel = new Button();

        public BaseWizard()
        {
            ClientSize = new Size(520, 370);
            m_labelTitle.Dock = DockStyle.Top;
            m_labelTitle.Height = 24;
            m_labelTitle.Font = new Font(Font, FontStyle.Bold);
            m_labelDescription.Dock = DockStyle.Top;
            m_labelDescription.Height = 34;
            m_panelSteps.Dock = DockStyle.Fill;
            Panel panelButtons = new Panel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 36;
            m_buttonBack.Text = "< Back";
            m_buttonBack.Location = new Point(250, 6);
            m_buttonNext.Location = new Point(340, 6);
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.Location = new Point(430, 6);
            m_buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            m_buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            m_buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            panelButtons.Controls.AddRange(new Control[] { m_buttonBack, m_buttonNext, m_buttonCancel });
            Controls.Add(m_panelSteps);
            Controls.Add(m_labelDescription);
            Controls.Add(m_labelTitle);
            Controls.Add(panelButtons);
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            MoveBack();
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            MoveNext();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private string m_strFirstStep;
        private BaseStep m_stepCurrent;

        /// <summary>
        /// Places the step inside the wizard at once, so the step finds the wizard through its
        /// parents when it loads.
        /// </summary>
        public void AddStep(string strName, BaseStep step)
        {
            m_mapSteps.Add(strName, step);
            if (m_strFirstStep == null)
                m_strFirstStep = strName;
            step.Visible = false;
            step.Dock = DockStyle.Fill;
            m_panelSteps.Controls.Add(step);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (m_stepCurrent == null && m_strFirstStep != null)
                showStep(m_mapSteps[m_strFirstStep]);
        }

        public void MoveNext()
        {
            if (m_stepCurrent == null || !m_stepCurrent.raiseValidateStep(StepDirection.Forward))
                return;
            if (isStep(m_stepCurrent.NextStep))
                showStep(m_mapSteps[m_stepCurrent.NextStep]);
            else
                DialogResult = DialogResult.OK;
        }

        public void MoveBack()
        {
            if (m_stepCurrent == null || !m_stepCurrent.raiseValidateStep(StepDirection.Back))
                return;
            if (isStep(m_stepCurrent.PreviousStep))
                showStep(m_mapSteps[m_stepCurrent.PreviousStep]);
        }

        private bool isStep(string strName)
        {
            return strName != null && m_mapSteps.ContainsKey(strName);
        }

        private void showStep(BaseStep step)
        {
            if (m_stepCurrent != null)
                m_stepCurrent.Visible = false;
            m_stepCurrent = step;
            step.Visible = true;
            m_labelTitle.Text = step.StepTitle;
            m_labelDescription.Text = step.StepDescription;
            m_buttonBack.Enabled = isStep(step.PreviousStep);
            m_buttonNext.Text = isStep(step.NextStep) ? "Next >" : "Finish";
            step.raiseShowStep();
        }
    }
}
