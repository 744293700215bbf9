/*
 * Module entry point: the root work item is injected at construction, and Load creates a child
 * work item controlled by MonitorsModuleController and starts it.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Monitors.Constants;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Monitors
{
    /// <summary>
    /// Monitors Module
    /// </summary>
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        /// <summary>
        /// initialization with WorkItem injection
        /// </summary>
        /// <param name="rootWorkItem"></param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        /// <summary>
        /// Add MonitorsModuleController WorkItem and run it
        /// </summary>
        public override void Load()
        {
            // Base loading runs first; then the controlled work item is added under the key
            // MonitorsWorkItem, which creates its controller, and Run starts the module.
            base.Load();
            ControlledWorkItem<MonitorsModuleController> workItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<MonitorsModuleController>>("MonitorsWorkItem");
            workItem.Controller.Run();
        }
    }
}
