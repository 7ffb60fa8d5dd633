// Stands in for Windows named pipes between computers: every computer is this machine, so a pipe
// is a local System.IO.Pipes pipe (Mono serves it as a Unix domain socket in the temp folder).
// The client end (011 NamedPipe) and the server end (the stand-in agent) both come through here.
using System.IO;
using System.IO.Pipes;

namespace Welberix.Network.Host
{
    public static class PipeHost
    {
        /// <summary>
        /// Connects to the pipe, retrying until its server has come up or the timeout has passed.
        /// </summary>
        public static Stream connect(string strPipe, int nTimeoutMSecs)
        {
            NamedPipeClientStream pipe = new NamedPipeClientStream(".", strPipe, PipeDirection.InOut, PipeOptions.Asynchronous);
            try
            {
                pipe.Connect(nTimeoutMSecs);
            }
            catch
            {
                pipe.Dispose();
                throw;
            }
            return pipe;
        }

        /// <summary>
        /// Server end: waits for one client on the pipe and returns the connected stream; call again,
        /// while it is still served, to take the next client.
        /// </summary>
        public static Stream acceptClient(string strPipe)
        {
            NamedPipeServerStream pipe = new NamedPipeServerStream(strPipe, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            try
            {
                pipe.WaitForConnection();
            }
            catch
            {
                pipe.Dispose();
                throw;
            }
            return pipe;
        }
    }
}
