/*
 * Presenter for the recent-playback tree. Besides closing the view, it turns a help request into a
 * globally published help event whose string argument is "RecentPlaybacks".
 */
using System;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedRecentPlaybackViewPresenter : Presenter<IRecordedRecentPlaybackView>
    {
        #region Public Methods (2) 

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }
        #endregion Public Methods 

        #region Internal Methods (1) 

        internal void HelpRequested()
        {
            // The event topic is fired with this presenter as sender and the work item as
            // publisher. Global scope lets subscribers in any work item receive it, not only this
            // one.
            this.WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("RecentPlaybacks"), this.WorkItem, PublicationScope.Global);
        }

        #endregion Internal Methods 
    }
}
