namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// A wizard whose steps share one settings object (a ClientConfig or a TargetConfig), found by
    /// BaseWizInteriorStep.getConfig.
    /// </summary>
    public class BaseWiz : global::TSWizards.BaseWizard
    {
        public object WizConfig { get; set; }
    }
}
