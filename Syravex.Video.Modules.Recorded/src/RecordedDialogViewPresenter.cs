/*
 * Presenter for the recorded-video dialog. It checks that the end time in the root work item state
 * is later than the start time and shows a localized warning otherwise. It publishes a global help
 * request with this dialog's help context, and closes the view when the
 * "ActivityDetectionPlayerMessage" event is published.
 */
#region Using Directives

using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.VideoSolutions.Business.Client;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedDialogViewPresenter : Presenter<IRecordedDialogView>
    {
        #region Overrides

        public override void OnViewReady()
        {          
            base.OnViewReady();
        }

        #endregion // Overrides

        public void OnCloseView()
        {
            // Called from the view's OnHandleDestroyed, after the view has dropped its
            // subscriptions.
            CloseView();
        }

        internal void Helprequested()
        {
            this.WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch2ViewingRecordedVideo"), this.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Any publication of this topic cancels the dialog through the view.
        /// </summary>
        [EventSubscription("ActivityDetectionPlayerMessage")]
        public void CloseRecordDialog(object sender, EventArgs e) 
        {
            View.CloseView();
        }

		/// <summary>
		/// Returning false keeps the dialog open after the warning; true lets the view set
		/// DialogResult.OK.
		/// </summary>
		public bool OnOKClick()
		{
			if (!chackValidTime())
			{
				ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("invalid stop time: stop time must be bigger than start time."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				return false;
			}

			return true;
		}

        /// <summary>
        /// Returns false when no start time is stored. When a start exists, the end time is cast as
        /// well, so both must be present as DateTime. Equal times fail, e.g. a 10:00 start and a
        /// 10:00 end return false.
        /// </summary>
        bool chackValidTime()
        {
            if (this.WorkItem.RootWorkItem.State["RecordedStartTime"] != null)
            {
                DateTime endTime = (DateTime)this.WorkItem.RootWorkItem.State["RecordedEndTime"];
                DateTime startTime = (DateTime)this.WorkItem.RootWorkItem.State["RecordedStartTime"];
                ReviewHelper.Instance.DateTimeManager.ToUTC(startTime);
                ReviewHelper.Instance.DateTimeManager.ToUTC(endTime);
                if (endTime > startTime)
                {
                    return true;
                }
                
            }
            return false;
        }
 
    }
}
