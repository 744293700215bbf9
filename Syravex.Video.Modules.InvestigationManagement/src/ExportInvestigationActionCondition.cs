using System;
using Microsoft.Practices.CompositeUI;
using VMBEInterface = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMBEInterfaceFilters = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using VMIAction = Syravex.Video.Modules.Infrastructure.Interface.Services;
using VMIHelper = Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement
{
    /// <summary>
    /// Decides whether an investigation can be exported.
    /// </summary>
    public class ExportInvestigationActionCondition : VMIAction.IActionCondition
    {
        #region Private Fields

        private WorkItem _workItem;
        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the work item.
        /// </summary>
        /// <value>The work item.</value>
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }
        #endregion Public Properties

        #region IActionCondition Members

        /// <summary>
        /// Determines whether this instance can execute the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="context">The context.</param>
        /// <param name="caller">The caller.</param>
        /// <param name="target">The target.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can execute the specified action; otherwise, <c>false</c>.
        /// </returns>
        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            // Targets that are not ReviewInvestigation pass as allowed.
            VMBEInterface.ReviewInvestigation inv = target as VMBEInterface.ReviewInvestigation;
            if (inv == null || !inv.HasChanges)
                return true;

            try
            {
                // An investigation with unsaved changes also returns true here, so this condition
                // never blocks export.
                return true;
            }
            catch (Exception ex)
            {
                VMIHelper.ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, ex.ToString());
            }
            return false;
        }
        #endregion IActionCondition Members

    }
}
