/*
 * Base control for criteria panels: it finds the enclosing SearchCriteria by walking up Parent
 * links and passes getCriteria and isHome to it. Subclasses override validate, applyChanges and
 * isActive, which by default return true, do nothing and return false.
 */
using System.Windows.Forms;

using Welberix.DALNENOR.Core;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.CriteriaTab
{
    public class CriteriaControl : UserControl
    {
        SearchCriteria m_formParent = null;

        public CriteriaControl()
        {
        }

        /// <summary>
        /// Recurses up the parent chain and returns null when no ancestor is a SearchCriteria.
        /// </summary>
        private SearchCriteria getSearchCriteriaForm(Control child)
        {
            Control parent = child.Parent;
            if (parent != null)
            {
                if (parent is SearchCriteria)
                    return (SearchCriteria)parent;

                return getSearchCriteriaForm(parent);
            }
            else
                return null;
        }

        public SearchCriteria getSearchCriteriaForm()
        {
            // Only a found form is cached, so a lookup made before the control is parented is
            // retried later.
            if (m_formParent == null)
                m_formParent = getSearchCriteriaForm(this);

            return m_formParent;
        }

        public SearchCriteriaWrapper getCriteria()
        {
            SearchCriteria form = getSearchCriteriaForm();
            // A null form here, when the control has no SearchCriteria ancestor, would throw.
            return form.getCriteria();
        }

        public bool isHome()
        {
            SearchCriteria form = getSearchCriteriaForm();
            return form.isHome();
        }

        public virtual bool validate()
        {
            return true;
        }

        public virtual void applyChanges()
        {
        }

        public virtual bool isActive()
        {
            return false;
        }

    }
}
