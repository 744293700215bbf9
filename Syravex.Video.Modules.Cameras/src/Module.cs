/*
 * Loads the cameras module by creating a child work item under the injected root work item and
 * starting its controller.
 */
using Microsoft.Practices.CompositeUI;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Cameras
{
    public class Module : ModuleInit
    {
        WorkItem _rootWorkItem;

        // IoC calls this constructor, with DI for the root work item
        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            // Adding the work item to the root's WorkItems collection attaches it as a child, and
            // only then does Run start the controller.
            ControlledWorkItem<CamerasModuleController> workItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<CamerasModuleController>>();
            workItem.Controller.Run();
        }
    }
}
