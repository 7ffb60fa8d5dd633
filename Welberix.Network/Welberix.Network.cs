/*
 * Wraps native objects held through raw pointers and releases them through Module1 calls,
 * following the IDisposable pattern. The public Dispose() runs the disposing branch and then
 * suppresses finalization. NamedPipe tears down its event with destroyEvent and then delete.
 * WNetConnection sends teardown through close(), and Is64BitWindows needs a non-null native
 * connection pointer. WNetContainer keeps its native handle in an 8-byte heap slot, which it
 * zeroes on construction and frees after Close().
 */
namespace Welberix.Network.Pipes
{
    public partial class NamedPipe : System.IDisposable
    {
        private unsafe void* m_hPipe;
        private unsafe _OVERLAPPED* m_poverPipe;
        /// <summary>
        /// Owned native event, where null means there is nothing to free; every teardown path
        /// checks it before calling destroyEvent and delete.
        /// </summary>
        private unsafe CDVEvent* m_peventPipe;
        private unsafe void DestroyManaged()
        {
            if (m_peventPipe != null)
            {
                // Module1.destroyEvent gets the event while it is still allocated; delete comes after.
                Module1.destroyEvent(m_peventPipe);
                Module1.delete(m_peventPipe);
            }
            // Set to null even when it was already null, so a second disposal finds nothing and
            // does not free the event twice.
            m_peventPipe = null;
        }
        private unsafe void DestroyUnmanaged()
        {
            if (m_peventPipe != null)
            {
                Module1.destroyEvent(m_peventPipe);
                Module1.delete(m_peventPipe);
            }
            m_peventPipe = null;
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // The public Dispose() passes true here; false takes DestroyUnmanaged, which frees the
            // same event in the same order.
            if (disposing)
            {
                if (m_peventPipe != null)
                {
                    Module1.destroyEvent(m_peventPipe);
                    Module1.delete(m_peventPipe);
                }
                m_peventPipe = null;
            }
            else
            {
                DestroyUnmanaged();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the event, so the runtime is told not to finalize
            // this object.
            System.GC.SuppressFinalize(this);
        }
    }
}
namespace Welberix.Network
{
    public class ServiceMgr : System.IDisposable
    {
        public ServiceMgr() : base()
        {
        }
        private void DestroyManaged()
        {
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class WNetConnection : System.IDisposable
    {
        /// <summary>
        /// Native connection object that the constructor sets to null; Is64BitWindows throws while
        /// it is still null.
        /// </summary>
        private unsafe CWNet* m_pwnet;
        public unsafe WNetConnection()
            : base()
        {
            m_pwnet = null;
        }
        private void DestroyManaged()
        {
            close();
        }
        private void DestroyUnmanaged()
        {
            close();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Is64BitWindows()
        {
            // The constructor leaves m_pwnet null, so this throws instead of passing null to
            // Module1.is64BitWindows.
            if (m_pwnet == null)
            {
                throw new System.Exception("Unable to check Windows version. No connection found.");
            }
            return Module1.is64BitWindows(m_pwnet);
        }
        public void Disconnect()
        {
            close();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in close(), so true and false release the connection the same way.
            if (disposing)
            {
                close();
            }
            else
            {
                DestroyUnmanaged();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// DefaultMember("Item") marks the inherited List&lt;string&gt; indexer as the default member
    /// for reflection-based callers.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class ContainerList
        : System.Collections.Generic.List<string>
    {
        public ContainerList()
            : base()
        {
        }
    }

    public unsafe partial class WNetContainer : System.IDisposable
    {
        /// <summary>
        /// Points to one heap slot holding the native container handle; getHandle reads the handle
        /// through this pointer.
        /// </summary>
        private unsafe void** m_phContainer;
        public WNetContainer()
            : base()
        {
            // Module1.@new(8uL) reserves room for one 64-bit value, and the next line stores 0 in
            // it as the starting handle.
            m_phContainer = (void**)Module1.@new(8uL);
            *(long*)m_phContainer = 0L;
        }
        private unsafe void DestroyManaged()
        {
            Close();
            if (m_phContainer != null)
            {
                Module1.delete(m_phContainer);
            }
            m_phContainer = null;
        }
        private unsafe void DestroyUnmanaged()
        {
            Close();
            if (m_phContainer != null)
            {
                Module1.delete(m_phContainer);
            }
            m_phContainer = null;
        }
        private unsafe void* getHandle()
        {
            // Precondition: m_phContainer is non-null, meaning the object has not been disposed;
            // right after construction this returns the zero written by the constructor.
            return *m_phContainer;
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Close() runs while the slot is still allocated, and the slot is deleted only
                // afterwards.
                Close();
                if (m_phContainer != null)
                {
                    Module1.delete(m_phContainer);
                }
                // Nulling the field lets a later Dispose skip the already freed slot.
                m_phContainer = null;
            }
            else
            {
                DestroyUnmanaged();
            }
        }
        public void Dispose()
        {
            // Closes the container and frees the handle slot, then suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
