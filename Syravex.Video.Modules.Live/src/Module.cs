/*
 * Module entry point: it receives the root work item by injection, and on Load it creates a child
 * work item controlled by LiveModuleController and starts it.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Live
{
	public class Module : ModuleInit
	{
		WorkItem _rootWorkItem;

		[Microsoft.Practices.ObjectBuilder.InjectionConstructor]
		public Module(
            [Microsoft.Practices.CompositeUI.ServiceDependency] WorkItem rootWorkItem 
			)
		{
			_rootWorkItem = rootWorkItem;
		}

        public override void Load()
        {
            base.Load();
            // The child is registered as "LiveWorkItem", and Run is called only after it has been
            // added to the root.
            ControlledWorkItem<LiveModuleController> liveWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<LiveModuleController>>("LiveWorkItem");
            liveWorkItem.Controller.Run();
        }
	}
}
