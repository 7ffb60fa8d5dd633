/*
 * Provides a thin panel that works as a horizontal drag handle for another control. Mouse-down
 * starts tracking from the screen cursor position. Each mouse-move while the left button is held
 * adds the horizontal movement to the target control's width. Mouse-up stops tracking. The target
 * is set through the write-only ResizeControl property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.common
{
	public class PanelResizer : Panel
	{
        private Boolean m_bTracking;
        private Control m_controlResize;
        /// <summary>
        /// The last cursor position, in screen coordinates. Screen coordinates keep the deltas
        /// consistent even when the panel moves because of the resize.
        /// </summary>
        private Point m_point;
        
		private System.ComponentModel.IContainer components;

		public PanelResizer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        protected override void OnPaint(PaintEventArgs pe)
        {
           base.OnPaint( pe );
        }

        public Control ResizeControl
        {
            set
            {
                m_controlResize = value;
            }
        }

        private void PanelResizer_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_controlResize != null)
            {
                if (m_bTracking)
                {
                    // Rechecks the button on each move, so a missed MouseUp cannot leave a drag
                    // running.
                    if (Control.MouseButtons == MouseButtons.Left)
                    {
                        Point pointNow = Control.MousePosition;
                        // For example, pressing at x=400 and moving to x=430 widens the control by
                        // 30, then m_point becomes 430.
                        m_controlResize.Width += pointNow.X - m_point.X;
                        m_point = pointNow;
                    }
                }
            }
        }

        private void PanelResizer_MouseDown(object sender, MouseEventArgs e)
        {
            m_bTracking = true;
            m_point = Control.MousePosition;
        }

        private void PanelResizer_MouseUp(object sender, MouseEventArgs e)
        {
            m_bTracking = false;
        }
    
		#region Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // PanelResizer
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelResizer_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelResizer_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelResizer_MouseUp);
            this.ResumeLayout(false);
        }
		#endregion		
	}
}
