/*
 * Decides whether an application-mode change may proceed, and can block a switch into Live mode
 * when the live privilege is missing. Only a change from another mode into Live is checked; every
 * other transition is allowed. The privilege check goes to the action catalog with the selected
 * root site's ID.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Library.Services;

namespace Syravex.Video.Modules.Live
{
	public class LiveApplicationModeChangeActionCondition : IActionCondition
	{
		private WorkItem m_WorkItem;
		public LiveApplicationModeChangeActionCondition(WorkItem workItem)
		{
			m_WorkItem = workItem;
		}

        public bool CanExecute(string action, WorkItem context, object caller, object target)
		{
            // A target that is not an ApplicationMode value is allowed without checks.
            if (target == null || !(target is ApplicationMode))
                return true;

            ApplicationMode currMode = (ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
            ApplicationMode newMode = (ApplicationMode)target;

            if ((currMode != ApplicationMode.Live) && (newMode == ApplicationMode.Live))
            {
                ISitesManagerService siteService = m_WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();
                if (siteService != null)
                {
                    // With more than one site, the privilege check is skipped and the switch is
                    // allowed.
                    if (siteService.SiteCount > 1)
                        return true;
                    IReviewSite selectedSite = m_WorkItem.RootWorkItem.State["Site"] as IReviewSite;
                    // Without a selected site, the switch into Live is refused.
                    if (selectedSite == null)
                        return false;
                    return ActionCatalogService.CanExecute("PriviligeLive", m_WorkItem, selectedSite.SiteID, null);
                }
            }

            return true;
        }

        public IActionCatalogService ActionCatalogService
        {
            get { return m_WorkItem.Services.Get<IActionCatalogService>(); }
        }
	}
}
