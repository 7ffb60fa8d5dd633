/*
 * Holds two native algorithm pointers and routes disposal on the disposing flag: true runs
 * DisposeManaged and false runs DisposeNative.
 */
using System;

namespace Welberix.Crypto
{
    public partial class CAESCryptography : IDisposable
    {
        private unsafe INTERNAL_IFC.ISymmetricAlgorithm* m_pAES;
        private unsafe INTERNAL_IFC.ICryptoAlgorithm* m_pCrypto;

        protected virtual void Dispose(bool disposing)
        {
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
            // Reached only when Dispose(true) returns without throwing.
            GC.SuppressFinalize(this);
        }
    }
}
