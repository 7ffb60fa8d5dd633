// Stands in for the outside wizard framework TSWizards: one step of a wizard and its events.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TSWizards
{
    public class ValidateStepEventArgs : CancelEventArgs
    {
        public ValidateStepEventArgs(BaseWizard.StepDirection direction)
        {
            Direction = direction;
        }

        /// <summary>The way the user is leaving the step.</summary>
        public BaseWizard.StepDirection Direction { get; private set; }
    }

    public delegate void ValidateStepEventHandler(object sender, ValidateStepEventArgs e);

    public class ShowStepEventArgs : EventArgs
    {
    }

    public delegate void ShowStepEventHandler(object sender, ShowStepEventArgs e);

    /// <summary>
    /// A page of a wizard. NextStep and PreviousStep name the steps the wizard moves to; a
    /// NextStep the wizard does not know makes Next finish the wizard.
    /// </summary>
    public class BaseStep : UserControl
    {
        public string NextStep { get; set; }
        public string PreviousStep { get; set; }
        public string StepTitle { get; set; }
        public string StepDescription { get; set; }

        /// <summary>Raised before the wizard leaves the step; Cancel keeps it.</summary>
        public event ValidateStepEventHandler ValidateStep;
        /// <summary>Raised each time the wizard shows the step.</summary>
        public event ShowStepEventHandler ShowStep;

        internal bool raiseValidateStep(BaseWizard.StepDirection direction)
        {
            ValidateStepEventArgs e = new ValidateStepEventArgs(direction);
            if (ValidateStep != null)
                ValidateStep(this, e);
            return !e.Cancel;
        }

        internal void raiseShowStep()
        {
            if (ShowStep != null)
                ShowStep(this, new ShowStepEventArgs());
        }
    }

    /// <summary>
    /// A step with a description label already among its controls. The label is not shown: the
    /// wizard shows StepTitle and StepDescription in its header, above the step's own controls.
    /// </summary>
    public class BaseInteriorStep : BaseStep
    {
        protected Label Description;

        public BaseInteriorStep()
        {
            Description = new Label();
            Description.Name = "Description";
            Description.Visible = false;
            Controls.Add(Description);
        }
    }
}
