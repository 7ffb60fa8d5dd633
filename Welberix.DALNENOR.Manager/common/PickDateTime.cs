/*
 * A modal dialog that edits one DateTimeValue as a date part and an optional time part. Each part
 * is either absolute or relative, with an optional signed adjustment. Load binds four enum lists
 * to the combos and copies the stored value into the controls. The radio and check handlers then
 * call checkEnable to keep only the chosen inputs enabled. OK runs isValid, which raises the
 * Validating handlers for enabled, visible fields only, and writes back to m_dtValue only if every
 * field passes. The shared flag m_bCheckValid decides whether a failing handler cancels or only
 * marks the field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Welberix.Search.Core;

namespace Welberix.DALNENOR.Manager.common
{
	/// <summary>
	/// Dialog that edits a DateTimeValue's date part and optional time part. m_dtValue is written
	/// only when OK passes validation; Cancel writes nothing.
	/// </summary>
	public class PickDateTime : Form
	{
		#region Member Vars

		/// <summary>
		/// The value being edited. Load reads every part of it, and buttonOK_Click is the only
		/// place that assigns to it.
		/// </summary>
		DateTimeValue m_dtValue;
		/// <summary>
		/// True only while isValid runs. A bad entry therefore blocks focus changes only when OK is
		/// pressed, not when the user just tabs away from the field.
		/// </summary>
		bool m_bCheckValid = false;
		/// <summary>
		/// Each list pairs a display name with an enum value. The combos show Name and return Data
		/// as SelectedValue, so the casts in buttonOK_Click get the enum back.
		/// </summary>
		BindingList<ComboBoxItem<RelativeDateType>> m_bindRelDateType =
			new BindingList<ComboBoxItem<RelativeDateType>>();
		BindingList<ComboBoxItem<RelativeTimeType>> m_bindRelTimeType =
			new BindingList<ComboBoxItem<RelativeTimeType>>();
		BindingList<ComboBoxItem<TimeResolutionType>> m_bindTimeResType =
			new BindingList<ComboBoxItem<TimeResolutionType>>();
		BindingList<ComboBoxItem<DateResolutionType>> m_bindDateResType =
			new BindingList<ComboBoxItem<DateResolutionType>>();

		#endregion

		#region Auto-Generated WinForm Code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboTimeOffset;
		private System.Windows.Forms.CheckBox checkTimeOffset;
		private System.Windows.Forms.TextBox textTimeOffset;
		private System.Windows.Forms.TextBox textTimeAbsolute;
		private System.Windows.Forms.ComboBox comboTimeRelative;
		private System.Windows.Forms.CheckBox checkDateOffset;
		private System.Windows.Forms.TextBox textDateOffset;
		private System.Windows.Forms.ComboBox comboDateRelative;
		private System.Windows.Forms.RadioButton radioDateAbsolute;
		private System.Windows.Forms.RadioButton radioDateRelative;
		private System.Windows.Forms.DateTimePicker dateAbsolute;
		private System.Windows.Forms.GroupBox groupDate;
		private System.Windows.Forms.RadioButton radioTimeRelative;
		private System.Windows.Forms.RadioButton radioTimeAbsolute;
		private System.Windows.Forms.GroupBox groupTime;
		private System.Windows.Forms.Label labelFormat;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonTime;
		private System.Windows.Forms.ComboBox comboDateOffset;
		/// <summary>
		/// Shows the per-field error icons set by the three Validating handlers. An empty message
		/// clears the icon.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorDateTime;
		private System.Windows.Forms.RadioButton radioDateForward;
		private System.Windows.Forms.RadioButton radioDateBack;
		private System.Windows.Forms.RadioButton radioTimeForward;
		private System.Windows.Forms.RadioButton radioTimeBack;
		/// <summary>
		/// panel1 holds the date adjustment controls and panel2 the time ones. Being separate
		/// containers, each back/forward pair is its own radio group, apart from the
		/// absolute/relative radios.
		/// </summary>
		private Panel panel1;
		private Panel panel2;

		/// <summary>
		/// Only stores the value and builds the controls. Nothing is copied into them until Load
		/// runs.
		/// </summary>
		public PickDateTime(DateTimeValue dtValue)
		{
			m_dtValue = dtValue;
			InitializeComponent();
		}

		/// <summary>
		/// Because isValid validates only enabled controls, this enable state also decides which
		/// fields can block OK.
		/// </summary>
		private void checkEnable()
		{
			// Batch the enable changes into a single layout pass.
			SuspendLayout();

			dateAbsolute.Enabled = radioDateAbsolute.Checked;
			comboDateRelative.Enabled = radioDateRelative.Checked;
			textTimeAbsolute.Enabled = radioTimeAbsolute.Checked;
			comboTimeRelative.Enabled = radioTimeRelative.Checked;

			radioDateBack.Enabled = checkDateOffset.Checked;
			radioDateForward.Enabled = checkDateOffset.Checked;
			textDateOffset.Enabled = checkDateOffset.Checked;
			comboDateOffset.Enabled = checkDateOffset.Checked;

			radioTimeBack.Enabled = checkTimeOffset.Checked;
			radioTimeForward.Enabled = checkTimeOffset.Checked;
			textTimeOffset.Enabled = checkTimeOffset.Checked;
			comboTimeOffset.Enabled = checkTimeOffset.Checked;

			ResumeLayout();
		}

		/// <summary>
		/// Runs once when the form is first shown. It fills the lists, binds them, then sets
		/// control values from m_dtValue. When the time part is inactive, the time adjustment
		/// controls stay empty and unticked.
		/// </summary>
		private void PickDateTime_Load(object sender, EventArgs e)
		{
			// Absolute times are shown with ToLongTimeString and parsed with the current culture,
			// so this pattern is the format the user should type.
			labelFormat.Text = DateTimeFormatInfo.CurrentInfo.LongTimePattern;

			m_bindRelDateType.Add(new ComboBoxItem<RelativeDateType>("Today", RelativeDateType.Today));
			m_bindRelDateType.Add(new ComboBoxItem<RelativeDateType>("Start of current week", RelativeDateType.StartOfWeek));
			m_bindRelDateType.Add(new ComboBoxItem<RelativeDateType>("Start of current month", RelativeDateType.StartOfMonth));
			m_bindRelDateType.Add(new ComboBoxItem<RelativeDateType>("Start of current year", RelativeDateType.StartOfYear));

			m_bindRelTimeType.Add(new ComboBoxItem<RelativeTimeType>("Now", RelativeTimeType.Now));
			m_bindRelTimeType.Add(new ComboBoxItem<RelativeTimeType>("Start of current minute", RelativeTimeType.StartOfMinute));
			m_bindRelTimeType.Add(new ComboBoxItem<RelativeTimeType>("Start of current hour", RelativeTimeType.StartOfHour));
			m_bindRelTimeType.Add(new ComboBoxItem<RelativeTimeType>("Start of current day", RelativeTimeType.StartOfDay));

			m_bindTimeResType.Add(new ComboBoxItem<TimeResolutionType>("Seconds", TimeResolutionType.Seconds));
			m_bindTimeResType.Add(new ComboBoxItem<TimeResolutionType>("Minutes", TimeResolutionType.Minutes));
			m_bindTimeResType.Add(new ComboBoxItem<TimeResolutionType>("Hours", TimeResolutionType.Hours));

			m_bindDateResType.Add(new ComboBoxItem<DateResolutionType>("Days", DateResolutionType.NumDays));
			m_bindDateResType.Add(new ComboBoxItem<DateResolutionType>("Months", DateResolutionType.NumMonths));
			m_bindDateResType.Add(new ComboBoxItem<DateResolutionType>("Weeks", DateResolutionType.NumWeeks));
			m_bindDateResType.Add(new ComboBoxItem<DateResolutionType>("Years", DateResolutionType.NumYears));

			// Each combo must be bound before its SelectedValue is assigned below, or the
			// assignment has no item to match.
			comboDateRelative.DataSource = m_bindRelDateType;
			comboDateRelative.DisplayMember = "Name";
			comboDateRelative.ValueMember = "Data";

			comboDateOffset.DataSource = m_bindDateResType;
			comboDateOffset.DisplayMember = "Name";
			comboDateOffset.ValueMember = "Data";

			comboTimeRelative.DataSource = m_bindRelTimeType;
			comboTimeRelative.DisplayMember = "Name";
			comboTimeRelative.ValueMember = "Data";

			comboTimeOffset.DataSource = m_bindTimeResType;
			comboTimeOffset.DisplayMember = "Name";
			comboTimeOffset.ValueMember = "Data";

			// date
			dateAbsolute.Value = m_dtValue.DatePart.Absolute;
			// Setting Checked raises the CheckedChanged handlers, which call checkEnable and may
			// give a relative combo its default.
			radioDateAbsolute.Checked = (m_dtValue.DatePart.RelativeDate == RelativeDateType.None);
			radioDateRelative.Checked = !radioDateAbsolute.Checked;
			comboDateRelative.SelectedValue = m_dtValue.DatePart.RelativeDate;
			checkDateOffset.Checked = m_dtValue.DatePart.Offset.Active;
			if (checkDateOffset.Checked)
			{
				// The signed offset is shown as a magnitude plus a direction. For example, a
				// stored -3 shows "3" with back selected, and +5 shows "5" with forward.
				textDateOffset.Text = Math.Abs(m_dtValue.DatePart.Offset.Value).ToString();
				comboDateOffset.SelectedValue = m_dtValue.DatePart.Offset.DateResolution;
				radioDateBack.Checked = (m_dtValue.DatePart.Offset.Value < 0);
				radioDateForward.Checked = !radioDateBack.Checked;
			}

			// time
			if (m_dtValue.TimePart.Active)
			{
				// Written with the current culture's long time pattern, the same one displayed in
				// labelFormat.
				textTimeAbsolute.Text = m_dtValue.TimePart.Absolute.ToLongTimeString();
				// RelativeTime None marks an absolute time, the same rule the date side uses with
				// RelativeDate.
				radioTimeAbsolute.Checked = (m_dtValue.TimePart.RelativeTime == RelativeTimeType.None);
				comboTimeRelative.SelectedValue = m_dtValue.TimePart.RelativeTime;
				checkTimeOffset.Checked = m_dtValue.TimePart.Offset.Active;
				if (checkTimeOffset.Checked)
				{
					textTimeOffset.Text = Math.Abs(m_dtValue.TimePart.Offset.Value).ToString();
					comboTimeOffset.SelectedValue = m_dtValue.TimePart.Offset.TimeResolution;
					radioTimeBack.Checked = (m_dtValue.TimePart.Offset.Value < 0);
					radioTimeForward.Checked = !radioTimeBack.Checked;
				}
			}
			else
			{
				// A new DateTime is midnight, so an unspecified time starts as 00:00 in short
				// form.
				textTimeAbsolute.Text = new DateTime().ToShortTimeString();
				radioTimeAbsolute.Checked = true;
			}
			// Set after both branches, so exactly one time radio ends up checked whichever branch
			// ran.
			radioTimeRelative.Checked = !radioTimeAbsolute.Checked;
			// checkEnable comes last, so the enable state reflects every Checked value assigned
			// above.
			setTime(m_dtValue.TimePart.Active);
			checkEnable();
		}

		private void buttonTime_Click(object sender, EventArgs e)
		{
			// Toggles the time group. Hiding it means the time is not specified, and
			// buttonOK_Click stores that as TimePart.Active false.
			setTime(!groupTime.Visible);
		}
		private void setTime(bool bVisible)
		{
			groupTime.Visible = bVisible;
			// Size the form to the rightmost visible group plus a 15 pixel margin. The buttons are
			// anchored top-right, so they follow the new width.
			GroupBox gb = groupTime.Visible ? groupTime : groupDate;
			buttonTime.Text = groupTime.Visible ? "<< Time Not Specified" : "Specify Time >>";
			// With the designer sizes, the time group visible gives 268 + 256 + 15 = 539, and
			// hidden gives 12 + 250 + 15 = 277. The height is 206 + 50 = 256 either way.
			Width = gb.Location.X + gb.Width + 15;
			Height = buttonOK.Location.Y + 50;
		}

		/// <summary>
		/// Validation comes first, so m_dtValue is never partly written. On failure the dialog
		/// stays open with the error icons showing.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (isValid())
			{
				// date
				m_dtValue.DatePart.Absolute = dateAbsolute.Value;
				if (radioDateAbsolute.Checked)
				{
					m_dtValue.DatePart.RelativeDate = RelativeDateType.None;
				}
				else
				{
					m_dtValue.DatePart.RelativeDate = (RelativeDateType)comboDateRelative.SelectedValue;
				}
				// When the adjustment is unticked, Value and resolution keep their previous
				// contents and only Active is cleared.
				m_dtValue.DatePart.Offset.Active = checkDateOffset.Checked;
				if (m_dtValue.DatePart.Offset.Active)
				{
					int nDateOffsetVal = int.Parse(textDateOffset.Text);
					// The stored offset is signed. Text "3" with back selected gives -3. Load
					// splits it again with Math.Abs and the sign.
					m_dtValue.DatePart.Offset.Value = nDateOffsetVal *
						(radioDateForward.Checked ? 1 : -1);
					m_dtValue.DatePart.Offset.DateResolution = (DateResolutionType)comboDateOffset.SelectedValue;
				}

				// time
				m_dtValue.TimePart.Active = groupTime.Visible;
				if (m_dtValue.TimePart.Active)
				{
					if (radioTimeAbsolute.Checked)
					{
						// new DateTime() carries the minimum date, so only the time of day in the
						// parsed result carries meaning.
						DateTime dtMinDate = new DateTime();
						// The text is parsed with the current culture. For example, a time of
						// 14:30:00 yields the minimum date at 14:30.
						m_dtValue.TimePart.Absolute = DateTime.Parse(dtMinDate.ToShortDateString() +
							" " + textTimeAbsolute.Text);
						m_dtValue.TimePart.RelativeTime = RelativeTimeType.None;
					}
					else
					{
						m_dtValue.TimePart.RelativeTime = (RelativeTimeType)comboTimeRelative.SelectedValue;
					}
					m_dtValue.TimePart.Offset.Active = checkTimeOffset.Checked;
					if (m_dtValue.TimePart.Offset.Active)
					{
						// Same sign rule as the date offset. For example, "90" with back and
						// Minutes stores -90 with Minutes.
						m_dtValue.TimePart.Offset.Value = int.Parse(textTimeOffset.Text) *
							(radioTimeForward.Checked ? 1 : -1);
						m_dtValue.TimePart.Offset.TimeResolution = (TimeResolutionType)comboTimeOffset.SelectedValue;
					}
				}
				// Cancel needs no handler: buttonCancel carries DialogResult.Cancel and is the
				// form's CancelButton, so Escape or Cancel closes without writing.
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				MessageBox.Show("Please correct highlighted errors", "Invalid Date/Time");
			}
		}

		/// <summary>
		/// Both radios of a pair raise CheckedChanged on a switch, so the enable state is refreshed
		/// whichever one the user clicks.
		/// </summary>
		private void radioDateAbsolute_CheckedChanged(object sender, EventArgs e)
		{
			checkEnable();
		}

		private void radioDateRelative_CheckedChanged(object sender, EventArgs e)
		{
			// When the stored date is absolute, the combo was given None, which matches no item.
			// Defaulting to Today keeps the cast in buttonOK_Click from receiving null.
			if (comboDateRelative.SelectedValue == null)
			{
				comboDateRelative.SelectedValue = RelativeDateType.Today;
			}
			checkEnable();
		}

		/// <summary>
		/// Only the enable state changes here. The relative-time default is handled in
		/// radioTimeRelative_CheckedChanged.
		/// </summary>
		private void radioTimeAbsolute_CheckedChanged(object sender, EventArgs e)
		{
			checkEnable();
		}

		/// <summary>
		/// Unticking only disables the adjustment controls, and their text is kept for a later
		/// retick.
		/// </summary>
		private void checkDateOffset_CheckedChanged(object sender, EventArgs e)
		{
			if (checkDateOffset.Checked)
			{
				// Defaults are filled only when the box is empty, so values typed earlier survive
				// unticking and reticking. The default is 0 days forward.
				if (textDateOffset.Text.Length == 0)
				{
					textDateOffset.Text = "0";
					comboDateOffset.SelectedValue = DateResolutionType.NumDays;
					radioDateForward.Checked = true;
					radioDateBack.Checked = !radioDateForward.Checked;
				}
			}
			checkEnable();
		}

		private void checkTimeOffset_CheckedChanged(object sender, EventArgs e)
		{
			if (checkTimeOffset.Checked)
			{
				// As with the date, defaults apply only to an empty box. Here they are 0 seconds
				// forward.
				if (textTimeOffset.Text.Length == 0)
				{
					textTimeOffset.Text = "0";
					comboTimeOffset.SelectedValue = TimeResolutionType.Seconds;
					radioTimeForward.Checked = true;
					radioTimeBack.Checked = !radioTimeForward.Checked;
				}
			}
			checkEnable();
		}

		private void radioTimeRelative_CheckedChanged(object sender, EventArgs e)
		{
			// Same as the date side: a stored None matches no item, so default to Now before the
			// OK cast reads it.
			if (comboTimeRelative.SelectedValue == null)
			{
				comboTimeRelative.SelectedValue = RelativeTimeType.Now;
			}
			checkEnable();
		}

		private bool isValid()
		{
			// With the flag raised, a failing Validating handler sets e.Cancel. That makes
			// ValidateChildren return false, which isValid passes to buttonOK_Click.
			m_bCheckValid = true;
			// Disabled or hidden controls are skipped. Stale text in an unticked adjustment, or in
			// the hidden time group, cannot block OK.
			bool bRet = this.ValidateChildren(ValidationConstraints.Enabled | ValidationConstraints.Visible);
			m_bCheckValid = false;
			return bRet;
		}

		private void textTimeAbsolute_Validating(object sender, CancelEventArgs e)
		{
			DateTime dtTimeText;
			// Today's date is prefixed so that a bare time string parses as a full date and time.
			// The parsed value is discarded; only success or failure matters.
			if (!DateTime.TryParse(DateTime.Now.ToShortDateString() + " " + textTimeAbsolute.Text, out dtTimeText))
			{
				errorDateTime.SetError(textTimeAbsolute, "Time is not specified in a valid format");
				// Outside isValid the flag is false. The icon still appears, but focus may leave
				// the field.
				e.Cancel = m_bCheckValid;
			}
			else
			{
				// Clears any icon left by an earlier failed check of the same field.
				errorDateTime.SetError(textTimeAbsolute, "");
			}
		}

		private void textTimeOffset_Validating(object sender, CancelEventArgs e)
		{
			// This accepts digits only, so no sign can be typed and direction comes from the
			// back/forward radios. "0" passes.
			Regex r = new Regex("^[0-9]+$");
			if (!r.Match(textTimeOffset.Text).Success)
			{
				errorDateTime.SetError(textTimeOffset, "Time adjustment must be a positive whole number");
				e.Cancel = m_bCheckValid;
			}
			else
			{
				errorDateTime.SetError(textTimeOffset, "");
			}
		}

		private void textDateOffset_Validating(object sender, CancelEventArgs e)
		{
			// Same digits-only rule as the time adjustment. Empty text fails, and "0" passes.
			Regex r = new Regex("^[0-9]+$");
			if (!r.Match(textDateOffset.Text).Success)
			{
				errorDateTime.SetError(textDateOffset, "Date adjustment must be a positive whole number");
				e.Cancel = m_bCheckValid;
			}
			else
			{
				errorDateTime.SetError(textDateOffset, "");
			}
		}

		/// <summary>
		/// The components container owns errorDateTime, so disposing it releases the error provider
		/// with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. buttonOK is the AcceptButton, so Enter also runs validation. Without a
		/// control box, OK and Cancel (or Escape) are the ways to close. With a manual
		/// StartPosition, any placement comes from the caller.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.comboTimeOffset = new System.Windows.Forms.ComboBox();
			this.checkTimeOffset = new System.Windows.Forms.CheckBox();
			this.textTimeOffset = new System.Windows.Forms.TextBox();
			this.textTimeAbsolute = new System.Windows.Forms.TextBox();
			this.comboTimeRelative = new System.Windows.Forms.ComboBox();
			this.checkDateOffset = new System.Windows.Forms.CheckBox();
			this.textDateOffset = new System.Windows.Forms.TextBox();
			this.comboDateRelative = new System.Windows.Forms.ComboBox();
			this.radioDateAbsolute = new System.Windows.Forms.RadioButton();
			this.radioDateRelative = new System.Windows.Forms.RadioButton();
			this.dateAbsolute = new System.Windows.Forms.DateTimePicker();
			this.groupDate = new System.Windows.Forms.GroupBox();
			this.radioDateForward = new System.Windows.Forms.RadioButton();
			this.radioDateBack = new System.Windows.Forms.RadioButton();
			this.comboDateOffset = new System.Windows.Forms.ComboBox();
			this.radioTimeRelative = new System.Windows.Forms.RadioButton();
			this.radioTimeAbsolute = new System.Windows.Forms.RadioButton();
			this.groupTime = new System.Windows.Forms.GroupBox();
			this.radioTimeForward = new System.Windows.Forms.RadioButton();
			this.radioTimeBack = new System.Windows.Forms.RadioButton();
			this.labelFormat = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonTime = new System.Windows.Forms.Button();
			this.errorDateTime = new System.Windows.Forms.ErrorProvider(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupDate.SuspendLayout();
			this.groupTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorDateTime)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboTimeOffset
			// 
			this.comboTimeOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTimeOffset.FormattingEnabled = true;
			this.comboTimeOffset.Location = new System.Drawing.Point(85, 48);
			this.comboTimeOffset.Name = "comboTimeOffset";
			this.comboTimeOffset.Size = new System.Drawing.Size(70, 21);
			this.comboTimeOffset.TabIndex = 4;
			// 
			// checkTimeOffset
			// 
			this.checkTimeOffset.AutoSize = true;
			this.checkTimeOffset.Location = new System.Drawing.Point(3, 4);
			this.checkTimeOffset.Name = "checkTimeOffset";
			this.checkTimeOffset.Size = new System.Drawing.Size(55, 17);
			this.checkTimeOffset.TabIndex = 0;
			this.checkTimeOffset.Text = "Adjust";
			this.checkTimeOffset.UseVisualStyleBackColor = true;
			this.checkTimeOffset.CheckedChanged += new System.EventHandler(this.checkTimeOffset_CheckedChanged);
			// 
			// textTimeOffset
			// 
			this.textTimeOffset.Location = new System.Drawing.Point(23, 48);
			this.textTimeOffset.Name = "textTimeOffset";
			this.textTimeOffset.Size = new System.Drawing.Size(44, 20);
			this.textTimeOffset.TabIndex = 3;
			this.textTimeOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textTimeOffset.Validating += new System.ComponentModel.CancelEventHandler(this.textTimeOffset_Validating);
			// 
			// textTimeAbsolute
			// 
			this.textTimeAbsolute.Location = new System.Drawing.Point(107, 19);
			this.textTimeAbsolute.Name = "textTimeAbsolute";
			this.textTimeAbsolute.Size = new System.Drawing.Size(75, 20);
			this.textTimeAbsolute.TabIndex = 1;
			this.textTimeAbsolute.Validating += new System.ComponentModel.CancelEventHandler(this.textTimeAbsolute_Validating);
			// 
			// comboTimeRelative
			// 
			this.comboTimeRelative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTimeRelative.FormattingEnabled = true;
			this.comboTimeRelative.Location = new System.Drawing.Point(107, 44);
			this.comboTimeRelative.Name = "comboTimeRelative";
			this.comboTimeRelative.Size = new System.Drawing.Size(138, 21);
			this.comboTimeRelative.TabIndex = 4;
			// 
			// checkDateOffset
			// 
			this.checkDateOffset.AutoSize = true;
			this.checkDateOffset.Location = new System.Drawing.Point(3, 3);
			this.checkDateOffset.Name = "checkDateOffset";
			this.checkDateOffset.Size = new System.Drawing.Size(55, 17);
			this.checkDateOffset.TabIndex = 0;
			this.checkDateOffset.Text = "Adjust";
			this.checkDateOffset.UseVisualStyleBackColor = true;
			this.checkDateOffset.CheckedChanged += new System.EventHandler(this.checkDateOffset_CheckedChanged);
			// 
			// textDateOffset
			// 
			this.textDateOffset.Location = new System.Drawing.Point(23, 47);
			this.textDateOffset.Name = "textDateOffset";
			this.textDateOffset.Size = new System.Drawing.Size(44, 20);
			this.textDateOffset.TabIndex = 3;
			this.textDateOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textDateOffset.Validating += new System.ComponentModel.CancelEventHandler(this.textDateOffset_Validating);
			// 
			// comboDateRelative
			// 
			this.comboDateRelative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDateRelative.FormattingEnabled = true;
			this.comboDateRelative.Location = new System.Drawing.Point(109, 44);
			this.comboDateRelative.Name = "comboDateRelative";
			this.comboDateRelative.Size = new System.Drawing.Size(130, 21);
			this.comboDateRelative.TabIndex = 3;
			// 
			// radioDateAbsolute
			// 
			this.radioDateAbsolute.AutoSize = true;
			this.radioDateAbsolute.Location = new System.Drawing.Point(19, 19);
			this.radioDateAbsolute.Name = "radioDateAbsolute";
			this.radioDateAbsolute.Size = new System.Drawing.Size(48, 17);
			this.radioDateAbsolute.TabIndex = 0;
			this.radioDateAbsolute.TabStop = true;
			this.radioDateAbsolute.Text = "Date";
			this.radioDateAbsolute.UseVisualStyleBackColor = true;
			this.radioDateAbsolute.CheckedChanged += new System.EventHandler(this.radioDateAbsolute_CheckedChanged);
			// 
			// radioDateRelative
			// 
			this.radioDateRelative.AutoSize = true;
			this.radioDateRelative.Location = new System.Drawing.Point(19, 44);
			this.radioDateRelative.Name = "radioDateRelative";
			this.radioDateRelative.Size = new System.Drawing.Size(64, 17);
			this.radioDateRelative.TabIndex = 2;
			this.radioDateRelative.TabStop = true;
			this.radioDateRelative.Text = "Relative";
			this.radioDateRelative.UseVisualStyleBackColor = true;
			this.radioDateRelative.CheckedChanged += new System.EventHandler(this.radioDateRelative_CheckedChanged);
			// 
			// dateAbsolute
			// 
			this.dateAbsolute.Location = new System.Drawing.Point(109, 19);
			this.dateAbsolute.Name = "dateAbsolute";
			this.dateAbsolute.Size = new System.Drawing.Size(130, 20);
			this.dateAbsolute.TabIndex = 1;
			// 
			// groupDate
			// 
			this.groupDate.Controls.Add(this.panel1);
			this.groupDate.Controls.Add(this.comboDateRelative);
			this.groupDate.Controls.Add(this.radioDateAbsolute);
			this.groupDate.Controls.Add(this.radioDateRelative);
			this.groupDate.Controls.Add(this.dateAbsolute);
			this.groupDate.Location = new System.Drawing.Point(12, 12);
			this.groupDate.Name = "groupDate";
			this.groupDate.Size = new System.Drawing.Size(250, 149);
			this.groupDate.TabIndex = 0;
			this.groupDate.TabStop = false;
			this.groupDate.Text = "Date";
			// 
			// radioDateForward
			// 
			this.radioDateForward.AutoSize = true;
			this.radioDateForward.Location = new System.Drawing.Point(77, 26);
			this.radioDateForward.Name = "radioDateForward";
			this.radioDateForward.Size = new System.Drawing.Size(60, 17);
			this.radioDateForward.TabIndex = 2;
			this.radioDateForward.TabStop = true;
			this.radioDateForward.Text = "forward";
			this.radioDateForward.UseVisualStyleBackColor = true;
			// 
			// radioDateBack
			// 
			this.radioDateBack.AutoSize = true;
			this.radioDateBack.Location = new System.Drawing.Point(23, 26);
			this.radioDateBack.Name = "radioDateBack";
			this.radioDateBack.Size = new System.Drawing.Size(49, 17);
			this.radioDateBack.TabIndex = 1;
			this.radioDateBack.TabStop = true;
			this.radioDateBack.Text = "back";
			this.radioDateBack.UseVisualStyleBackColor = true;
			// 
			// comboDateOffset
			// 
			this.comboDateOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDateOffset.FormattingEnabled = true;
			this.comboDateOffset.Location = new System.Drawing.Point(83, 47);
			this.comboDateOffset.Name = "comboDateOffset";
			this.comboDateOffset.Size = new System.Drawing.Size(70, 21);
			this.comboDateOffset.TabIndex = 4;
			// 
			// radioTimeRelative
			// 
			this.radioTimeRelative.AutoSize = true;
			this.radioTimeRelative.Location = new System.Drawing.Point(18, 44);
			this.radioTimeRelative.Name = "radioTimeRelative";
			this.radioTimeRelative.Size = new System.Drawing.Size(64, 17);
			this.radioTimeRelative.TabIndex = 3;
			this.radioTimeRelative.TabStop = true;
			this.radioTimeRelative.Text = "Relative";
			this.radioTimeRelative.UseVisualStyleBackColor = true;
			this.radioTimeRelative.CheckedChanged += new System.EventHandler(this.radioTimeRelative_CheckedChanged);
			// 
			// radioTimeAbsolute
			// 
			this.radioTimeAbsolute.AutoSize = true;
			this.radioTimeAbsolute.Location = new System.Drawing.Point(18, 19);
			this.radioTimeAbsolute.Name = "radioTimeAbsolute";
			this.radioTimeAbsolute.Size = new System.Drawing.Size(48, 17);
			this.radioTimeAbsolute.TabIndex = 0;
			this.radioTimeAbsolute.TabStop = true;
			this.radioTimeAbsolute.Text = "Time";
			this.radioTimeAbsolute.UseVisualStyleBackColor = true;
			this.radioTimeAbsolute.CheckedChanged += new System.EventHandler(this.radioTimeAbsolute_CheckedChanged);
			// 
			// groupTime
			// 
			this.groupTime.Controls.Add(this.panel2);
			this.groupTime.Controls.Add(this.labelFormat);
			this.groupTime.Controls.Add(this.textTimeAbsolute);
			this.groupTime.Controls.Add(this.comboTimeRelative);
			this.groupTime.Controls.Add(this.radioTimeRelative);
			this.groupTime.Controls.Add(this.radioTimeAbsolute);
			this.groupTime.Location = new System.Drawing.Point(268, 12);
			this.groupTime.Name = "groupTime";
			this.groupTime.Size = new System.Drawing.Size(256, 149);
			this.groupTime.TabIndex = 2;
			this.groupTime.TabStop = false;
			this.groupTime.Text = "Time";
			// 
			// radioTimeForward
			// 
			this.radioTimeForward.AutoSize = true;
			this.radioTimeForward.Location = new System.Drawing.Point(78, 27);
			this.radioTimeForward.Name = "radioTimeForward";
			this.radioTimeForward.Size = new System.Drawing.Size(60, 17);
			this.radioTimeForward.TabIndex = 2;
			this.radioTimeForward.TabStop = true;
			this.radioTimeForward.Text = "forward";
			this.radioTimeForward.UseVisualStyleBackColor = true;
			// 
			// radioTimeBack
			// 
			this.radioTimeBack.AutoSize = true;
			this.radioTimeBack.Location = new System.Drawing.Point(23, 27);
			this.radioTimeBack.Name = "radioTimeBack";
			this.radioTimeBack.Size = new System.Drawing.Size(49, 17);
			this.radioTimeBack.TabIndex = 1;
			this.radioTimeBack.TabStop = true;
			this.radioTimeBack.Text = "back";
			this.radioTimeBack.UseVisualStyleBackColor = true;
			// 
			// labelFormat
			// 
			this.labelFormat.AutoSize = true;
			this.labelFormat.Location = new System.Drawing.Point(194, 23);
			this.labelFormat.Name = "labelFormat";
			this.labelFormat.Size = new System.Drawing.Size(48, 13);
			this.labelFormat.TabIndex = 2;
			this.labelFormat.Text = "<format>";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(348, 206);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(444, 206);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonTime
			// 
			this.buttonTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonTime.Location = new System.Drawing.Point(395, 168);
			this.buttonTime.Name = "buttonTime";
			this.buttonTime.Size = new System.Drawing.Size(129, 23);
			this.buttonTime.TabIndex = 1;
			this.buttonTime.Text = "<< Time Not Specified";
			this.buttonTime.UseVisualStyleBackColor = true;
			this.buttonTime.Click += new System.EventHandler(this.buttonTime_Click);
			// 
			// errorDateTime
			// 
			this.errorDateTime.ContainerControl = this;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioDateForward);
			this.panel1.Controls.Add(this.checkDateOffset);
			this.panel1.Controls.Add(this.radioDateBack);
			this.panel1.Controls.Add(this.textDateOffset);
			this.panel1.Controls.Add(this.comboDateOffset);
			this.panel1.Location = new System.Drawing.Point(19, 71);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(205, 73);
			this.panel1.TabIndex = 4;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioTimeForward);
			this.panel2.Controls.Add(this.checkTimeOffset);
			this.panel2.Controls.Add(this.radioTimeBack);
			this.panel2.Controls.Add(this.textTimeOffset);
			this.panel2.Controls.Add(this.comboTimeOffset);
			this.panel2.Location = new System.Drawing.Point(18, 71);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(205, 73);
			this.panel2.TabIndex = 5;
			// 
			// PickDateTime
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(532, 250);
			this.ControlBox = false;
			this.Controls.Add(this.buttonTime);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupDate);
			this.Controls.Add(this.groupTime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PickDateTime";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Date & Time";
			this.Load += new System.EventHandler(this.PickDateTime_Load);
			this.groupDate.ResumeLayout(false);
			this.groupDate.PerformLayout();
			this.groupTime.ResumeLayout(false);
			this.groupTime.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorDateTime)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
