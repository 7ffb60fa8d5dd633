using System.Drawing;
using System.Windows.Forms;

using Welberix.DALNENOR.Core.WelberixErrorReporting;

namespace Welberix.DALNENOR.Core
{
    /// <summary>
    /// Shown while an error report is sent: closes with OK once the call completes (cancelled calls
    /// excepted), or with Cancel from its button; the caller then cancels the call.
    /// </summary>
    public class ReportErrorProgress : Form
    {
        private Label labelStatus;
        private ProgressBar progressBar;
        private Button buttonCancel;

        public ReportErrorProgress( ErrorReporting ws )
        {
            InitializeComponent();
            ws.ReportErrorCompleted += new ReportErrorCompletedEventHandler( ws_ReportErrorCompleted );
        }

        private void InitializeComponent()
        {
            labelStatus = new Label();
            progressBar = new ProgressBar();
            buttonCancel = new Button();
            SuspendLayout();

            labelStatus.Location = new Point( 12, 12 );
            labelStatus.Size = new Size( 296, 20 );
            labelStatus.Text = "Sending the error report...";

            progressBar.Location = new Point( 12, 38 );
            progressBar.Size = new Size( 296, 20 );
            progressBar.Style = ProgressBarStyle.Marquee;

            buttonCancel.Location = new Point( 233, 70 );
            buttonCancel.Size = new Size( 75, 23 );
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size( 320, 105 );
            Controls.Add( labelStatus );
            Controls.Add( progressBar );
            Controls.Add( buttonCancel );
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Error Report";
            ResumeLayout( false );
        }

        // Runs on the caller's UI thread (the call was started there), while the dialog is shown.
        void ws_ReportErrorCompleted( object sender, ReportErrorCompletedEventArgs e )
        {
            if( !e.Cancelled )
                DialogResult = DialogResult.OK;
        }
    }
}
