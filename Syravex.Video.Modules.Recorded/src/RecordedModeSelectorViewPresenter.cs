/*
 * Turns the mode selector's toggle clicks into work item commands: the left side ("View") runs
 * "ShowRecordedPane" and the right side ("Search") runs "ShowSearchPane". Subscription happens in
 * OnViewReady, which the view calls from its OnLoad, so clicks do nothing before the view has
 * loaded.
 */
#region Using Directives

using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedModeSelectorViewPresenter : Presenter<IRecordedModeSelectorView>
    {
        #region Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Each call adds another handler, so OnViewReady must run only once per view to avoid
            // running the command twice.
            View.LeftClicked += View_ViewClicked;
            View.RightClicked += View_SearchClicked;
        }

        #endregion // Overrides

        #region Methods        

        #region View_ViewClicked
        void View_ViewClicked(object sender, EventArgs e)
        {
            // The command is looked up by name in the work item on each click.
            WorkItem.Commands["ShowRecordedPane"].Execute();
        } 
        #endregion // View_ViewClicked

        #region View_SearchClicked
        void View_SearchClicked(object sender, EventArgs e)
        {
            // Runs the search pane command, looked up by name on each click.
            WorkItem.Commands["ShowSearchPane"].Execute();           
        } 
        #endregion // View_SearchClicked

        #endregion // Methods
    }
}
