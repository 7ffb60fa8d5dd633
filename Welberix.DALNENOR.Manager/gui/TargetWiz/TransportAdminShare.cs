/*
 * Wizard step that asks for the logon credentials used to reach remote computers through network
 * shares. It hosts one AuthenticationDetails control, which is filled from the wizard's
 * TargetConfig each time the step is shown and checked against that config when the user leaves
 * the step. Errors are shown in a message box and cancel only a forward move, so going back is not
 * blocked by this check.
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
	/// Summary description for TransportAdminShare.
	/// </summary>
	public class TransportAdminShare : BaseWizInteriorStep
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panelAuthenticate;

        /// <summary>
        /// One instance serves the step for its whole life. It is placed into the panel on Load
        /// rather than by the designer, so it is empty until ShowStep calls load.
        /// </summary>
        private AuthenticationDetails m_controlAuthenticate = new AuthenticationDetails();

        public TransportAdminShare()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        private void TransportAdminShare_Load(object sender, EventArgs e)
        {            
            panelAuthenticate.Controls.Add(m_controlAuthenticate);
        }

        private void TransportAdminShare_ValidateStep(object sender, ValidateStepEventArgs e)
        {
            TargetConfig targetConfig = (TargetConfig)getConfig();
            string strError = m_controlAuthenticate.validate(targetConfig);
            // validate runs for either direction. A non-empty error string means failure, but it
            // cancels the move only when moving forward.
            if ((e.Direction == BaseWizard.StepDirection.Forward) &&
                (strError.Length > 0))
            {
                e.Cancel = true;
                MessageBox.Show(strError, "Authentication Logon Errors");
            }
        }

        private void TransportAdminShare_ShowStep(object sender, ShowStepEventArgs e)
        {
            TargetConfig targetConfig = (TargetConfig)getConfig();
            m_controlAuthenticate.load(targetConfig);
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
            this.label4 = new System.Windows.Forms.Label();
            this.panelAuthenticate = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Text = "Specify Network Share logon credentials";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(421, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Which logon credentials do you want to use to authenticate with the remote computers?";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(27, 176);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(429, 45);
            this.label4.TabIndex = 8;
            this.label4.Text = "Note: Search Agent executable, FLShare.exe, will be launched on target workstatio" +
                "ns remotely as part of performing the search.";
            // 
            // panelAuthenticate
            // 
            this.panelAuthenticate.Location = new System.Drawing.Point(40, 40);
            this.panelAuthenticate.Name = "panelAuthenticate";
            this.panelAuthenticate.Size = new System.Drawing.Size(405, 133);
            this.panelAuthenticate.TabIndex = 9;
            // 
            // TransportAdminShare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelAuthenticate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Name = "TransportAdminShare";
            this.NextStep = "SendSearch";
            this.PreviousStep = "Transport";
            this.StepDescription = "Specify Network Share logon credentials";
            this.StepTitle = "Search via Network Shares";
            this.ShowStep += new TSWizards.ShowStepEventHandler(this.TransportAdminShare_ShowStep);
            this.ValidateStep += new TSWizards.ValidateStepEventHandler(this.TransportAdminShare_ValidateStep);
            this.Load += new System.EventHandler(this.TransportAdminShare_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.panelAuthenticate, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        #endregion
    }
}
