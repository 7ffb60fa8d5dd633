namespace Welberix.DALNENOR.Manager.gui.ClientConfigWiz
{
    partial class ServerIP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textRegExp = new System.Windows.Forms.TextBox();
            this.radioRegExp = new System.Windows.Forms.RadioButton();
            this.radioSpecific = new System.Windows.Forms.RadioButton();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textSpecific = new System.Windows.Forms.TextBox();
            this.textRangeStart = new System.Windows.Forms.TextBox();
            this.radioRange = new System.Windows.Forms.RadioButton();
            this.textRangeEnd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.textIPTest = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.errorIP = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorIP)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Text = "Specify the IP addresses that the Search Agent process can accept commands from";
            // 
            // textRegExp
            // 
            this.textRegExp.Location = new System.Drawing.Point(216, 115);
            this.textRegExp.Name = "textRegExp";
            this.textRegExp.Size = new System.Drawing.Size(221, 20);
            this.textRegExp.TabIndex = 9;
            this.textRegExp.Validating += new System.ComponentModel.CancelEventHandler(this.textRegExp_Validating);
            // 
            // radioRegExp
            // 
            this.radioRegExp.AutoSize = true;
            this.radioRegExp.Location = new System.Drawing.Point(42, 115);
            this.radioRegExp.Name = "radioRegExp";
            this.radioRegExp.Size = new System.Drawing.Size(129, 17);
            this.radioRegExp.TabIndex = 8;
            this.radioRegExp.TabStop = true;
            this.radioRegExp.Text = "IP Regular Expression";
            this.radioRegExp.UseVisualStyleBackColor = true;
            this.radioRegExp.CheckedChanged += new System.EventHandler(this.radioRegExp_CheckedChanged);
            // 
            // radioSpecific
            // 
            this.radioSpecific.AutoSize = true;
            this.radioSpecific.Location = new System.Drawing.Point(42, 69);
            this.radioSpecific.Name = "radioSpecific";
            this.radioSpecific.Size = new System.Drawing.Size(108, 17);
            this.radioSpecific.TabIndex = 2;
            this.radioSpecific.TabStop = true;
            this.radioSpecific.Text = "Single IP Address";
            this.radioSpecific.UseVisualStyleBackColor = true;
            this.radioSpecific.CheckedChanged += new System.EventHandler(this.radioSpecific_CheckedChanged);
            // 
            // radioAll
            // 
            this.radioAll.AutoSize = true;
            this.radioAll.Location = new System.Drawing.Point(42, 46);
            this.radioAll.Name = "radioAll";
            this.radioAll.Size = new System.Drawing.Size(63, 17);
            this.radioAll.TabIndex = 1;
            this.radioAll.TabStop = true;
            this.radioAll.Text = "Allow all";
            this.radioAll.UseVisualStyleBackColor = true;
            this.radioAll.CheckedChanged += new System.EventHandler(this.radioAll_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(427, 26);
            this.label6.TabIndex = 0;
            this.label6.Text = "From which IP addresses can FileLocator Network commands originate?";
            // 
            // textSpecific
            // 
            this.textSpecific.Location = new System.Drawing.Point(216, 69);
            this.textSpecific.Name = "textSpecific";
            this.textSpecific.Size = new System.Drawing.Size(102, 20);
            this.textSpecific.TabIndex = 3;
            this.textSpecific.Validating += new System.ComponentModel.CancelEventHandler(this.textSpecific_Validating);
            // 
            // textRangeStart
            // 
            this.textRangeStart.Location = new System.Drawing.Point(216, 92);
            this.textRangeStart.Name = "textRangeStart";
            this.textRangeStart.Size = new System.Drawing.Size(102, 20);
            this.textRangeStart.TabIndex = 5;
            this.textRangeStart.Validating += new System.ComponentModel.CancelEventHandler(this.textRangeStart_Validating);
            // 
            // radioRange
            // 
            this.radioRange.AutoSize = true;
            this.radioRange.Location = new System.Drawing.Point(42, 92);
            this.radioRange.Name = "radioRange";
            this.radioRange.Size = new System.Drawing.Size(146, 17);
            this.radioRange.TabIndex = 4;
            this.radioRange.TabStop = true;
            this.radioRange.Text = "IP Range (x.x.x.x - x.x.x.x)";
            this.radioRange.UseVisualStyleBackColor = true;
            this.radioRange.CheckedChanged += new System.EventHandler(this.radioRange_CheckedChanged);
            // 
            // textRangeEnd
            // 
            this.textRangeEnd.Location = new System.Drawing.Point(335, 92);
            this.textRangeEnd.Name = "textRangeEnd";
            this.textRangeEnd.Size = new System.Drawing.Size(102, 20);
            this.textRangeEnd.TabIndex = 7;
            this.textRangeEnd.Validating += new System.ComponentModel.CancelEventHandler(this.textRangeEnd_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(321, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "-";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonTest);
            this.groupBox1.Controls.Add(this.textIPTest);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(42, 170);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 52);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Test IP Validation";
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(211, 20);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(75, 23);
            this.buttonTest.TabIndex = 2;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // textIPTest
            // 
            this.textIPTest.Location = new System.Drawing.Point(94, 21);
            this.textIPTest.Name = "textIPTest";
            this.textIPTest.Size = new System.Drawing.Size(102, 20);
            this.textIPTest.TabIndex = 1;
            this.textIPTest.Validating += new System.ComponentModel.CancelEventHandler(this.textIPTest_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "IP Address:";
            // 
            // errorIP
            // 
            this.errorIP.ContainerControl = this;
            // 
            // ServerIP
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textRangeEnd);
            this.Controls.Add(this.textRangeStart);
            this.Controls.Add(this.radioRange);
            this.Controls.Add(this.textRegExp);
            this.Controls.Add(this.radioRegExp);
            this.Controls.Add(this.radioSpecific);
            this.Controls.Add(this.radioAll);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textSpecific);
            this.Name = "ServerIP";
            this.NextStep = "InstallService";
            this.PreviousStep = "Port";
            this.StepDescription = "Specify the IP addresses that the Search Agent process can accept commands from";
            this.StepTitle = "Server IP Address Validation";
            this.Load += new System.EventHandler(this.ServerIP_Load);
            this.ValidateStep += new TSWizards.ValidateStepEventHandler(this.ServerIP_ValidateStep);
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.textSpecific, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.radioAll, 0);
            this.Controls.SetChildIndex(this.radioSpecific, 0);
            this.Controls.SetChildIndex(this.radioRegExp, 0);
            this.Controls.SetChildIndex(this.textRegExp, 0);
            this.Controls.SetChildIndex(this.radioRange, 0);
            this.Controls.SetChildIndex(this.textRangeStart, 0);
            this.Controls.SetChildIndex(this.textRangeEnd, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorIP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textRegExp;
        private System.Windows.Forms.RadioButton radioRegExp;
        private System.Windows.Forms.RadioButton radioSpecific;
        private System.Windows.Forms.RadioButton radioAll;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textSpecific;
        private System.Windows.Forms.TextBox textRangeStart;
        private System.Windows.Forms.RadioButton radioRange;
        private System.Windows.Forms.TextBox textRangeEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.TextBox textIPTest;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider errorIP;
    }
}
