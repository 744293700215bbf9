/*
 * Presenter for the live pane: once its view is ready it reads ApplicationMode from the root work
 * item's state, and only when that mode is Live does it execute the work item's SwitchToLiveView
 * command.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.Live
{
    public class LivePanePresenter : Presenter<ILivePaneView>
    {
        #region Public Functions
        public override void OnViewReady()
        {
            base.OnViewReady();

            // The unboxing cast throws if the ApplicationMode entry is missing or holds another
            // type.
            if ((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"] == ApplicationMode.Live)
            {
                WorkItem.Commands["SwitchToLiveView"].Execute();
            }
        }
        #endregion
        #region Command Handlers

        public void OnCloseView()
        {
            CloseView();
        }

        #endregion
    }
}
