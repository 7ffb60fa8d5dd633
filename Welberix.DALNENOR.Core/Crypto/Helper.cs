/*
 * Provides signing and key helpers. signData signs a byte array with a private key. The two
 * challenge methods draw 256 random bytes, and one of them also signs those bytes. validateKeys
 * checks that a public and a private key belong together by encrypting a test string with one and
 * decrypting it with the other.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using Welberix.DALNENOR.Shared;

using Welberix.Crypto;
namespace Welberix.DALNENOR.Core.Crypto
{
    public class Helper
    {
        public static byte[] signData( byte[] byteData, byte[] bytePrivateKey )
        {
            // Signs the whole array with the CRSASigningCrypto object that
            // ThreadObjectMgr.getThreadObject returns. When SignData reports failure, the method
            // throws instead of returning null.
            CRSASigningCrypto signer = ThreadObjectMgr.getThreadObject<CRSASigningCrypto>();
            MemoryStream msDataToSign = new MemoryStream( byteData );
            byte[] arrSignatureBytes;
            if( !signer.SignData( bytePrivateKey, msDataToSign, (int)msDataToSign.Length, out arrSignatureBytes ) )
                throw new Exception( "Unable to sign data" );

            return arrSignatureBytes;
        }

        public static byte[] randomChallenge()
        {
            RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            // 256 bytes, or 2048 bits, filled by the system cryptographic random number generator.
            byte[] byteChallenge = new byte[256];
            random.GetBytes( byteChallenge );
            random.Dispose();
            return byteChallenge;
        }

        public static void randomSigningChallenge( byte[] bytePrivKey, out byte[] byteChallenge, out byte[] byteSig )
        {
            RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            byteChallenge = new byte[256];
            random.GetBytes( byteChallenge );
            random.Dispose();

            // The signature covers exactly the challenge bytes returned to the caller.
            byteSig = signData( byteChallenge, bytePrivKey );
        }

        //Encrypt a string with the public key, then decrypt it with the private key
        public static bool validateKeys( byte[] bytePrivKey, byte[] bytePublicKey )
        {
            // Stays false if any step fails: loading either key, encrypting or decrypting.
            bool bResult = false;
            using( CRSACryptography crypPublic = new CRSACryptography() )
            {
                if( crypPublic.SetPublicKey( bytePublicKey ) )
                {
                    string strTestString = "Test string";

                    MemoryStream msDecrypted = new MemoryStream( Encoding.ASCII.GetBytes( strTestString ) );
                    MemoryStream msEncrypted = new MemoryStream();
                    if( crypPublic.Encrypt( msDecrypted, (int)msDecrypted.Length, msEncrypted ) )
                    {
                        using( CRSACryptography crypPrivate = new CRSACryptography() )
                        {
                            if( crypPrivate.SetPrivateKey( bytePrivKey ) )
                            {
                                MemoryStream msTest = new MemoryStream();
                                msEncrypted.Seek( 0, SeekOrigin.Begin );
                                if( crypPrivate.Decrypt( msEncrypted, (int)msEncrypted.Length, msTest ) )
                                {
                                    string strRes = Encoding.ASCII.GetString( msTest.ToArray() );
                                    // IndexOf == 0 accepts any result that starts with the test
                                    // string, so extra bytes after it still pass.
                                    bResult = strRes.IndexOf( strTestString ) == 0;
                                }
                            }
                        }
                    }
                }
            }
            return bResult;
        }

    }
}
