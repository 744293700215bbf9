/*
 * Keeps the Live tab in step with the application mode: on mouse up it asks the action catalog to
 * switch the mode to Live, and on each application state change event it presses or unpresses the
 * tab.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Live
{
    public class LiveTabViewPresenter : Presenter<ILiveTabView>
    {
        #region Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();
            View.MouseUp += new MouseEventHandler(View_MouseUp);
        }

        #endregion

        /// <summary>
        /// Acts only while the mode is not Live. It runs the ChangeApplicationMode action with
        /// Live, then reads the mode again; if it is still not Live, the view is told to cancel the
        /// click.
        /// </summary>
        private void View_MouseUp(object sender, MouseEventArgs e)
        {
            if ((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"] != ApplicationMode.Live)
            {
                IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
                
                actionCatalog.Execute("ChangeApplicationMode", WorkItem, this, ApplicationMode.Live);

                if ((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"] != ApplicationMode.Live)
                {
                    View.CancelClick();
                }
            }
        }

        public void OnCloseView()
        {
            CloseView();
        }

        #region Event Handlers

        /// <summary>
        /// Runs on the UI thread; an event whose old and new modes are equal is ignored, a new mode
        /// of Live presses the tab, and any other new mode unpresses it.
        /// </summary>
        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnAutoApplicationStateChanged(object sender, Infrastructure.Interface.StateChangedEventArgs<ApplicationMode> eArgs)
        {
            if (eArgs.OldValue != eArgs.NewValue)
            {
                if (eArgs.NewValue == ApplicationMode.Live)
                {
                    View.Press();
                    return;
                }
                else
                {
                    View.UnPress();
                }
            }
        }

        #endregion
    }
}
