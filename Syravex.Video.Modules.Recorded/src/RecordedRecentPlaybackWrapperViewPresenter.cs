/*
 * Presenter for the recent-playback wrapper. ClearAll publishes the "ClearAllRecentPlaybacks"
 * event topic with empty arguments and leaves the actual clearing to whatever subscribes to that
 * topic.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedRecentPlaybackWrapperViewPresenter : Presenter<IRecordedRecentPlaybackWrapperView>
    {
        #region Public Methods (1) 

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion Public Methods 

        #region Internal Methods (1) 

        internal void ClearAll()
        {
            // Global scope with the work item as publisher lets subscribers outside this work item
            // receive the clear request too.
            this.WorkItem.EventTopics["ClearAllRecentPlaybacks"].Fire(this, EventArgs.Empty, this.WorkItem, PublicationScope.Global);
        }

        #endregion Internal Methods 
    }
}
