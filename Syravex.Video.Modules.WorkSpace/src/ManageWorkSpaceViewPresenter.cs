/*
 * Drives the workspace management view through the workspace module's controller, which each
 * method gets by casting WorkItem. When the view is ready, it fills the view from the controller's
 * reordered names, or from the default names if there is no saved order. On request it writes the
 * view's current order back to the controller. Loading applies a workspace by name on the
 * controller. Deletion runs as a catalog action that receives the controller work item, the view
 * and the name.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;

namespace Syravex.Video.Modules.WorkSpace
{
    public class ManageWorkSpaceViewPresenter : Presenter<IManageWorkSpaceView>
    {
       
        internal void HelpRequested()
        {
            // Publishes this view's help key globally, so subscribers outside this work item can
            // react to it.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("ch1managingworkspace"), WorkItem, PublicationScope.Global);

        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadWorkSpaces();
        }

        // Close the view
        public void OnCloseView()
        {
            // The order is stored before closing, while View.Items can still be read from the open
            // view.
            SaveWorkspacesOrder();
            CloseView();
        }

        internal void SaveWorkspacesOrder()
        {
            ControlledWorkItem<WorkspaceModuleController> ctrl = WorkItem as ControlledWorkItem<WorkspaceModuleController>;
            ctrl.Controller.ReorderedWorkSpacesNames = View.Items;
        }

        // Load the workspaces
        private void LoadWorkSpaces()
        {
            ControlledWorkItem<WorkspaceModuleController> ctrl = WorkItem as ControlledWorkItem<WorkspaceModuleController>;
            List<string> names = null;
            // A saved order is used only when it holds at least one name. Otherwise the
            // controller's plain name list fills the view.
            if (ctrl.Controller.ReorderedWorkSpacesNames != null && ctrl.Controller.ReorderedWorkSpacesNames.Count != 0)
                names = ctrl.Controller.ReorderedWorkSpacesNames;
            else
                names = ctrl.Controller.WorkSpacesNames;

            foreach (string name in names)
            {
                View.AddItemToList(name);
            }
        }


        // Apply the selected workspace
        public void LoadWorkSpace(string name)
        {
            ControlledWorkItem<WorkspaceModuleController> ctrl = WorkItem as ControlledWorkItem<WorkspaceModuleController>;
            ctrl.Controller.ApplyWorkpsace(name, true, "Default");
        }

        // Delete the workspace
        public void DeleteWorkSpace(string workSpaceName)
        {
            ControlledWorkItem<WorkspaceModuleController> ctrl = WorkItem as ControlledWorkItem<WorkspaceModuleController>;
            IActionCatalogService service = ctrl.Services.Get<IActionCatalogService>();
            service.Execute("DeleteWorkSpaceAction", ctrl, View, workSpaceName);
        }
    }
}
