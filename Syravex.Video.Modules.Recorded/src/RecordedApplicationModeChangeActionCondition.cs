using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// The class implements <see cref="IActionCondition"/> interface.
    /// Workspace tab will be changed only if condition is satisfied. 
    /// In the Recorded module the condition checks whether the Review mode may be entered.
    /// </summary>
    public class RecordedApplicationModeChangeActionCondition : IActionCondition
    {
        #region MEMBERS

        private WorkItem m_WorkItem;

        #endregion MEMBERS

        #region CONSTRUCTOR

        public RecordedApplicationModeChangeActionCondition(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }
        #endregion CONSTRUCTOR

        #region PUBLIC

        /// <summary>
        /// Function actually checks whether the application mode can be changed.
        /// </summary>
        /// <remarks>
        /// The function first checks whether the target application mode is Review mode
        /// and the current application mode is not.
        /// If so, it allows the change when more than one site exists, otherwise
        /// it checks the recorded privilege on the login site.
        /// </remarks>
        /// <param name="action">The action which is invoked.</param>
        /// <param name="context">Current context work item.</param>
        /// <param name="caller">The object which called an action</param>
        /// <param name="target">The object which should be changed. 
        /// Here the target object is a mode.
        /// </param>
        /// <returns>
        /// The function returns "false" only if no login site is known or the recorded privilege check fails.
        /// Otherwise the function returns "true".
        /// </returns>
        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            // Non-mode targets and every transition other than entering Review from another mode
            // are always allowed.
            if ((target != null) && (target is ApplicationMode))
            {
                //get declared application mode
                ApplicationMode currentMode = (ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
                ApplicationMode targetMode = (ApplicationMode)target;
                if ((currentMode != ApplicationMode.Review) && (targetMode == ApplicationMode.Review))
                {
                    // When the sites service is missing, the change is allowed.
                    ISitesManagerService sitesService = m_WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();
                    if (sitesService != null)
                    {
                        // With more than one site the privilege is not checked here, and entry is
                        // allowed.
                        if (sitesService.SiteCount > 1)
                            return true;
                        IReviewSite loginSite = m_WorkItem.RootWorkItem.State["Site"] as IReviewSite;
                        if (loginSite == null)
                            return false;
                        return ActionCatalogService.CanExecute("PriviligeRecorded", m_WorkItem, loginSite.SiteID, null);
                    }
                }
            }
            return true;
        }
        #endregion PUBLIC
        
        public IActionCatalogService ActionCatalogService
        {
            get { return m_WorkItem.Services.Get<IActionCatalogService>(); }
        }
    }
}
