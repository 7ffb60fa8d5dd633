/*
 * Starts the server process when needed and returns an initialized Registration once that server
 * signals it is running. A machine-wide named mutex lets only one caller at a time run the check
 * and launch, so two clients starting together cannot both launch the server. The shared
 * server-running event is first tested without waiting; if it is not set, the server executable is
 * started hidden and the event is waited on for up to ten minutes.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using System.Diagnostics;
using System.Threading;

namespace Welberix.DALNENOR.Core.Client
{
    public class Server
    {
        public static Registration register()
        {
            Registration client = null;

            bool bServerRunning = false;

            // The mutex is named, so it is shared across processes; the finally block releases and
            // closes it whether registration succeeds or throws.
            Mutex mutexRegClient = new Mutex(false, "6F2888D1-6EAA-4a5e-905B-D9CE08BB63D6");
            mutexRegClient.WaitOne();

            try
            {
                EventWaitHandle eventServerRunning = Shared.EventMgr.getServerRunningEvent();

                // A zero timeout only tests whether the event is already signaled and never
                // blocks.
                bServerRunning = eventServerRunning.WaitOne(0, true);

                if (!bServerRunning)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = "FLEServer.exe";
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    Process procStart = Process.Start(startInfo);
                    if (procStart != null)
                    {
                        // If Process.Start returns null there is no wait, bServerRunning stays
                        // false, and the exception below is thrown.
                        bServerRunning = eventServerRunning.WaitOne(TimeSpan.FromMinutes(10.0), false);
                    }
                    
                }
                eventServerRunning.Close();

                if (bServerRunning)
                {
                    // A Registration is built only after the server has signaled, so init runs
                    // against a live server.
                    client = new Registration();
                    client.init();
                }
                else
                    throw new Exception("Server could not be started");
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                mutexRegClient.ReleaseMutex();
                mutexRegClient.Close();
            }

            return client;
        }
    }
}
