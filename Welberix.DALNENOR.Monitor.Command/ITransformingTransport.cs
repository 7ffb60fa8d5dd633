using Welberix.Search.Core;

namespace Welberix.DALNENOR.Monitor.Command
{
    /// <summary>
    /// A transport that rewrites the criteria before they are sent, e.g. share paths into the
    /// remote computer's local paths.
    /// </summary>
    interface ITransformingTransport
    {
        void prepareSearchCriteria(SearchCriteria criteria);
    }
}
