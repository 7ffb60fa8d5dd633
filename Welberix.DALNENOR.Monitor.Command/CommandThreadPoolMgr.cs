using System;
using System.Collections.Generic;

namespace Welberix.DALNENOR.Monitor.Command
{
    class PoolList : List<CommandThreadPool>
    {
    }

    /// <summary>
    /// Allocate and reallocate threads to each pool.
    /// </summary>
    class CommandThreadPoolMgr
    {
        /// <summary>
        /// Allocate threads for responsive senders and validators.
        /// </summary>
        public static void allocateThreads(PoolList listPool, int nTotalAvailable)
        {
            // Calculate even distribution.
            int nSplitCount = nTotalAvailable / listPool.Count;
            // With fewer threads than pools, each pool still gets one, so the total can exceed
            // nTotalAvailable.
            if (nSplitCount == 0)
                nSplitCount = 1;

            // Calculate the reserve allocation.
            int nReserved = 1 + (nSplitCount / 3);

            // Calculate the odd number of threads left over from the nSplitCount; none when each
            // pool's one thread already takes more than are available.
            int nSpare = Math.Max(0, nTotalAvailable - nSplitCount * listPool.Count);

            int nRequestCount = 0;
            foreach (CommandThreadPool pool in listPool)
            {
                pool.Allocation = nSplitCount;
                pool.Reserve = nReserved;
                // Threads a pool cannot use go to the spare count for other pools.
                int nPull = pool.NonRequiredAllocation;
                pool.Allocation -= nPull;
                nSpare += nPull;

                nRequestCount += pool.RequestExtraAllocation;
            }

            // Hands out one spare per needy pool each round until spares or requests run out.
            while (nSpare > 0 && nRequestCount > 0)
            {
                nRequestCount = 0;
                foreach (CommandThreadPool pool in listPool)
                {
                    if (nSpare > 0)
                    {
                        // Give 1 to any pool that needs it until declared spares are assigned.
                        if (pool.RequestExtraAllocation > 0)
                        {
                            pool.Allocation += 1;
                            nSpare--;
                        }
                    }

                    // Tally remaining request so we know whether to continue the while loop.
                    nRequestCount += pool.RequestExtraAllocation;
                }
            }

            int nOverAlloc = 0;
            int nNonRunning = 0;
            foreach (CommandThreadPool pool in listPool)
            {
                nOverAlloc += pool.OverAllocation;
                nNonRunning += pool.NonRunningAllocation;
            }

            // Takes one thread per round from pools with idle allocation while some pool is
            // over-allocated, moving the total back toward the limit.
            while (nOverAlloc > 0 && nNonRunning > 0)
            {
                nNonRunning = 0;
                foreach (CommandThreadPool pool in listPool)
                {
                    if (nOverAlloc > 0)
                    {
                        // Bleed 1 from each pool until no longer needed.
                        if (pool.NonRunningAllocation > 0)
                        {
                            pool.Allocation -= 1;
                            nOverAlloc--;
                        }
                    }

                    nNonRunning += pool.NonRunningAllocation;
                }
            }
        }
    }
}
