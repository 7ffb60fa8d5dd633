using Welberix.DALNENOR.Data.Manage;
using static Welberix.DALNENOR.Data.DSSearchTarget;
using static Welberix.DALNENOR.Data.DSSearch;
using Welberix.DALNENOR.Data.Types;
using Welberix.DALNENOR.Shared;
using Welberix.DALNENOR.Core;
namespace Welberix.DALNENOR.External {
    public class TargetCollection {
        private ResolvedTargetDataTable m_tableTarget;
        private int m_nSearchId;
        private int m_nTopLevelGroup;
        internal ResolvedTargetDataTable TargetDataTable {
            get {
                return getTargets();
            }
        }
        private ResolvedTargetDataTable getTargets() {
            if (m_tableTarget == null) {
                // Targets are fetched once per collection and cached, so later additions extend
                // this same table.
                SearchTargetData dataTarget=new SearchTargetData();
                m_tableTarget = dataTarget.getActiveTargetsForSearch(m_nSearchId,out m_nTopLevelGroup);
            }
            return m_tableTarget;
        }
        public TargetCollection(int nSearchId)
        {
            m_nSearchId=nSearchId;
        }
        private void addTarget(int nTargetType, string strAdd)
        {
            ResolvedTargetDataTable target = getTargets();
            //target id is really just a surrogate key so we just generate a fake unique one
            //we can't just use parent loc cd because it needs to be changed
            //unfortunately because (somewhat arbitrary)relationship between target and target group and the way the application
            //handles adding new singles this has to be done
            //basically because target and target group are sorted on what the key is (and parent key is used) we can't
            //use negative ids because then it will think the ids are actually valid, OTH using postive ints in the actual
            //application (mix loc id and group id) using a multiplier wouldn't be too difficult but this component would need
            //to initially account for it and in any case NoId is negative
            //also using a guid presents this problem
            TargetRow targetRow = target.NewTargetRow();
            // Ids run -999, -1000, -1001 as rows are added, for example -999 - 2 = -1001 with two
            // rows present. They stay below NoId-style values and unique within the table,
            // provided rows are never removed.
            targetRow.TargetId = -999 - target.Rows.Count;
            targetRow.TargetNm = strAdd;
            targetRow.TargetStatusCd = TargetStatus.Active;
            targetRow.TargetTypeCd = nTargetType;
            // Set by column name, and new targets are always attached to the top-level group
            // returned when the table was loaded.
            targetRow["TargetGroupId"] = m_nTopLevelGroup;
            targetRow.TargetGroupStatusCd = TargetGroupStatus.Private;
            target.AddTargetRow(targetRow);
        }
        /// <summary>
        /// The type codes 6, 5, 1 and 3 passed by these methods must match the codes the search
        /// manager expects for each target kind.
        /// </summary>
        public void AddFileList(string strFile) {
            addTarget(TargetType.FileList, strFile);
        }
        public void AddNetGroup(string strGroup) {
            addTarget(TargetType.NetContainer, strGroup);
        }
        public void Add(string strTarget) {
            addTarget(TargetType.HostName, strTarget);
        }
        public void AddIPRange(string strIPRange) {
            addTarget(TargetType.IPRange, strIPRange);
        }
    }
}
