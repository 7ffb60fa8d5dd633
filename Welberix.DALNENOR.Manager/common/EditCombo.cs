/*
 * Owner-drawn combo box whose entries are ComboBoxItem<string> records held in a BindingList data
 * source. Setting HistoryId asks History to load the list together with the pre-items added so
 * far. While an id is set, each drop-down or validation asks History to update the list again.
 * OnDrawItem paints each entry's name, a gray line for separator entries, and any Extra note in a
 * second column whose x position is measured once per font and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Welberix.DALNENOR.Shared;



namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// Supports history.  When something is typed in, it's automatically added 
    /// to the History list
    /// </summary>
    public class EditCombo : ComboBox
    {
        private System.ComponentModel.IContainer components;
        History m_history = new History();
        string m_strLastValue = "";
        List<ComboBoxItem<string>> m_listPreItems = new List<ComboBoxItem<string>>();
        /// <summary>
        /// Constant.NoId means no history is kept, and the drop-down and validating handlers then
        /// skip History.
        /// </summary>
        int m_nHistoryId = Constant.NoId;

        public EditCombo()
        {
            InitializeComponent();
            this.DataSource = new System.Data.DataSet();
        }

        /// <summary>
        /// Set a value in the bottom part of the combo box
        /// strExtra is another value that is displayed for sure to the 
        /// right of everything (like a note about the value)
        /// </summary>
        public void AddPreItem(string strValue, string strExtra)
        {
            m_listPreItems.Add(new ComboBoxItem<string>( strValue, strValue, strExtra ));
            m_fontExtraStartPoint = null;   // this causes it to be recalculated upon next DrawItem()
        }

        #region Extra section
        /// <summary>
        /// Cached x position of the Extra column, valid while m_fontExtraStartPoint equals the font
        /// being drawn with.
        /// </summary>
        int m_nCalcStartPoint;
        Font m_fontExtraStartPoint;

        private int getExtraTextStartPoint( Graphics g, Font f )
        {
            if (m_fontExtraStartPoint != null && m_fontExtraStartPoint.Equals(f))
                return m_nCalcStartPoint;

            m_nCalcStartPoint = 0;
            BindingList<ComboBoxItem<string>> c = ComboBindingSource;
            // Only entries carrying an Extra note widen the column; with names of 60 and 85
            // pixels, the widest is 85.
            foreach (ComboBoxItem<string> a in c)
            {
                if (a.Extra.Length > 0)
                {
                    SizeF s = g.MeasureString(a.Name, f);
                    if( s.Width > m_nCalcStartPoint )
                        m_nCalcStartPoint = (int)s.Width;
                }
            }

            // Adds the width of eight x characters as a gap between the longest name and the note;
            // if that measures 48, the column starts at 85 + 48 = 133.
            m_nCalcStartPoint += (int)g.MeasureString("xxxxxxxx", f).Width;
            // Stores a clone as the cache key, so the check above compares against the font used
            // at measurement time.
            m_fontExtraStartPoint = (Font)f.Clone();

            return m_nCalcStartPoint;
        }
        #endregion

        /// <summary>
        /// Specify the history ID for this check box.
        /// It will be able to remember a set number of
        /// previous entered values
        /// </summary>
        public int HistoryId
        {
            get
            {
                return m_nHistoryId;
            }

            set
            {
                m_nHistoryId = value;

                // Reloads the items through History each time the id is assigned, passing the
                // pre-items collected so far.
                m_history.loadHistoryCombo(this, m_nHistoryId, m_listPreItems );
            }
        }



        #region Winform auto-created methods

        private void EditCombo_SizeChanged(object sender, EventArgs e)
        {
        }

        private void EditCombo_DropDown(object sender, EventArgs e)
        {
            if ( HistoryId != Constant.NoId )
            {
                m_history.updateHistoryCombo(this, HistoryId);
            }
        }

        private void EditCombo_TextUpdate(object sender, EventArgs e)
        {
            m_strLastValue = Text;
        }

        private void EditCombo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ( HistoryId != Constant.NoId )
            {
                m_history.updateHistoryCombo(this, HistoryId);
            }
        }

        #endregion Winform auto-created methods

        private BindingList<ComboBoxItem<string>> ComboBindingSource
        {
            get
            {
                // Requires DataSource to be a BindingList<ComboBoxItem<string>>; any other source
                // makes this cast throw InvalidCastException.
                return (BindingList<ComboBoxItem<string>>)this.DataSource;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Index is -1 when there is no item to draw, so only real list positions are painted.
            if (e.Index >= 0 && e.Index < ComboBindingSource.Count)
            {
                string strData = ComboBindingSource[e.Index].Data;
                string strName = ComboBindingSource[e.Index].Name;

                Rectangle b = e.Bounds;
                // An entry with data "----" and an empty name is a separator, drawn as a line
                // rather than text.
                if (strData == "----" && strName == "")
                {
                    // let's draw a seperator for our pre-entered values
                    int nStartX = b.X + 10;
                    // Places the line one pixel below the vertical midpoint; with Y 20 and height
                    // 16, it is drawn at 29.
                    int nY = b.Y + (b.Height / 2 ) + 1;
                    int nEndX = b.Width - 10;

                    e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, nStartX, nY, nEndX, nY);
                }
                else
                {
                    // draw the main text (the value in our list entry)
                    SolidBrush brushFore = new SolidBrush(e.ForeColor);
                    e.Graphics.DrawString(ComboBindingSource[e.Index].Name, e.Font, brushFore, e.Bounds);


                    // but ALSO draw the extra text
                    if (ComboBindingSource[e.Index].Extra.Length > 0)
                    {
                        // Every note starts at the same x, so notes line up in one column across
                        // entries.
                        int nStartDraw = getExtraTextStartPoint( e.Graphics, e.Font );
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(nStartDraw, e.Bounds.Y, e.Bounds.Width - nStartDraw, e.Bounds.Height);

                        e.Graphics.DrawString(ComboBindingSource[e.Index].Extra, e.Font, brushFore, rect);
                    }
                    brushFore.Dispose();
                }
            }

            // Raises the DrawItem event after the custom painting, so subscribers draw on top of
            // it.
            base.OnDrawItem(e);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OwnerDrawFixed makes the control call OnDrawItem for each item, using one fixed item
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.Validating += new System.ComponentModel.CancelEventHandler(this.EditCombo_Validating);
            this.SizeChanged += new System.EventHandler(this.EditCombo_SizeChanged);
            this.TextUpdate += new System.EventHandler(this.EditCombo_TextUpdate);
            this.DropDown += new System.EventHandler(this.EditCombo_DropDown);
            this.ResumeLayout(false);
        }
    }
}
