/*
 * Presenter for the save-workspace dialog. It hands the typed name to the owning work item's
 * controller to save, closes the view when asked, and turns the view's help request into a global
 * event that carries the help key for this dialog.
 */
using System;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.WorkSpace
{
    public class SaveWorkSpacePresenter : Presenter<ISaveWorkSpace>
    {
        #region Members (5)

        // Public methods (2) 

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Saves the work space.
        /// </summary>
        /// <param name="workSpaceName">Name of the work space.</param>
        public void SaveWorkSpace(string workSpaceName)
        {
            // The work item must be a ControlledWorkItem of WorkspaceModuleController; the as-cast
            // yields null for any other work item.
            ControlledWorkItem<WorkspaceModuleController> workSpaceModule = (WorkItem as ControlledWorkItem<WorkspaceModuleController>);
            // The name arrives as typed, untrimmed; the view enables Save only once it holds a
            // non-whitespace character.
            workSpaceModule.Controller.SaveWorkSpaceAsync(workSpaceName);
        }

        #endregion
        #region Support Code

        internal void HelpRequested()
        {
            // Global scope lets subscribers in any work item receive the topic, with the help key
            // string as its argument.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Infrastructure.Interface.EventArgs<string>("Ch1SavingWorkspace"), WorkItem, PublicationScope.Global);
        }
        #endregion
    }
}
