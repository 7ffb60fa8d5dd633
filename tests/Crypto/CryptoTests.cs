using System.IO;
using System.Linq;
using System.Security.Cryptography;
using SharpCompress.Compressors.LZMA;
using Welberix.Crypto;
using Xunit;

namespace Welberix.Tests.Crypto
{
    public class CryptoTests
    {
        static readonly RSACryptoServiceProvider s_key = new RSACryptoServiceProvider(1024);
        static readonly byte[] s_payload = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

        static MemoryStream encrypt()
        {
            MemoryStream msEnc = new MemoryStream();
            using (CRSACryptography rsa = new CRSACryptography())
            {
                Assert.True(rsa.SetPublicKey(s_key.ExportCspBlob(false)));
                Assert.True(rsa.Encrypt(new MemoryStream(s_payload), s_payload.Length, msEnc));
            }
            Assert.Equal(4 * 128, msEnc.Length);   // 300 bytes need four 1024-bit OAEP blocks
            msEnc.Position = 0;
            return msEnc;
        }

        static bool decrypt(byte[] privKey, MemoryStream msEnc, out byte[] plain)
        {
            MemoryStream msDec = new MemoryStream();
            using (CRSACryptography rsa = new CRSACryptography())
            {
                rsa.SetPrivateKey(privKey);
                bool bOk = rsa.Decrypt(msEnc, (int)msEnc.Length, msDec);
                plain = msDec.ToArray();
                return bOk;
            }
        }

        [Fact]
        public void EncryptedPayloadDecryptsWithItsPrivateKeyAcrossBlocks()
        {
            Assert.True(decrypt(s_key.ExportCspBlob(true), encrypt(), out byte[] plain));
            Assert.Equal(s_payload, plain);
        }

        [Fact]
        public void DecryptWithWrongPrivateKeyFails()
        {
            Assert.False(decrypt(new RSACryptoServiceProvider(1024).ExportCspBlob(true), encrypt(), out byte[] plain));
            Assert.Empty(plain);
        }

        [Fact]
        public void PublicKeyIsRefusedAsPrivateKey()
        {
            using (CRSACryptography rsa = new CRSACryptography())
                Assert.False(rsa.SetPrivateKey(s_key.ExportCspBlob(false)));
            Assert.False(decrypt(s_key.ExportCspBlob(false), encrypt(), out byte[] plain));
        }

        [Fact]
        public void SignatureVerifiesWithPublicKey()
        {
            MemoryStream msData = new MemoryStream(s_payload);
            msData.Position = 100;
            RSACryptoServiceProvider pub = new RSACryptoServiceProvider();
            pub.ImportCspBlob(s_key.ExportCspBlob(false));
            using (CRSASigningCrypto signer = new CRSASigningCrypto())
                Assert.True(signer.SignData(s_key.ExportCspBlob(true), msData, 150, out byte[] sig)
                    && pub.VerifyData(s_payload.Skip(100).Take(150).ToArray(), new SHA1CryptoServiceProvider(), sig));
        }

        [Fact]
        public void CompressOutputDecompressesToOriginal()
        {
            byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)(i % 251 ^ i / 97)).ToArray();
            MemoryStream msOut = new MemoryStream();
            using (CLZMACoder coder = new CLZMACoder())
                Assert.True(coder.Compress(new MemoryStream(data), (ulong)data.Length, msOut));
            byte[] lzma = msOut.ToArray();
            Assert.Equal((long)data.Length, System.BitConverter.ToInt64(lzma, 5));
            MemoryStream msBody = new MemoryStream(lzma, 13, lzma.Length - 13);
            byte[] back = new byte[data.Length];
            using (LzmaStream dec = new LzmaStream(lzma.Take(5).ToArray(), msBody, msBody.Length, data.Length))
                Assert.Equal(data.Length, dec.Read(back, 0, back.Length));
            Assert.Equal(data, back);
        }
    }
}
