/*
 * Module entry point that, when loaded, creates the Recorded module's controlled work item under
 * the root work item and starts its controller.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using SyncfusionUI = Syravex.Video.Modules.Infrastructure.UI.Controls;

using Syravex.Video.Modules.Recorded.Constants;
using Syravex.Video.Modules.Recorded.BusinessEntities;

namespace Syravex.Video.Modules.Recorded
{
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;
        #region CONSTRUCTOR

        /// <summary>
        /// ObjectBuilder calls this constructor and injects the root WorkItem as a service
        /// dependency.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        #endregion CONSTRUCTOR
        /// <summary>
        /// Called when the module is loaded; creates and runs the module's work item.
        /// </summary>
        public override void Load()
        {
            // Runs the base module loading before the module's own work item is created.
            base.Load();

            // Adds the child work item under the name RecordedWorkItem, which creates its
            // RecordedModuleController.
            ControlledWorkItem<RecordedModuleController> recordedWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<RecordedModuleController>>("RecordedWorkItem");
            // The controller does nothing until Run is called.
            recordedWorkItem.Controller.Run();
        }

    }

}
