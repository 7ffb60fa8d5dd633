using System.Linq;

using System.Windows.Forms;




namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// Multiple BaseWizInteriorSteps can be present
    /// in a single BaseWiz. Substeps must derive
    /// from BaseWizInteriorStep
    /// 
    /// Substeps are used to place Controls in
    /// a logical way.  This allows data to be 
    /// placed in a wizlike manner.
    /// </summary>
    public class BaseWizInteriorStep : global::TSWizards.BaseInteriorStep
    {
        private System.ComponentModel.IContainer components;

        public BaseWizInteriorStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used to walk the Parent hierarchy to find the BaseWiz
        /// Returns null if none was found.
        /// </summary>
        public static BaseWiz getWizForm( Control child )
        {
            // The walk starts at the parent, so a BaseWiz passed in as child is never returned for
            // itself.
            Control parent = child.Parent;
            
            // Stops at the top of the parent chain, so a step not yet placed in a wizard yields
            // null.
            while ( parent != null )
            {
                // The nearest enclosing BaseWiz wins when wizards are nested.
                if ( parent is BaseWiz )
                    return (BaseWiz)parent;

                parent = parent.Parent;
            }

            return null;
        }

        /// <summary>
        /// Gets the Config object from the first BaseWiz it
        /// can find.
        /// 
        /// Returns null if none was found.
        /// </summary>
        public static object getConfig( Control child )
        {
            // Null is passed through, so callers must check the result before using the settings.
            BaseWiz wiz = getWizForm(child);
            if ( wiz == null ) return null;

            return wiz.WizConfig;
        }

        protected BaseWiz getWizForm()
        {
            return getWizForm(this);
        }

        protected object getConfig()
        {
            return getConfig(this);
        }

        /// <summary>
        /// Frees the designer container before the base class disposes the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
