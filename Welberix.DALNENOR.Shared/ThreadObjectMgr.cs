/*
 * Keeps one lazily created instance per type for each managed thread, in a static map from thread
 * id to a map keyed by the type's name string. getThreadObject creates the outer map on first use
 * and each instance on its first request. The clear methods dispose entries that implement
 * IDisposable and drop them: for one thread, for one type across all threads, or for everything
 * through close. All reads and writes go through a lock on the outer map.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Welberix.DALNENOR.Shared
{
    public class ThreadObjectMgr
    {

        /// <summary>
        /// Stays null until the first getThreadObject call, so every clear method does nothing
        /// before then.
        /// </summary>
        public static Dictionary<int, Dictionary<string, object>> m_listThread;


        public static void init()
        {

        }


        /// <summary>
        /// After removal, the next getThreadObject on that thread builds fresh instances.
        /// </summary>
        static void clearCache(int nThreadId)
        {
            if (m_listThread != null)
            {
                // C# locks are re-entrant, so this succeeds when close or clearThreadCache already
                // hold the same lock.
                lock (m_listThread)
                {
                    if (m_listThread.ContainsKey(nThreadId))
                    {
                        Dictionary<string, object> threadObjects = m_listThread[nThreadId];
                        foreach (object threadObject in threadObjects.Values)
                        {
                            if (threadObject is IDisposable)
                            {
                                ((IDisposable)threadObject).Dispose();
                            }
                        }

                        m_listThread.Remove(nThreadId);
                    }
                }
            }
        }


        public static void close()
        {
            if (m_listThread != null)
            {
                lock (m_listThread)
                {
                    int[] listThreadIds = new int[m_listThread.Count];
                    // Keys are copied first because clearCache removes entries, and the outer
                    // dictionary cannot change while it is being enumerated.
                    m_listThread.Keys.CopyTo(listThreadIds, 0);
                    foreach (int nThreadId in listThreadIds)
                    {
                        clearCache(nThreadId);
                    }
                }

            }
        }



        public static void clearThreadCache()
        {
            if (m_listThread != null)
            {
                lock (m_listThread)
                {
                    int nThreadId = Thread.CurrentThread.ManagedThreadId;
                    clearCache(nThreadId);
                }
            }
        }



        public static void clearCache<T>()
        {
            // The same key format as getThreadObject, so the slot for T is found in every thread's
            // map.
            string nameKey = typeof(T).ToString();
            if (m_listThread != null)
            {
                lock (m_listThread)
                {
                    foreach (Dictionary<string, object> threadObjects in m_listThread.Values)
                    {
                        if (threadObjects.ContainsKey(nameKey))
                        {
                            if (threadObjects[nameKey] is IDisposable)
                            {
                                ((IDisposable)threadObjects[nameKey]).Dispose();
                            }
                            threadObjects.Remove(nameKey);
                        }
                    }
                }
            }
        }



        public static T getThreadObject<T>() where T : new()
        {
            if (m_listThread == null)
            {
                // Set only while still null, so threads arriving together all lock the same dictionary.
                Interlocked.CompareExchange(ref m_listThread, new Dictionary<int, Dictionary<string, object>>(), null);
            }

            Dictionary<string, object> threadObjects;
            string nameKey;
            lock (m_listThread)
            {
                int nThreadId = Thread.CurrentThread.ManagedThreadId;
                if (!m_listThread.ContainsKey(nThreadId))
                {
                    m_listThread.Add(nThreadId, new Dictionary<string, object>());
                }
                // Each thread only ever reaches its own inner map here, keyed by its
                // ManagedThreadId.
                threadObjects = m_listThread[nThreadId];

                nameKey = typeof(T).ToString();
                if (!threadObjects.ContainsKey(nameKey))
                {
                    // Created once per thread and type. Later calls on the same thread return this
                    // same object until a clear method removes it.
                    threadObjects.Add(nameKey, new T());
                }

                return (T)threadObjects[nameKey];
            }

        }



    }
}
