using System;

using Welberix.DALNENOR.Data.DSSearchComputerFileTableAdapters;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// The files found on search computers. The adapter takes the calling thread's connection, so use an
    /// instance on the thread that made it.
    /// </summary>
    public class SearchComputerFileData : MarshalByRefObject
    {
        private SearchComputerFileTableAdapter m_adaptFile;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SearchComputerFileData()
        {
            m_adaptFile = new SearchComputerFileTableAdapter();
            m_adaptFile.Connection = ConnectionMgr.getThreadDBConnection();
        }

        /// <summary>
        /// The computer's files with an id above nAfterFileId, in id order.
        /// </summary>
        public DSSearchComputerFile.SearchComputerFileDataTable getSearchComputerFileList(int nSearchComputerId, int nAfterFileId)
        {
            return m_adaptFile.GetComputerFileList(nSearchComputerId, nAfterFileId);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable getSearchComputerFileList(int nSearchComputerId)
        {
            return getSearchComputerFileList(nSearchComputerId, 0);
        }

        public DSSearchComputerFile.SearchComputerFileDataTable getSearchComputerFile(int nSearchComputerFileId)
        {
            return m_adaptFile.GetSearchComputerFile(nSearchComputerFileId);
        }

        /// <summary>
        /// The computer's first file, or null when it has none.
        /// </summary>
        public DSSearchComputerFile.SearchComputerFileRow getFirstSearchComputerFile(int nSearchComputerId)
        {
            return firstRow(m_adaptFile.GetFirstSearchComputerFile(nSearchComputerId));
        }

        /// <summary>
        /// The file of the same computer that follows rowFile, or null after the last.
        /// </summary>
        public DSSearchComputerFile.SearchComputerFileRow getNextSearchComputerFile(DSSearchComputerFile.SearchComputerFileRow rowFile)
        {
            return firstRow(m_adaptFile.GetNextSearchComputerFile(rowFile.SearchComputerId, rowFile.SearchComputerFileId));
        }

        private static DSSearchComputerFile.SearchComputerFileRow firstRow(DSSearchComputerFile.SearchComputerFileDataTable table)
        {
            return table.Rows.Count > 0 ? table[0] : null;
        }

        /// <summary>
        /// Queues the changes; new rows with an id of 0 or less get real ids now.
        /// </summary>
        public void update(DSSearchComputerFile.SearchComputerFileDataTable tableFile, UpdateMgr mgrUpd)
        {
            Private.NextId.assignNewId(tableFile, tableFile.Columns["SearchComputerFileId"]);
            mgrUpd.queue(m_adaptFile.getAdapter(), tableFile);
        }
    }
}
