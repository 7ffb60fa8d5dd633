namespace Welberix.DALNENOR.Manager.gui.TargetTree
{
    /// <summary>
    /// A list of targets with one selected; NoId when none is.
    /// </summary>
    public interface ITargetList
    {
        int SelectedTargetId { get; }
    }
}
