/*
 * Callback types for change notifications, with or without the changed DataTable.
 */
using System;

namespace Welberix.DALNENOR.Data.Client
{
    [Serializable]
    public delegate void DataChanged();

    [Serializable]
    public delegate void DataTableChanged(System.Data.DataTable table);
}
