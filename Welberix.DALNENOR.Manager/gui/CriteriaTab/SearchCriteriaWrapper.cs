namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    /// <summary>
    /// The criteria edited by the SearchCriteria form and its tabs.
    /// </summary>
    public class SearchCriteriaWrapper : Welberix.Search.Core.SearchCriteria
    {
    }
}
