/*
 * Blocks an action while any export is running. CanExecute ignores its arguments, casts the stored
 * work item to the export module's controlled work item, and returns false when its controller
 * reports an export in progress, true otherwise.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Export.Conditions
{
    public class AutologoffDuringExportActionCondition : IActionCondition
    {
        WorkItem m_WorkItem;

        public AutologoffDuringExportActionCondition(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }


        #region IActionCondition Members

        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            ControlledWorkItem<ExportModuleController> workItem = m_WorkItem as ControlledWorkItem<ExportModuleController>;
            return workItem.Controller.IsExportInProgress() ? false : true;
        }

        /// <summary>
        /// Looked up from the stored work item's services on every read rather than cached.
        /// </summary>
        public IActionCatalogService ActionCatalogService
        {
            get { return m_WorkItem.Services.Get<IActionCatalogService>(); }
        }

        #endregion
    }
}
