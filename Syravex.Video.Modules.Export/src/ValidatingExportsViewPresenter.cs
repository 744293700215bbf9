/*
 * The presenter for the validating exports view, which only listens for the end of validation.
 * Either AllValidationTasksCompleted or PendingExportValidationFailed closes the view. Unlike the
 * pending export dialog, a failure does not re-enable anything, because this view has nothing to
 * retry. Both handlers move to the UI thread through ReviewHelper's shared control when called
 * from elsewhere. They log any exception instead of passing it to the event broker.
 */
using System;
using System.Diagnostics;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

using Timer = System.Threading.Timer;

namespace Syravex.Video.Modules.Export
{
    public class ValidatingExportsViewPresenter : Presenter<IValidatingExportsView>
    {
        #region Overrides

        /// <summary>
        /// No extra setup is needed, since the localized text is set by the view itself.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion Overrides      

        #region Evnet Handling

        /// <summary>
        /// Finalize on auto export
        /// </summary>
        [EventSubscription("AllValidationTasksCompleted", ThreadOption.UserInterface)]
        public void FinzlizeAutoExports(object sender, EventArgs eArgs)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "FinzlizeAutoExports started ValidatingExportsViewPresenter");
                // A call from a worker thread is sent back through the shared UI control into this
                // same method, which then takes the else branch.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, EventArgs> receivedEvent = FinzlizeAutoExports;
                    ReviewHelper.Instance.UISyncContextControl.Invoke(receivedEvent, new object[] { sender, eArgs });
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidatingExportsViewPresenter pre close ");
                    // The log lines around the close show in the trace whether closing the view
                    // finished or threw.
                    CloseView();
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidatingExportsViewPresenter post close ");
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failed close does not stop other subscribers to the
                // same event.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        [EventSubscription("PendingExportValidationFailed", ThreadOption.UserInterface)]
        public void PendingExportValidationFailed(object sender, EventArgs eArgs)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, EventArgs> receivedEvent = PendingExportValidationFailed;
                    ReviewHelper.Instance.UISyncContextControl.Invoke(receivedEvent, new object[] { sender, eArgs });
                }
                else
                {
                    // On failure the view is closed just as on success; re-enabling the dialog's
                    // buttons is left to the pending export dialog's own handler.
                    CloseView();
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        #endregion Event Handling
    }
}
