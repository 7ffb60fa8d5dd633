/*
 * Wizard step for on-demand distributed searches that collects administrative credentials for
 * starting the Search Agent process on remote computers. Like the network-share step, it hosts an
 * AuthenticationDetails control, loads it from the shared TargetConfig on each show and validates
 * it on leave, cancelling only forward moves that have errors. On Load it also chooses which step
 * Back returns to, based on the config's edition flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TSWizards;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Manager.common;

namespace Welberix.DALNENOR.Manager.gui.TargetWiz
{
	/// <summary>
	/// Summary description for TransportPipe.
	/// </summary>
	public class TransportPipe : BaseWizInteriorStep
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelAuthentication;

        private AuthenticationDetails m_controlAuthenticate = new AuthenticationDetails();

        public TransportPipe()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        private void TransportPipe_Load(object sender, EventArgs e)
        {
            panelAuthentication.Controls.Add(m_controlAuthenticate);
            TargetConfig config = (TargetConfig)getConfig();
            // Replaces the designer's "Transport" value. For example, an enterprise config returns
            // to "TransportDistributed" and any other config returns to "Transport". Because this
            // runs in Load, EnterpriseVersion must already be set when the step first loads.
            PreviousStep = config.EnterpriseVersion ? "TransportDistributed" : "Transport";
        }

        private void TransportPipe_ValidateStep(object sender, ValidateStepEventArgs e)
        {
            TargetConfig config = (TargetConfig)getConfig();
            string strError = m_controlAuthenticate.validate(config);
            // Backward moves skip the cancel, so the user can return to the previous step even
            // while the credentials are incomplete.
            if ((e.Direction == BaseWizard.StepDirection.Forward) &&
                (strError.Length > 0))
            {
                e.Cancel = true;
                MessageBox.Show(strError, "Authentication Logon Errors");
            }
        }

        private void TransportPipe_ShowStep(object sender, ShowStepEventArgs e)
        {
            TargetConfig config = (TargetConfig)getConfig();
            m_controlAuthenticate.load(config);           
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.panelAuthentication = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Text = "Specify administrative logon credentials for running Search Agent process on remot" +
                "e computers";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(421, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Which logon credentials do you want to use to authenticate with the remote computers?";
            // 
            // panelAuthentication
            // 
            this.panelAuthentication.Location = new System.Drawing.Point(40, 40);
            this.panelAuthentication.Name = "panelAuthentication";
            this.panelAuthentication.Size = new System.Drawing.Size(405, 166);
            this.panelAuthentication.TabIndex = 1;
            // 
            // TransportPipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelAuthentication);
            this.Controls.Add(this.label1);
            this.Name = "TransportPipe";
            this.NextStep = "SendSearch";
            this.PreviousStep = "Transport";
            this.StepDescription = "Specify administrative logon credentials for running Search Agent process on remot" +
                "e computers";
            this.StepTitle = "Distributed Search (on demand)";
            this.Load += new System.EventHandler(this.TransportPipe_Load);
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.TransportPipe_ShowStep);
            this.ValidateStep += new TSWizards.ValidateStepEventHandler(this.TransportPipe_ValidateStep);
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.panelAuthentication, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
