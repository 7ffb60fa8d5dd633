using System;
using System.IO;
using System.Security.Cryptography;

namespace Welberix.Crypto
{
    public partial class CRSACryptography
    {
        private const byte PUBLICKEYBLOB = 0x06;
        internal const byte PRIVATEKEYBLOB = 0x07;

        // CryptoAPI key blob last accepted by SetPublicKey/SetPrivateKey.
        private byte[] m_byteKey;

        public bool SetPublicKey(byte[] key)
        {
            return setKey(key, PUBLICKEYBLOB);
        }

        public bool SetPrivateKey(byte[] key)
        {
            return setKey(key, PRIVATEKEYBLOB);
        }

        /// <summary>
        /// OAEP padding (a wrong key fails to decrypt), one key-sized block per (key size - 42) bytes of input.
        /// </summary>
        public bool Encrypt(Stream src, int len, Stream dst)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = loadKey(m_byteKey))
                {
                    byte[] data = readData(src, len);
                    int nChunk = rsa.KeySize / 8 - 42;
                    int nOffset = 0;
                    do
                    {
                        byte[] chunk = new byte[Math.Min(nChunk, len - nOffset)];
                        Buffer.BlockCopy(data, nOffset, chunk, 0, chunk.Length);
                        byte[] block = rsa.Encrypt(chunk, true);
                        dst.Write(block, 0, block.Length);
                        nOffset += chunk.Length;
                    } while (nOffset < len);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Decrypt(Stream src, int len, Stream dst)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = loadKey(m_byteKey))
                {
                    int nBlock = rsa.KeySize / 8;
                    if (rsa.PublicOnly || len <= 0 || len % nBlock != 0)
                        return false;
                    byte[] data = readData(src, len);
                    MemoryStream msOut = new MemoryStream();
                    for (int nOffset = 0; nOffset < len; nOffset += nBlock)
                    {
                        byte[] block = new byte[nBlock];
                        Buffer.BlockCopy(data, nOffset, block, 0, nBlock);
                        byte[] plain = rsa.Decrypt(block, true);
                        msOut.Write(plain, 0, plain.Length);
                    }
                    msOut.WriteTo(dst);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool setKey(byte[] key, byte byteBlobType)
        {
            m_byteKey = null;
            if (key == null || key.Length == 0 || key[0] != byteBlobType)
                return false;
            try
            {
                using (loadKey(key))
                    m_byteKey = key;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static RSACryptoServiceProvider loadKey(byte[] key)
        {
            if (key == null)
                throw new CryptographicException("No key set");
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            try
            {
                rsa.ImportCspBlob(key);
                return rsa;
            }
            catch
            {
                rsa.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Exactly len bytes from the stream's current position; fewer is an error.
        /// </summary>
        internal static byte[] readData(Stream src, int len)
        {
            byte[] data = new byte[len];
            int nRead = 0;
            while (nRead < len)
            {
                int n = src.Read(data, nRead, len - nRead);
                if (n <= 0)
                    throw new EndOfStreamException();
                nRead += n;
            }
            return data;
        }

        private unsafe void DisposeNative()
        {
            Module1.delete(m_pRSA);
            Module1.delete(m_pCrypto);
            m_pRSA = null;
            m_pCrypto = null;
        }
    }
}
