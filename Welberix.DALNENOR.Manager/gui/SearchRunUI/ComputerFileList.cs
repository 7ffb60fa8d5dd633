/*
 * Shows one computer's search-result files in a read-only grid, bound through a binding source to
 * a typed dataset, and reports selection, copy and delete requests to the host through events.
 * loadFileList merges fetched rows into the dataset while keeping selection and scroll position,
 * and applies a default path sort on the first load. Header clicks re-sort through sort, which
 * builds a DataView sort string. The first column is custom-painted with a folder or file icon in
 * a strip that Load reserves. Selection changes made during a left-button drag are held back and
 * reported once on mouse-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Common;
using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Manager.common;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.SearchRunUI
{
    public partial class ComputerFileList : UserControl
    {        
        /// <summary>
        /// Carries the selected dataset rows, in grid display order, to SelectionChangedEvent
        /// subscribers.
        /// </summary>
        public class SelectionChangedEventHandlerArgs : EventArgs
        {
            public SelectionChangedEventHandlerArgs(DSSearchComputerFile.SearchComputerFileRow[] listSelection)
            {
                SelectedRows = listSelection;                
            }

            public DSSearchComputerFile.SearchComputerFileRow[] SelectedRows { get; private set; }            
        }

        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventHandlerArgs e);

        //==========================
        SearchComputerFileData m_dataFile = new SearchComputerFileData();

        /// <summary>
        /// Created in Load; the cell painter reads it to pick each row's icon.
        /// </summary>
        FileIconImageList m_listFileIcons;

        //==========================
        public ComputerFileList()
        {
            InitializeComponent();
        }

        //==========================
        public event SelectionChangedEventHandler SelectionChangedEvent;
        /// <summary>
        /// Raised from the context menu with its click arguments; the control itself copies or
        /// deletes nothing.
        /// </summary>
        public event System.EventHandler CopySelectedFilesEvent;        
        public event System.EventHandler DeleteSelectedFilesEvent;                

        //==========================
        private void ComputerFileList_Load(object sender, EventArgs e)
        {
            m_listFileIcons = new FileIconImageList();

            // Used to blank the icon strip after default painting, so the strip keeps the grid
            // background colour even on selected rows.
            m_brushBackGround = new SolidBrush(gridFileList.BackgroundColor);

            // Left padding equal to IMAGE_PADDING keeps the Name text clear of the icon drawn by
            // gridFileList_CellPainting in the first column.
            ColumnName.DefaultCellStyle.Padding = new Padding(IMAGE_PADDING, 0, 0, 0);
            ColumnSize.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ColumnSize.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            ColumnHits.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        //==========================
        public int SelectedRowCount
        {
            get { return gridFileList.SelectedRows.Count; }
        }

        //==========================
        public void loadFileList(int nLoadComputerId)
        {
            // Switching computers empties the dataset; reloading the same computer keeps the
            // existing rows and only adds what the fetch returns.
            if (m_nCurrentComputerId != nLoadComputerId)
            {
                m_dsetFileList.Clear();
                m_dsetFileList.AcceptChanges();                
            }

            // An id at or below Constant.NoId only records the id, so after a computer change the
            // grid stays empty.
            if (nLoadComputerId > Constant.NoId)
            {
                // MAX over an empty table gives no value, whose string is empty, so nMaxId becomes
                // 0; otherwise the highest id already loaded is passed to the fetch.
                string strMaxId = m_dsetFileList.SearchComputerFile.Compute("MAX(SearchComputerFileId)", "").ToString();
                int nMaxId = (strMaxId.Length == 0 ? 0 : int.Parse(strMaxId));

                DSSearchComputerFile.SearchComputerFileDataTable dtable =
                    m_dataFile.getSearchComputerFileList(nLoadComputerId,
                                                         nMaxId);

                // Scroll position and selected ids are captured before the merge because adding
                // rows and re-sorting can move rows to new indices.
                int nOrgFirstRowIndex = gridFileList.FirstDisplayedScrollingRowIndex;

                // hold onto selected rows so we can put them back in selection
                DataGridViewSelectedRowCollection selectedRows = gridFileList.SelectedRows;
                int[] selectedRowId = new int[selectedRows.Count];
                for (int nIndex = 0; nIndex < selectedRowId.Length; nIndex++)
                {
                    selectedRowId[nIndex] = (int)selectedRows[nIndex].Cells["ColumnSearchComputerFileId"].Value;
                }

                Util.copyTableAdd(dtable, m_dsetFileList.SearchComputerFile);

                gridFileList.ClearSelection();                
                foreach (int nSelectId in selectedRowId)
                {
                    // Rows are found again by id through the binding source, whose index matches
                    // the grid row index because the grid is bound to it; ids no longer present
                    // are skipped.
                    int nFind = m_bindingFileList.Find("SearchComputerFileId", nSelectId);
                    if (nFind >= 0)
                    {
                        gridFileList.Rows[nFind].Selected = true;
                    }
                }

                if (nOrgFirstRowIndex >= 0)
                {
                    gridFileList.FirstDisplayedScrollingRowIndex = nOrgFirstRowIndex;
                }

                // m_strSort is null only before any sort, so the default path sort runs on the
                // first load with a valid id; later loads keep the user's sort, which stays set on
                // the binding source.
                if (m_strSort == null)
                {
                    m_strSort = "ColumnPath";
                    sort(gridFileList.Columns[m_strSort]);
                }
            }

            m_nCurrentComputerId = nLoadComputerId;
        }

        //==========================
        public List<int> getSelectedComputerFileList()
        {
            // Ids come from the hidden id column in SelectedRows order, not display order; with no
            // selection an empty list is returned.
            List<int> listFileId = new List<int>();

            if (gridFileList.SelectedRows.Count > 0)
            {
                listFileId.Capacity = gridFileList.SelectedRows.Count;
                foreach (DataGridViewRow row in gridFileList.SelectedRows)
                {
                    listFileId.Add((int)row.Cells["ColumnSearchComputerFileId"].Value);
                }
            }

            return listFileId;
        }

        //==========================
        private void gridFileList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Default painting comes first, then the icon is drawn over the left strip; Handled is
            // set for every cell so the grid does not paint again over the icon.
            e.Paint(e.CellBounds, e.PaintParts);

            // Column 0 is ColumnName, the first column added; RowIndex -1 is the header row, which
            // gets no icon.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                Rectangle rectImage = new Rectangle(e.CellBounds.Location.X, e.CellBounds.Location.Y, IMAGE_PADDING, e.CellBounds.Height);
                e.Graphics.FillRectangle(m_brushBackGround, 
                                         rectImage);

                // The grid row index addresses the binding source directly because the grid is
                // bound to it, including its current sort.
                DataRowView rowView = (DataRowView)m_bindingFileList[e.RowIndex];
                DSSearchComputerFile.SearchComputerFileRow rowFile = (DSSearchComputerFile.SearchComputerFileRow)rowView.Row;

                // draw image
                System.Drawing.Drawing2D.GraphicsContainer editGraphicsContainer = e.Graphics.BeginContainer();
                // The container and clip keep the 2-pixel-offset icon inside this cell and restore
                // the graphics state afterwards.
                e.Graphics.SetClip(e.CellBounds);

                Point pntImage = new Point(e.CellBounds.Location.X + 2, e.CellBounds.Location.Y + 2);

                // A folder flag of "1" selects the shared folder icon; any other value picks an
                // icon by the file name.
                Image imageType = (rowFile.SearchComputerFileFolderIn == "1" ?
                                   m_listFileIcons.getFolderIconImage() : m_listFileIcons.getFileIconImage(rowFile.SearchComputerFileNm));

                e.Graphics.DrawImage(imageType, pntImage);
                e.Graphics.EndContainer(editGraphicsContainer);
            }

            e.Handled = true;
        }


        //==========================
        private void gridFileList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // ColumnIndex is -1 for the top-left header cell, which is ignored.
            if (e.ColumnIndex >= 0)
            {
                sort(gridFileList.Columns[e.ColumnIndex]);
            }
        }

        //==========================
        private void sort(DataGridViewColumn columnSort)
        {
            StringBuilder builder = new StringBuilder();

            // Folder flag and name follow the chosen column as tie-breakers. Example: for
            // ColumnPath not yet ascending, the format becomes "SearchComputerFilePathNm {0},
            // SearchComputerFileFolderIn {1}, SearchComputerFileNm {0}" (the doubled braces
            // survive as {0}) and yields "SearchComputerFilePathNm ASC, SearchComputerFileFolderIn
            // DESC, SearchComputerFileNm ASC".
            string strFormat = "SearchComputerFileFolderIn {1}, SearchComputerFileNm {0}"; //: put folders up top always

            string strSortFormat = String.Format("{0} {{0}}, {1}", columnSort.DataPropertyName, strFormat);

            // Sorting by Name uses the folder flag and name as primary keys with path as the
            // tie-breaker, instead of repeating the name column.
            if (columnSort.Name == "ColumnName")
            {
                strSortFormat = strFormat + ", SearchComputerFilePathNm {0}";
            }

            // Each column toggles on its own glyph: a column not yet ascending, including one
            // never sorted, becomes ascending, and the folder flag always takes the opposite
            // direction.
            if (columnSort.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                builder.AppendFormat(strSortFormat, "DESC", "ASC");                
                columnSort.HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }
            else
            {
                builder.AppendFormat(strSortFormat, "ASC", "DESC");                                
                columnSort.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            }

            m_strSort = builder.ToString();
            // Setting Sort on the binding source re-sorts the view the grid shows; m_strSort is
            // kept so loadFileList knows a sort exists.
            m_bindingFileList.Sort = m_strSort;            
        }
        
        //==========================
        private const int IMAGE_PADDING = 20;
        private string m_strSort;

        private int m_nCurrentComputerId = Constant.NoId;

        //==========================        
        // for drawing selection rectangle        
        Point m_pntSelectionStart;
        bool m_bMouseDown = false;
        bool m_bSelChanged = false;
        Rectangle m_rectSelection = new Rectangle(0,0,0,0);
        Brush m_brushBackGround;        

        //==========================
        // selecting
        private void gridFileList_MouseDown(object sender, MouseEventArgs e)
        {            
            // The left button starts a drag; while m_bMouseDown is set, selection changes are only
            // flagged and then reported on mouse-up.
            if (e.Button == MouseButtons.Left)
            {                
                m_pntSelectionStart = gridFileList.PointToScreen(e.Location);                
                m_bMouseDown = true;
                m_rectSelection = new Rectangle(0,0,0,0);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right-clicking an unselected row makes it the only selection so the context menu
                // acts on it; right-clicking inside an existing selection keeps all its rows.
                DataGridView.HitTestInfo ht = gridFileList.HitTest(e.Location.X, e.Location.Y);
                if (ht.RowIndex >= 0 && !gridFileList.Rows[ht.RowIndex].Selected)
                {
                    gridFileList.ClearSelection();
                    gridFileList.Rows[ht.RowIndex].Selected = true;
                }
            }
        }

        private void gridFileList_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bMouseDown)
            {
                drawSelectionRect();
            }
        }

        private void drawSelectionRect()
        {
        }
        
        private void gridFileList_MouseUp(object sender, MouseEventArgs e)
        {            
            m_bMouseDown = false;

            // Reports at most one change for the whole drag.
            if (m_bSelChanged)
            {
                doSelChanged();
            }

            ControlPaint.DrawReversibleFrame(m_rectSelection, gridFileList.BackgroundColor, FrameStyle.Dashed);            
        }

        private void gridFileList_SelectionChanged(object sender, EventArgs e)
        {            
            m_bSelChanged = true;

            // Outside a drag each change is reported at once.
            if (!m_bMouseDown)
            {
                doSelChanged();
            }            
        }

        private void doSelChanged()
        {
            if (SelectionChangedEvent != null)
            {
                // A SortedList keyed by row index puts the selected rows in grid display order,
                // whatever order SelectedRows has.
                SortedList<int, DataGridViewRow> listSelSort = new SortedList<int,DataGridViewRow>();

                foreach (DataGridViewRow row in gridFileList.SelectedRows)
                {
                    listSelSort.Add(row.Index, row);
                }

                DSSearchComputerFile.SearchComputerFileRow[] listRow
                    = new DSSearchComputerFile.SearchComputerFileRow[listSelSort.Count];

                int nIndex = 0;
                foreach (DataGridViewRow row in listSelSort.Values)
                {
                    // DataBoundItem is a DataRowView of the bound table, unwrapped here to the
                    // typed row.
                    DataRowView rowView = (DataRowView)row.DataBoundItem;

                    listRow[nIndex] = (DSSearchComputerFile.SearchComputerFileRow)rowView.Row;
                    nIndex++;
                }

                SelectionChangedEvent(this, new SelectionChangedEventHandlerArgs(listRow));
            }

            // The flag is cleared even with no subscriber, so a later mouse-up does not report a
            // stale change.
            m_bSelChanged = false;
        }

        //==========================
        #region MENU EVENT HANDLERS

        private void toolStripMenuCopy_Click(object sender, EventArgs e)
        {
            if (CopySelectedFilesEvent != null)
            {
                CopySelectedFilesEvent(this, e);
            }
        }

        private void toolStripMenuDelete_Click(object sender, EventArgs e)
        {
            if (DeleteSelectedFilesEvent != null)
            {
                DeleteSelectedFilesEvent(this, e);
            }
        }
        #endregion
        //==========================
    }
}
