using System;

namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// Window message ids
    /// </summary>
    class FLProMessages
    {
        public const Int32 WM_APP = 0x8000;  // = 32768 
        /// <summary>
        /// Window messages from WM_APP up are free for application use, so this id cannot clash
        /// with system messages.
        /// </summary>
        public const Int32 WM_NOTIFY_SHOWCONTEXTMENU = 0x8099;  // = WM_APP + 153
    }
}
