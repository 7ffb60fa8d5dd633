using System;
using System.IO;

namespace Welberix.DALNENOR.Shared
{
    /// <summary>
    /// A read/write stream over a temporary file that is deleted when disposed.
    /// </summary>
    public class TemporaryStream : IDisposable
    {
        private FileStream m_stream;

        public Stream getStream()
        {
            if (m_stream == null)
            {
                m_stream = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite,
                    FileShare.None, 4096, FileOptions.DeleteOnClose);
            }
            return m_stream;
        }

        public void Dispose()
        {
            if (m_stream != null)
            {
                m_stream.Dispose();
                m_stream = null;
            }
        }
    }
}
