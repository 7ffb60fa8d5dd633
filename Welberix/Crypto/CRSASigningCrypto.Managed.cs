using System;
using System.IO;
using System.Security.Cryptography;

namespace Welberix.Crypto
{
    public partial class CRSASigningCrypto
    {
        ~CRSASigningCrypto()
        {
            Dispose(false);
        }

        /// <summary>
        /// Signs len bytes from data's current position with a CryptoAPI private key blob;
        /// the signature is PKCS#1 v1.5 over the SHA-1 hash.
        /// </summary>
        public bool SignData(byte[] privKey, Stream data, int len, out byte[] signature)
        {
            signature = null;
            if (privKey == null || privKey.Length == 0 || privKey[0] != CRSACryptography.PRIVATEKEYBLOB)
                return false;
            try
            {
                using (RSACryptoServiceProvider rsa = CRSACryptography.loadKey(privKey))
                    signature = rsa.SignData(CRSACryptography.readData(data, len), new SHA1CryptoServiceProvider());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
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

        private void DisposeManaged()
        {
            DisposeNative();
        }

        private unsafe void DisposeNative()
        {
            Module1.delete(m_pSigner);
            m_pSigner = null;
        }
    }
}
