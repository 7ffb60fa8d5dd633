/*
 * Grid editor for a search's list of targets, where each row holds a type code and a value and is
 * stored in the typed DataTable in m_tableTarget. The table comes either through setDataSource or
 * by setting SearchId, which loads it from SearchTargetData; both first fill the type combo list
 * through loadTypes. While rows are edited, values are trimmed, new rows get default values and a
 * temporary negative id, and each row is checked against the rules for its type. Errors are kept
 * in the row's ErrorText and shown in labelError. Callers then use isValid, hasDataChanged or
 * update, and each of these first commits pending edits and drops rows with a blank value.
 */
namespace Welberix.DALNENOR.Manager.gui.TargetControl
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.IO;
  using System.Windows.Forms;
  using Welberix.DALNENOR.Core.Client;
  using Welberix.DALNENOR.Data;
  using Welberix.DALNENOR.Data.Manage;
  using Welberix.DALNENOR.Data.Types;
  using Welberix.DALNENOR.Shared;

  public partial class TargetList : UserControl
  {
    private DSTargetType.TargetTypeDataTable tableTargetType;
    private SearchTargetData m_dataTarget = new SearchTargetData();
    private DSSearchTarget.TargetDataTable m_tableTarget;
    private SearchMgr m_mgrSearch = new SearchMgr();
    private IPMgr m_mgrIP = new IPMgr();
    /// <summary>
    /// Counter for temporary ids of new rows. It is decremented before use, so the first new row
    /// gets -2 and the next gets -3.
    /// </summary>
    private int m_nDefaultId = -1;
    /// <summary>
    /// Starts at NoId, so assigning NoId before any search is loaded does nothing.
    /// </summary>
    private int m_nSearchId = Constant.NoId;

    public TargetList()
    {
      InitializeComponent();
    }

    private void TargetList_Load( object sender, EventArgs e )
    {
      if( gridTargetList.Rows.Count > 0 )
      {
        // Puts focus on the first row's value cell rather than on the type combo.
        gridTargetList.CurrentCell = gridTargetList.Rows[0].Cells[1];
      }
    }

    private void loadTypes()
    {
      // Types are fetched only once; later calls find the binding non-empty and skip the query.
      if( bindingTargetType.Count == 0 )
      {
        TypeData dataType = new TypeData();
        this.tableTargetType = dataType.getTargetTypeList();
        // Hides the SearchId type from the combo's list of choices.
        bindingTargetType.Filter = string.Format( "TargetTypeCd NOT IN ( {0} )", ( int )Constant.TargetType.SearchId );
        bindingTargetType.DataSource = this.tableTargetType;
      }
    }

    public void setDataSource( DSSearchTarget.TargetDataTable tableSource )
    {
      loadTypes();
      // Runs before m_tableTarget is replaced, so the pending edit and the blank-row cleanup apply
      // to the previous table.
      endEdit();
      BindingSource bindSource = new BindingSource( tableSource, "" );
      m_tableTarget = tableSource;
      gridTargetList.DataSource = bindSource;
    }

    public int SearchId
    {
      set
      {
        // Assigning the same id again does nothing, so the table isn't reloaded and unsaved edits
        // are kept.
        if( value != m_nSearchId )
        {
          m_nSearchId = value;
          if( m_nSearchId != Constant.NoId )
          {
            loadTypes();
            m_tableTarget = m_dataTarget.getSearchTarget( m_nSearchId );
            bindingTarget.DataSource = m_tableTarget;
          }
        }
      }
    }

    private void endEdit()
    {
      gridTargetList.EndEdit();
      bindingTarget.EndEdit();
			
      // Remove any empty rows
      if( m_tableTarget != null )
      {
        // Matches rows whose TargetNm is null or empty. Because CellParsing trims the value, a
        // name typed as only spaces is stored as "" and is removed here too.
        DataRow[] rowsDelete = m_tableTarget.Select( "LEN(ISNULL(TargetNm, ''))=0" );
        foreach( DataRow row in rowsDelete )
        {
          // Delete drops a row added since the last accept outright and marks other rows Deleted,
          // so GetChanges still sees them.
          row.Delete();
        }
      }
    }

    public int getTargetCount()
    {
      // Select skips rows already marked Deleted, so this counts only current rows that have a
      // non-blank value.
      return m_tableTarget.Select( "LEN(ISNULL(TargetNm, ''))>0" ).Length;
    }

    public void update( Welberix.DALNENOR.Data.UpdateMgr mgrUpd, int nSearchId )
    {
      // If any row fails validation, nothing is written and the caller gets no signal.
      if( isValid() )
      {
        m_dataTarget.update( m_tableTarget, mgrUpd, nSearchId );
      }
    }

    public bool isValid()
    {
      // Blank rows are dropped first so that they can't be flagged as errors.
      endEdit();

      ValidateChildren();
      // Mono's DataGridView never raises RowValidating, so each row is checked here as well.
      foreach (DataGridViewRow row in gridTargetList.Rows)
        if (!row.IsNewRow)
          gridTargetList_RowValidating(gridTargetList, new DataGridViewCellCancelEventArgs(1, row.Index));

      foreach (DataGridViewRow row in gridTargetList.Rows)
      {
        // Any row still holding error text from the checks just run makes the whole list invalid.
        if (row.ErrorText.Length > 0)
        {
          return false;
        }
      }

      return true;
    }

    #region Cell Validation

    private void gridTargetList_DefaultValuesNeeded( object sender, DataGridViewRowEventArgs e )
    {
      // HostName is the type for the first row. Later rows copy the type of the last committed
      // row, which is at Count - 2 because Count - 1 is the new row itself; with two data rows
      // plus the new row, Count is 3 and the type comes from row 1.
      int nTypeCd = ( int )Constant.TargetType.HostName;

      if( gridTargetList.Rows.Count > 1 )
      {
        nTypeCd = ( int )gridTargetList.Rows[gridTargetList.Rows.Count - 2].Cells["ColumnTargetTypeCd"].Value;
      }
      e.Row.Cells["ColumnTargetTypeCd"].Value = nTypeCd;
      e.Row.Cells["ColumnTargetId"].Value = --m_nDefaultId;
      e.Row.Cells["ColumnTargetNm"].Value = "";
      e.Row.Cells["ColumnTargetStatusCd"].Value = TargetStatus.Active;
    }

    private void gridTargetList_RowValidating( object sender, DataGridViewCellCancelEventArgs e )
    {
      if( e.RowIndex >= 0 )
      {
        string strErrMsg = "";
        // Cell 1 is the value and cell 0 is the type code, following the designer's column order.
        string strTarget = gridTargetList.Rows[e.RowIndex].Cells[1].Value.ToString().Trim();
        string strTypeCd = gridTargetList.Rows[e.RowIndex].Cells[0].Value.ToString();
        long lngIPCnt;

        if( strTarget == null )
        {
          strTarget = "";
        }

        // A blank value or missing type leaves strErrMsg empty, which clears any earlier error.
        // Types with no case below are not checked.
        if( strTarget.Length > 0 && strTypeCd.Length > 0 )
        {
          int nTypeCd = int.Parse( strTypeCd );

          switch( ( Constant.TargetType )nTypeCd )
          {
            case Constant.TargetType.HostName:
              if( !m_mgrIP.isValidHostName( strTarget ) )
              {
                strErrMsg = @"Host name can only include characters in the range a-z, A-Z, 0-9, and the hypen '-' character.";
              }
              break;

            case Constant.TargetType.NetBios:
              if( !m_mgrIP.isValidGroupName( strTarget ) )
              {
                strErrMsg = @"Network group name can only include characters in the range a-z, A-Z, 0-9, and the hypen '-' character.";
              }
              break;

            case Constant.TargetType.IPAddress:
              if( !m_mgrIP.isValidIPAddress( strTarget ) )
              {
                strErrMsg = @"IP Address must be in the format x.x.x.x";
              }
              break;

            case Constant.TargetType.FilePath:
              // A relative path is resolved against the current directory of the process running
              // this control.
              if( !File.Exists(strTarget) )
              {
                strErrMsg = "File not found";
              }
              break;

            case Constant.TargetType.IPRange:
              if( m_mgrIP.isValidIPRange( strTarget ) )
              {
                lngIPCnt = m_mgrIP.getIPAddressCount( strTarget );
                // Accepted counts run from 1 to 1,000,000 inclusive. With the n0 format, a count
                // of 1048576 is reported as "(1,048,576 targets)".
                if( lngIPCnt > 0 )
                {
                  if( lngIPCnt > 1000000 )
                  {
                    strErrMsg = string.Format( "IP Address Range is too large ({0:n0} targets)", lngIPCnt );
                  }
                }
                else
                {
                  strErrMsg = "IP Address Range returns zero IPs";
                }
              }
              else
              {
                strErrMsg = @"Invalid IP Address Range. Range must be in the format x.x.x.x - x.x.x.x";
              }
              break;
          }
        }

        gridTargetList.Rows[e.RowIndex].ErrorText = strErrMsg;
        labelError.Text = strErrMsg;
        labelError.Visible = strErrMsg.Length > 0;
        // Never cancels, so the user can leave a bad row; the error stays on the row for isValid
        // to find.
        e.Cancel = false;
      }
    }

    private void menuDelete_Click( object sender, EventArgs e )
    {
      deleteCurrentRow();
    }

    private void menuTargetList_Opening( object sender, CancelEventArgs e )
    {
      // if no cell is selected, cancel opening the context menu.
      e.Cancel = gridTargetList.SelectedCells.Count == 0;
    }

    public bool hasDataChanged()
    {
      // Commits the open edit first so that it counts as a change.
      endEdit();
      if( m_tableTarget == null )
      {
        return false;
      }

      // GetChanges returns null when no row has been added, modified or deleted.
      return m_tableTarget.GetChanges() != null;
    }

    private void gridTargetList_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e )
    {
      // Column -1 is the row header, so the click selects the whole row; the corner cell (row -1
      // too) selects nothing.
      if( e.ColumnIndex == -1 && e.RowIndex >= 0 )
      {
        gridTargetList.ClearSelection();
        gridTargetList.Rows[e.RowIndex].Selected = true;
        return;
      }
      if( e.RowIndex >= 0 )
      {
        // Selecting the clicked cell lets a right-click move the selection, so the context menu's
        // delete acts on the row under the pointer. With MultiSelect off, this replaces the old
        // selection.
        gridTargetList.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
      }
    }

    private void buttonDelete_Click( object sender, EventArgs e )
    {
      if( MessageBox.Show( "Delete all rows?", "Are you sure?", MessageBoxButtons.YesNoCancel ) == DialogResult.Yes )
      {
        // Called without arguments, Select returns only current rows, so rows already deleted are
        // not deleted again.
        DataRow[] rows = m_tableTarget.Select();

        foreach( DataRow row in rows )
        {
          row.Delete();
        }
      }
    }

    private void deleteCurrentRow()
    {
      if( gridTargetList.SelectedCells.Count > 0 )
      {
        DataGridViewRow row = gridTargetList.Rows[gridTargetList.SelectedCells[0].RowIndex];

        // The placeholder row for new entries can't be removed, so it is skipped.
        if( !row.IsNewRow )
        {
          // Removing the bound grid row deletes its DataRow through the binding, and
          // hasDataChanged then reports the change.
          gridTargetList.Rows.Remove( row );
        }
      }
    }

    private int getTargetTypeCd(string strType)
    {
      return (int)tableTargetType.Select("TargetTypeShortDs='" + (strType ?? "").Replace("'", "''") + "'")[0]["TargetTypeCd"];
    }

    private void gridTargetList_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
    {
    }
    #endregion

    private void gridTargetList_CellParsing( object sender, DataGridViewCellParsingEventArgs e )
    {
      // Only the value column is trimmed.
      if( e.ColumnIndex == 1 )
      {
        string strValue = e.Value.ToString().Trim();

        // ParsingApplied is set only when trimming changed the text; otherwise the grid does its
        // own parsing.
        if( strValue != e.Value.ToString() )
        {
          e.Value = strValue;
          e.ParsingApplied = true;
        }
      }
    }
  }
}
