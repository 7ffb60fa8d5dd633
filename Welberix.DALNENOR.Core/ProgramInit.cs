/*
 * Initializes the connection and thread-object managers on construction and closes them in
 * Dispose, which also disposes the client registration when one is held, so the object should span
 * the program's lifetime.
 */
using System;
using Welberix.DALNENOR.Data;
namespace Welberix.DALNENOR.Core
{
    public class ProgramInit:IDisposable
    {
        #region Private Data
        
        private Client.Registration m_regClient;
               
        #endregion Private Data

        #region Public Functions

        public ProgramInit()
        {			
            ConnectionMgr.init();
            Shared.ThreadObjectMgr.init();
        }

        public bool init()
        {
            return true;
        }

        #endregion Public Functions

        #region IDisposable Members

        public void Dispose()
        {
            if (m_regClient != null)
                m_regClient.Dispose();
            ConnectionMgr.closeAllConnections();
            Shared.ThreadObjectMgr.close();
        }

        #endregion
    }
}
