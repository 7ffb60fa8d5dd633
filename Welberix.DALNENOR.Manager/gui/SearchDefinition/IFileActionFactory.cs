using Welberix.DALNENOR.Manager.gui.SearchRunAction;

namespace Welberix.DALNENOR.Manager.gui.SearchDefinition
{
    /// <summary>
    /// Makes a new file action (copy, delete) for each computer it is run on.
    /// </summary>
    public interface IFileActionFactory
    {
        FileAction newFileAction();
    }
}
