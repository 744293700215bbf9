using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;



namespace Syravex.Video.Modules.InvestigationManagement
{
    /// <summary>
    /// Module entry point. It registers the investigation work item under the root work item.
    /// </summary>
    public class Module : ModuleInit
    {
        /// <summary>
        /// Constructs an instance of <see cref="Module"/>.
        /// </summary>
        /// <param name="rootWorkItem">The root <see cref="WorkItem"/> for the application.</param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        WorkItem _rootWorkItem;

        /// <summary>
        /// Called when the module has been loaded into the shell.
        /// </summary>
        public override void Load()
        {
            // The base load runs before the child work item is created.
            base.Load();


            // add the module's work item to the root work item
            Infrastructure.Interface.ControlledWorkItem<InvestigationModuleController> workItem =  
                _rootWorkItem.WorkItems.AddNew<Infrastructure.Interface.ControlledWorkItem<InvestigationModuleController>>("InvestigationWorkItem");
            
            // start the module's controller
            workItem.Controller.Run();
        }
    }
}
