using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace Welberix.Crypto
{
    public partial class CLZMACoder
    {
        ~CLZMACoder()
        {
            Dispose(false);
        }

        /// <summary>
        /// Writes size bytes of src to dst as an .lzma stream: 5 property bytes, the
        /// uncompressed size as 8 little-endian bytes, then the compressed data.
        /// </summary>
        public bool Compress(Stream src, ulong size, Stream dst)
        {
            try
            {
                MemoryStream msBody = new MemoryStream();
                byte[] byteProps;
                using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, msBody))
                {
                    byte[] buffer = new byte[65536];
                    for (ulong nLeft = size; nLeft > 0; )
                    {
                        int n = src.Read(buffer, 0, (int)Math.Min((ulong)buffer.Length, nLeft));
                        if (n <= 0)
                            return false;
                        lzma.Write(buffer, 0, n);
                        nLeft -= (ulong)n;
                    }
                    byteProps = lzma.Properties;
                }
                dst.Write(byteProps, 0, byteProps.Length);
                dst.Write(BitConverter.GetBytes(size), 0, 8);
                byte[] byteBody = msBody.ToArray();
                dst.Write(byteBody, 0, byteBody.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        private unsafe void DisposeNative()
        {
            Module1.delete(m_pComp);
            m_pComp = null;
        }
    }
}
