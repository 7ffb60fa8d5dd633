using Welberix.DALNENOR.Manager.common;

namespace Welberix.DALNENOR.Manager.gui.ClientConfigWiz
{
    /// <summary>
    /// A step of the client-config wizard, whose settings object is a ClientConfig.
    /// </summary>
    public class BaseConfigPage : BaseWizInteriorStep
    {
        protected new ClientConfig getConfig()
        {
            return (ClientConfig)base.getConfig();
        }
    }
}
