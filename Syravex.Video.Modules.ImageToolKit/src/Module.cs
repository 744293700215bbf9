/*
 * Loads the module: the injected root work item gets a new child work item, and that child's
 * ImageToolKitModuleController is then run.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.ImageToolKit
{
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        /// <summary>
        /// The builder calls this constructor and supplies the root WorkItem as a service.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            ControlledWorkItem<ImageToolKitModuleController> controlledWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ImageToolKitModuleController>>();
            // Run is called only after AddNew has built and attached the child work item.
            controlledWorkItem.Controller.Run();
        }
    }
}
