/*
 * Module entry point. The root work item arrives by constructor injection. Load runs the base
 * load, adds a new controlled work item for the export controller beneath the root, then starts
 * that controller.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Export
{
    public class Module : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();			
            ControlledWorkItem<ExportModuleController> workItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ExportModuleController>>();
            // Run comes after AddNew, because the controller is reached through the work item that
            // AddNew creates.
            workItem.Controller.Run();
        }
    }
}
