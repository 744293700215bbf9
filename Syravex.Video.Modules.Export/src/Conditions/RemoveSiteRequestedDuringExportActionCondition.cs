/*
 * Blocks an action only for a site that has an export running. The target names the site, and
 * CanExecute returns false when the export controller reports an export in progress for that site.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Export.Conditions
{
    public class RemoveSiteRequestedDuringExportActionCondition : IActionCondition
    {
        WorkItem m_WorkItem;

        public RemoveSiteRequestedDuringExportActionCondition(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }


        #region IActionCondition Members

        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            // The site ID comes from the target's ToString. Exports on other sites do not block
            // removal of this one.
            string siteID = target.ToString();

            ControlledWorkItem<ExportModuleController> workItem = m_WorkItem as ControlledWorkItem<ExportModuleController>;
            return workItem.Controller.IsExportInProgressForSite(siteID) ? false : true;
        }

        public IActionCatalogService ActionCatalogService
        {
            get { return m_WorkItem.Services.Get<IActionCatalogService>(); }
        }

        #endregion
    }
}
