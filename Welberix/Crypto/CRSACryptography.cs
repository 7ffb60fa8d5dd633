/*
 * Wraps two native algorithm pointers, and both disposal paths end in DisposeNative, because
 * DisposeManaged just forwards to it.
 */
using System;

namespace Welberix.Crypto
{
    public partial class CRSACryptography : IDisposable
    {
        private unsafe INTERNAL_IFC.IPublicKeyAlgorithm* m_pRSA;
        private unsafe INTERNAL_IFC.ICryptoAlgorithm* m_pCrypto;

        /// <summary>
        /// Anything added here runs on the disposing path alone, while DisposeNative still runs on
        /// both paths.
        /// </summary>
        private void DisposeManaged()
        {
            DisposeNative();
        }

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
            GC.SuppressFinalize(this);
        }
    }
}
