/*
 * Switches the application into Recorded mode when the tab receives a mouse-up. It keeps the tab's
 * pressed look in step with mode changes announced on ApplicationStateChangedEvent. Mode changes
 * go through the ChangeApplicationMode action. Root State's ApplicationMode entry is read before
 * and after that action to see whether the switch happened.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedTabViewPresenter : Presenter<IRecordedTabView>
    {
        #region
        public override void OnViewReady()
        {
            base.OnViewReady();
            this.View.Click += new EventHandler(View_Click);
            this.View.MouseUp += new MouseEventHandler(View_MouseUp);
        }
        #endregion

        #region Events
        void View_MouseUp(object sender, MouseEventArgs e)
        {
            // This unboxes root State's ApplicationMode, so that entry must hold an
            // ApplicationMode value before the first mouse-up.
            ApplicationMode currApplicationMode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            ApplicationMode newApplicationMode = ApplicationMode.Recorded;

            // A mouse-up while already in Recorded mode does nothing.
            if (currApplicationMode != newApplicationMode)
            {
                IActionCatalogService actionCatalogService = WorkItem.Services.Get<IActionCatalogService>();

                // The action may leave the mode unchanged, so the mode is read again afterwards.
                // If it still differs, CancelClick tells the view to cancel the Click that follows
                // this mouse-up.
                actionCatalogService.Execute("ChangeApplicationMode", WorkItem, this, newApplicationMode);
                if ((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"] != newApplicationMode)
                {
                    View.CancelClick();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void View_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called when [close view].
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }

        #endregion
        #region Public Event Handlers

        /// <summary>
        /// Presses or releases the tab when the application mode changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnAutoApplicationStateChanged(
            object sender,
            StateChangedEventArgs<ApplicationMode> eArgs)
        {
            // Events whose old and new values match are ignored. Any other change presses the tab
            // for Recorded and releases it for every other mode.
            if (eArgs.NewValue != eArgs.OldValue)
            {
                if (eArgs.NewValue == ApplicationMode.Recorded)
                {
                    View.Press();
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
