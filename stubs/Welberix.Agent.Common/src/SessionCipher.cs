// Stands in for the outside agent library Welberix.Agent.Common: the session cipher of the pipe
// transport. A reply is a 16-byte IV followed by the AES-256-CBC/PKCS7 ciphertext.
using System;
using System.Security.Cryptography;

namespace Welberix.Agent.Common
{
    internal static class SessionCipher
    {
        public static byte[] newKey()
        {
            byte[] dataKey = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(dataKey);
            return dataKey;
        }

        public static byte[] encrypt(byte[] dataKey, byte[] dataPlain)
        {
            using (Aes aes = create(dataKey))
            {
                aes.GenerateIV();
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] dataCipher = enc.TransformFinalBlock(dataPlain, 0, dataPlain.Length);
                    byte[] dataOut = new byte[16 + dataCipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, dataOut, 0, 16);
                    Buffer.BlockCopy(dataCipher, 0, dataOut, 16, dataCipher.Length);
                    return dataOut;
                }
            }
        }

        public static byte[] decrypt(byte[] dataKey, byte[] dataIn)
        {
            if (dataIn.Length < 32)
                throw new CryptographicException("Encrypted response too short");
            using (Aes aes = create(dataKey))
            {
                byte[] dataIV = new byte[16];
                Buffer.BlockCopy(dataIn, 0, dataIV, 0, 16);
                aes.IV = dataIV;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                    return dec.TransformFinalBlock(dataIn, 16, dataIn.Length - 16);
            }
        }

        private static Aes create(byte[] dataKey)
        {
            Aes aes = Aes.Create();
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = dataKey;
            return aes;
        }
    }
}
