/*
 * Lets clients register DataTableChanged callbacks and calls them when a table has changed. The
 * event is static, so handlers added through any instance are called by dataChanged on any other
 * instance.
 */
using System;
using System.Data;

using Welberix.DALNENOR.Data.Client;

namespace Welberix.DALNENOR.Data.Remote
{
    public class UpdateNotification : MarshalByRefObject 
    { 
        public override object InitializeLifetimeService()
        {             
            return null; 
        }
    
        public static event DataTableChanged DataChangeEvent;

        public void add(DataTableChanged delgNotify)
        {
            DataChangeEvent += delgNotify;
        }
        
        public void remove(DataTableChanged delgNotify)
        {
            DataChangeEvent -= delgNotify;
        }
        
        /*
         *  Call all of the clients.
         */
        public void dataChanged(DataTable table)
        {
            if (DataChangeEvent != null) 
            {                    
                // GetInvocationList returns a snapshot, so removing a handler inside the loop does
                // not disturb it, and each listener is called on its own.
                foreach (Delegate listener in DataChangeEvent.GetInvocationList())
                {
                    try
                    {
                        // Calls through reflection so a failure in one listener is caught here
                        // instead of stopping the rest; any exception removes that listener.
                        listener.Method.Invoke(listener.Target, new object[] { table });
                    }
                    catch 
                    {
                        // Remote object disconnected. Remove it
                        // and move on.
                        DataChangeEvent -= listener as DataTableChanged;
                    }
                }
            } 
        } 
    }
}
