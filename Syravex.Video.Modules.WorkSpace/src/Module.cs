/*
 * Module initializer that, when loaded, creates a child work item with the id "WorkspaceWorkItem"
 * under the injected root work item, with WorkspaceModuleController as its controller, and runs
 * that controller. Load failures are shown to the user and logged rather than propagated.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;


namespace Syravex.Video.Modules.WorkSpace
{
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
			
			try
            {
                base.Load();
                
                // The child is added to the root's WorkItems collection under this id, and its
                // controller is started only after that.
                ControlledWorkItem<WorkspaceModuleController> workItem =
                    _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<WorkspaceModuleController>>("WorkspaceWorkItem");
                workItem.Controller.Run();
                
            }
            catch (Exception ex)
            {
                // Only the prefix is localized and the module name is appended as plain text; the
                // full exception text goes to the error log.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to load module: ") + "Workspace", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

            }		
        }      
    }
}
