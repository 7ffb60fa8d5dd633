/*
 * Contract for applying an update to a DataTable through an UpdateMgr.
 */
using System.Data;

namespace Welberix.DALNENOR.Data.Manage
{
    public interface ITableUpdator
    {
        void update(DataTable table, UpdateMgr mgrUpd, object objParms);
    }
}
