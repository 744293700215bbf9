/*
 * Starts the output relays module. The constructor keeps the injected root WorkItem, and Load adds
 * a child ControlledWorkItem under it and calls its controller's Run, which registers the relay
 * service and the toolbar button.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.OutputRelays
{
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem = null;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
           _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();

            ControlledWorkItem<OutputRelaysModuleController> childController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<OutputRelaysModuleController>>();
            childController.Controller.Run();
        }
    }
}
