namespace Welberix.Network
{
    /// <summary>
    /// Makes the transport for a computer the first time a command goes to it.
    /// </summary>
    interface ITransportFactory
    {
        Transport createTransport();
    }
}
