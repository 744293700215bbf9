#region System using section

using System.Windows.Forms;

#endregion

#region CAB using section

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

#endregion

namespace Syravex.Video.Modules.Keyboards
{
    /// <summary>
    /// Main class of Keyboards Module, it hold Module while infrastructure code etc..  
    /// </summary>
    public class Module : ModuleInit
    {
        /// <summary>
        /// Root WorkItem
        /// </summary>
        private WorkItem _rootWorkItem;

        /// <summary>
        /// Construct the new Module while injecting root workItem
        /// </summary>
        /// <param name="rootWorkItem">Root Composite UI WorkItem</param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
            : base()
        {
            // Kept so that Load can attach the module's child WorkItem to the root.
            this._rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// This will be fired when the program will recognize that the Module needs to be initialized 
        /// </summary>
        public override void Load()
        {
            // The base Load runs first, then the controller is created and run synchronously
            // during module loading.
            base.Load();

            // The child WorkItem is registered under the name "KeyboardsWorkItem", and the
            // controller's Run is called straight away.
            this._rootWorkItem.WorkItems
                .AddNew<Infrastructure.Interface.ControlledWorkItem<Keyboards.KeyboardsModuleController>>("KeyboardsWorkItem")
                .Controller.Run();
         
        }
    }
}
