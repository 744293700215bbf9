/*
 * Module entry point that receives the root work item through injection. When loaded, it creates a
 * child work item named PtzWorkItem, controlled by PtzModuleController, and starts that
 * controller. The root must be injected before Load runs, because Load adds the child to it.
 */
using System.Resources;
using System.Reflection;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Ptz.Properties;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// PTZ Module Initiallization class
    /// </summary>
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        /// <summary>
        /// Module Initiallization constructor
        /// </summary>
        /// <param name="rootWorkItem">Root work item to use</param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Module load method
        /// </summary>
        public override void Load()
        {
            base.Load();
            
            // AddNew builds the controlled work item and its controller in one step and registers
            // it under the key PtzWorkItem; Run is then called on that controller.
            ControlledWorkItem<PtzModuleController> workItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<PtzModuleController>>("PtzWorkItem");
            workItem.Controller.Run();
        }
    }
}
