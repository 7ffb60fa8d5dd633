/*
 * Routes each data call for the search computer file table to one of two inner adapters, chosen by
 * the kind of connection last assigned. Setting Connection records in bCE whether the value is a
 * SqlCeConnection and hands the value to the matching adapter. Each later Fill, Get, Update,
 * Insert or Delete checks bCE, forwards its arguments unchanged and returns the inner result. Each
 * inner adapter is created on its first use and kept for the life of this object, so both can
 * exist after the connection type changes. Until Connection is assigned, bCE is false and calls go
 * to the SearchComputerFileTableAdapterCESQL instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

using System.Data.SqlServerCe;
using System.Data.SqlClient;
using Welberix.Config;

namespace Welberix.DALNENOR.Data.DSSearchComputerFileTableAdapters
{
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class SearchComputerFileTableAdapter : global::System.ComponentModel.Component
    {
        /// <summary>
        /// Selects the branch in every member below and is written only by the Connection setter.
        /// Being volatile, a read on any thread sees the latest write.
        /// </summary>
        private volatile bool bCE=false;
        
        /// <summary>
        /// Stays null until getCEAdapter first runs, then holds the same instance for reuse.
        /// </summary>
        private SearchComputerFileTableAdapterCE adaptCE = null;
        private SearchComputerFileTableAdapterCESQL adaptSQL = null;
        
        // Added to give access to the DbDataAdapter base class
        public DbDataAdapter getAdapter()
        {
            // Goes through the Adapter property, so the result follows the current value of bCE
            // and may create the inner adapter.
            return Adapter;
        }

        public bool IsCE()
        {
            return this.bCE;
        }

        /// <summary>
        /// Returns the DbDataAdapter of whichever inner adapter bCE selects at the moment of the
        /// call. Reading it can create that adapter as a side effect.
        /// </summary>
        public DbDataAdapter Adapter
        {
            get
            {
                if (this.bCE)
                {
                    return this.getCEAdapter().Adapter;
                }
                else
                {
                    return this.getSQLAdapter().Adapter;
                }
            }
        }


        /// <summary>
        /// The first call builds the CE adapter and later calls return that same object, so a
        /// connection assigned to it earlier stays in effect.
        /// </summary>
        private SearchComputerFileTableAdapterCE getCEAdapter()
        {
            if (adaptCE == null)
            {
                adaptCE = new SearchComputerFileTableAdapterCE();
            }

            return adaptCE;
        }

        /// <summary>
        /// Same lazy pattern as getCEAdapter, for the SQL side; this is the adapter used while bCE
        /// is still false.
        /// </summary>
        private SearchComputerFileTableAdapterCESQL getSQLAdapter()
        {
            if (adaptSQL == null)
            {
                adaptSQL = new SearchComputerFileTableAdapterCESQL();
            }

            return adaptSQL;
        }



        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Data.Common.DbConnection Connection
        {
            // Reads from the inner adapter chosen by bCE. Before any set, this returns whatever
            // the newly created SQL adapter holds.
            get
            {
                if (this.bCE)
                {
                    return this.getCEAdapter().Connection;
                }
                else
                {
                    return this.getSQLAdapter().Connection;
                }
            }
            set
            {
                // Picks the branch from the runtime type: a SqlCeConnection sets bCE true, and any
                // other value, null included, sets it false. This runs before the assignment so
                // the value lands in the adapter that later calls will use.
                this.bCE = (value is SqlCeConnection);

                if (this.bCE)
                {
                    this.getCEAdapter().Connection=value;
                }
                else
                {
                    // The cast requires a SqlConnection, so any other DbConnection type throws
                    // InvalidCastException here, after bCE has already become false. A null value
                    // passes the cast and is stored as null.
                    this.getSQLAdapter().Connection=(SqlConnection)value;
                }
            }
        }
        

        /// <summary>
        /// Like every member below, this forwards its arguments unchanged to the adapter bCE
        /// selects and returns that result. Set Connection first, or the SQL adapter is used.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Fill(DSSearchComputerFile.SearchComputerFileDataTable dataTable, int SearchComputerFileId)
        {
            if (bCE)
            {
                return this.getCEAdapter().Fill(dataTable, SearchComputerFileId);
            }
            else
            {
                return this.getSQLAdapter().Fill(dataTable, SearchComputerFileId);
            }
        }
        
        /// <summary>
        /// Returns a table from the inner adapter instead of writing into one the caller supplies,
        /// as Fill does.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public DSSearchComputerFile.SearchComputerFileDataTable GetSearchComputerFile(int SearchComputerFileId)
        {
            if (bCE)
            {
                return this.getCEAdapter().GetSearchComputerFile(SearchComputerFileId);
            }
            else
            {
                return this.getSQLAdapter().GetSearchComputerFile(SearchComputerFileId);
            }
        }

        /// <summary>
        /// Both ints go through in the same order as declared. Because they share a type, swapping
        /// them at a call site still compiles but sends the wrong values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int FillBy(DSSearchComputerFile.SearchComputerFileDataTable dataTable, int SearchComputerId, int AfterFileId)
        {
            if (bCE)
            {
                return this.getCEAdapter().FillBy(dataTable, SearchComputerId, AfterFileId);
            }
            else
            {
                return this.getSQLAdapter().FillBy(dataTable, SearchComputerId, AfterFileId);
            }
        }

        /// <summary>
        /// Table-returning counterpart of FillBy, taking the same two keys in the same order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public DSSearchComputerFile.SearchComputerFileDataTable GetComputerFileList(int SearchComputerId, int AfterFileId)
        {
            if (bCE)
            {
                return this.getCEAdapter().GetComputerFileList(SearchComputerId, AfterFileId);
            }
            else
            {
                return this.getSQLAdapter().GetComputerFileList(SearchComputerId, AfterFileId);
            }
        }

        /// <summary>
        /// Takes only SearchComputerId, unlike GetNextSearchComputerFile below, which also takes a
        /// SearchComputerFileId.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public DSSearchComputerFile.SearchComputerFileDataTable GetFirstSearchComputerFile(int SearchComputerId)
        {
            if (bCE)
            {
                return this.getCEAdapter().GetFirstSearchComputerFile(SearchComputerId);
            }
            else
            {
                return this.getSQLAdapter().GetFirstSearchComputerFile(SearchComputerId);
            }
        }

        /// <summary>
        /// The second int is passed as SearchComputerFileId, so callers must keep the order
        /// SearchComputerId first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public DSSearchComputerFile.SearchComputerFileDataTable GetNextSearchComputerFile(int SearchComputerId, int SearchComputerFileId)
        {
            if (bCE)
            {
                return this.getCEAdapter().GetNextSearchComputerFile(SearchComputerId, SearchComputerFileId);
            }
            else
            {
                return this.getSQLAdapter().GetNextSearchComputerFile(SearchComputerId, SearchComputerFileId);
            }
        }


        /// <summary>
        /// Each of the four Update overloads taking a table, a data set, one row or an array of
        /// rows forwards to the inner overload of the same shape. The argument's static type
        /// decides which overload runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(DSSearchComputerFile.SearchComputerFileDataTable dataTable)
        {
            if (bCE)
            {
                return this.getCEAdapter().Update(dataTable);
            }
            else
            {
                return this.getSQLAdapter().Update(dataTable);
            }
        }
        
        /// <summary>
        /// Passes the whole typed data set, so the choice of which of its tables and rows are sent
        /// is left to the inner adapter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(DSSearchComputerFile dataSet)
        {
            if (bCE)
            {
                return this.getCEAdapter().Update(dataSet);
            }
            else
            {
                return this.getSQLAdapter().Update(dataSet);
            }
        }

        /// <summary>
        /// A single DataRow reaches this overload rather than the array form below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(System.Data.DataRow dataRow)
        {
            if (bCE)
            {
                return this.getCEAdapter().Update(dataRow);
            }
            else
            {
                return this.getSQLAdapter().Update(dataRow);
            }
        }

        /// <summary>
        /// Only the rows in the array are passed on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(System.Data.DataRow[] dataRows)
        {
            if (bCE)
            {
                return this.getCEAdapter().Update(dataRows);
            }
            else
            {
                return this.getSQLAdapter().Update(dataRows);
            }
        }

        /// <summary>
        /// p1 is the only argument and goes through unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Delete(int p1) {
            if (bCE)
            {
                return this.getCEAdapter().Delete(p1);
            }
            else
            {
                return this.getSQLAdapter().Delete(p1);
            }
        }
        
        /// <summary>
        /// All ten values go through in their declared order, with the DateTime and long kept as
        /// those types.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Insert(int p1, string p2, string p3, string p4, string p5, System.DateTime p6, int p7, int p8, string p9, long p10) {
            if (bCE)
            {
                return this.getCEAdapter().Insert(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
            }
            else
            {
                return this.getSQLAdapter().Insert(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
            }
        }
        
        /// <summary>
        /// Takes the same ten values as Insert in the same order, plus p11 at the end.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(int p1, string p2, string p3, string p4, string p5, System.DateTime p6, int p7, int p8, string p9, long p10, int p11) {
            if (bCE)
            {
                return this.getCEAdapter().Update(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
            }
            else
            {
                return this.getSQLAdapter().Update(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
            }
        }
        
        /// <summary>
        /// Differs from the overload above only by lacking p1, so a call with ten arguments
        /// starting with a string reaches this one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "12.0.0.0")]
        public int Update(string p2, string p3, string p4, string p5, System.DateTime p6, int p7, int p8, string p9, long p10, int p11) {

            if (bCE)
            {
                return this.getCEAdapter().Update(p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
            }
            else
            {
                return this.getSQLAdapter().Update(p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
            }
        }

    }
}
#pragma warning restore 1591
