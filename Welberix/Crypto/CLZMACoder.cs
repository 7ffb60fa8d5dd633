/*
 * Wraps a native compression object that the constructor gets from Module1. Dispose() calls
 * Dispose(true), and Dispose(bool) uses its flag to choose managed or native cleanup.
 */
using System;

namespace Welberix.Crypto
{
    public partial class CLZMACoder : IDisposable
    {
        private unsafe INTERNAL_IFC.ICompressionAlgorithm* m_pComp;

        /// <summary>
        /// m_pComp receives the pointer returned by Module1.createCompressionAlgorithm; no other shown
        /// member assigns it.
        /// </summary>
        public unsafe CLZMACoder()
        {
            this.m_pComp = Module1.createCompressionAlgorithm();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Dispose() passes true, so that path runs DisposeManaged. A false argument runs
            // DisposeNative instead.
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                DisposeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
