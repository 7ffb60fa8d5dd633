using System;

namespace Welberix.Crypto
{
    public partial class CRSASigningCrypto : IDisposable
    {
        private unsafe INTERNAL_IFC.ISigningAlgorithm* m_pSigner;

        /// <summary>
        /// m_pSigner receives the pointer returned by Module1.createSigningAlgorithm; the constructor
        /// sets nothing else.
        /// </summary>
        public unsafe CRSASigningCrypto()
        {
            this.m_pSigner = Module1.createSigningAlgorithm();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
