using System;
using System.Data;

using Welberix.DALNENOR.Data.DSSearchTargetTableAdapters;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// The targets of saved searches. A search's targets are the members of its top-level group; a group's
    /// members may be groups in turn. The adapter takes the calling thread's connection, so use an instance on
    /// the thread that made it.
    /// </summary>
    public class SearchTargetData : MarshalByRefObject
    {
        private TargetTableAdapter m_adaptTarget;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public SearchTargetData()
        {
            m_adaptTarget = new TargetTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        /// <summary>
        /// The search's targets with its groups resolved, all rows of every group included, and in
        /// nTopLevelGroup the id of its top-level group. A search without targets gets a top-level group row
        /// with the id NoId, so targets added to the table can name it.
        /// </summary>
        public DSSearchTarget.ResolvedTargetDataTable getActiveTargetsForSearch(int nSearchId, out int nTopLevelGroup)
        {
            DSSearchTarget.ResolvedTargetDataTable table = m_adaptTarget.GetResolvedTarget(nSearchId);
            DataRow[] listTop = table.Select("TargetGroupId IS NULL");
            if (listTop.Length > 0)
                nTopLevelGroup = (int)listTop[0]["TargetId"];
            else
            {
                nTopLevelGroup = Constant.NoId;
                table.Rows.Add(Constant.NoId, "", TargetType.TargetGroup, TargetStatus.Active, TargetGroupStatus.Private);
                table.AcceptChanges();
            }
            return table;
        }

        /// <summary>
        /// The members of the search's top-level group, for editing.
        /// </summary>
        public DSSearchTarget.TargetDataTable getSearchTarget(int nSearchId)
        {
            return m_adaptTarget.GetSearchTarget(nSearchId);
        }

        /// <summary>
        /// Queues the changes to the search's targets; new rows (ids of 0 or less) get real ids now and join its
        /// top-level group, which is made first when the search has none.
        /// </summary>
        public void update(DSSearchTarget.TargetDataTable tableTarget, UpdateMgr mgrUpd, int nSearchId)
        {
            object objGroupId = m_adaptTarget.GetTopLevelGroupId(nSearchId);
            if (objGroupId == null)
            {
                DSSearchTarget.TargetDataTable tableGroup = new DSSearchTarget.TargetDataTable();
                objGroupId = Private.NextId.getNextId(tableGroup);
                tableGroup.Rows.Add(objGroupId, "", TargetType.TargetGroup, TargetStatus.Active, TargetGroupStatus.Private);
                queue(tableGroup, mgrUpd, nSearchId, null);
            }
            Private.NextId.assignNewId(tableTarget, tableTarget.Columns["TargetId"]);
            queue(tableTarget, mgrUpd, nSearchId, objGroupId);
        }

        private static void queue(DSSearchTarget.TargetDataTable table, UpdateMgr mgrUpd, int nSearchId, object objGroupId)
        {
            TargetTableAdapter adaptTarget = new TargetTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
            adaptTarget.setValue("SearchId", nSearchId);
            adaptTarget.setValue("TargetGroupId", objGroupId);
            mgrUpd.queue(adaptTarget.getAdapter(), table);
        }
    }
}
