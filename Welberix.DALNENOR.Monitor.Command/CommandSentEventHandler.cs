namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// Raised by MonitorThread after it hands a command for a computer to a command thread.
    /// </summary>
    public delegate void CommandSentEventHandler(object sender, CommandSentEventArgs e);
}
