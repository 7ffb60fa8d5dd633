/*
 * Lets the server keep track of clients through a static list of named mutexes that each client
 * must create before calling addClient, and signals a named auto-reset event whenever one is
 * added. Members that touch the list are synchronized. getClientList returns a copy for callers to
 * iterate, and removeClient drops a mutex from the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;

namespace Welberix.DALNENOR.Core.Remote
{
    /// <summary>
    /// Simple remote object, with no special role required.  Just a way for the server to keep track of clients.
    /// </summary>
    public class ClientMgr : MarshalByRefObject
    {
        private static LinkedList<Mutex> m_listClient = new LinkedList<Mutex>();

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void addClient(string strClientId)
        {
            bool bNew = false;
            // bNew being true means no mutex of that name existed, so the client had not created
            // it; that call is rejected.
            Mutex mutexClient = new Mutex(false, strClientId, out bNew);

            if (bNew == false)
            {
                m_listClient.AddLast(mutexClient);

                // The event is auto-reset, so each Set releases a single waiting thread.
                EventWaitHandle eventNewClient = getNewClientEvent();
                eventNewClient.Set();
                eventNewClient.Close();
            }
            else
            {
                mutexClient.Close();
                throw new Exception("Client mutex does not already exist");
            }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int getClientCount()
        {
            return m_listClient.Count;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public Mutex[] getClientList()
        {
            // A copy is returned so callers can iterate without holding the lock while the list
            // changes.
            Mutex[] mutexArr = new Mutex[m_listClient.Count];
            m_listClient.CopyTo(mutexArr, 0);

            return mutexArr;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void removeClient(Mutex mutexRemove)
        {
            // Removes by reference only; the mutex handle is not closed here.
            m_listClient.Remove(mutexRemove);
        }

        public static EventWaitHandle getNewClientEvent()
        {
            return new EventWaitHandle(false, EventResetMode.AutoReset, "859F8F33-4270-40a8-A498-8D307ABE60B4");
        }
    }
}
