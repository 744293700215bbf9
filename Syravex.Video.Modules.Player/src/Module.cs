using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Player;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// Runs when the module loads and starts the player controller.
    /// </summary>
    public class Module : ModuleInit
    {
        // Root WorkItem
        private WorkItem _rootWorkItem;

        /// <summary>
        /// Module constructor
        /// </summary>
        /// <param name="rootWorkItem">The work item</param>
        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Load the module
        /// </summary>
        public override void Load()
        {
            // Call base
            base.Load();

            // Create a work item sub class
            ControlledWorkItem<PlayerModuleController> playerWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<PlayerModuleController>>("PlayerWorkItem");

            // Run controller
            playerWorkItem.Controller.Run();
        }
    }
}
