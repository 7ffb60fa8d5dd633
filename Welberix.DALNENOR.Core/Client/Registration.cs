using System;
using Welberix.DALNENOR.Core.Remote;
using Welberix.DALNENOR.Shared;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Threading;

namespace Welberix.DALNENOR.Core.Client {

    public class Registration : IDisposable {
        // keep a single instance of channel open for the entire duration of the application
        private IpcChannel m_channel = null;
        private Mutex m_mutexUnique = null;

        // release all resources
        ~Registration() {
            Dispose();
        }

        public void init() {
            registerChannel();
            registerClient();
        }

        private void registerClient() {
            if (m_mutexUnique != null) {
                return;
            }

            // get server object
            ClientMgr server = (ClientMgr)Activator.GetObject(typeof(ClientMgr), Constant.ServerURL + "/Welberix/FileLocator/Enterprise/ClientMgr");
            if (server == null) {
                throw new Exception("Unable to register client");
            }

            // create unique mutex
            string uniqueMutexName = Guid.NewGuid().ToString();
            m_mutexUnique = new Mutex(true, uniqueMutexName);

            // send to server
            server.addClient(uniqueMutexName);
        }

        private void registerChannel() {
            if (m_channel != null) {
                return;
            }

            // create ipc channel
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

            IDictionary props = new Hashtable();
            props["name"] = "fle_client";
            props["portName"] = Constant.ClientChannel;
            props["exclusiveAddressUse"] = true;

            m_channel = new IpcChannel(props, clientProvider, serverProvider);
            ChannelServices.RegisterChannel(m_channel, false);
        }

        // close channel
        public void Dispose() {
            if (m_mutexUnique != null) {
                try {
                    m_mutexUnique.ReleaseMutex();
                }
                catch (ApplicationException) {
                    // Only the thread that ran init owns the mutex; from any other thread (the
                    // finalizer's among them) the handle is only closed, and the mutex is
                    // abandoned when the owning thread ends.
                }
                m_mutexUnique.Close();
                m_mutexUnique = null;
            }
            if (m_channel != null) {
                ChannelServices.UnregisterChannel(m_channel);
                m_channel = null;
            }
        }

    }
}
