/*
 * Turns the wrapper view's button clicks and delete requests into global event topics on the work
 * item. Start-all and clear-all carry EventArgs.Empty; remove carries the tree node.
 */
using System;

using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Export
{
    internal class PendingExportsWrapperViewPresenter : Presenter<Interfaces.IPendingQueueWrapperView>
    {
        #region OnViewReady

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        #region Handler Methods

        internal void StartExportAll()
        {
            WorkItem.EventTopics["StartAllPendingExports"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
        }

        internal void ClearAll()
        {
            WorkItem.EventTopics["ClearAllPendingExports"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Wraps the node passed from OnDeletePendingTaskClicked, so subscribers to
        /// RemovePendingExport receive the same NGTreeNode instance.
        /// </summary>
        internal void RemoveTask(Infrastructure.Interface.UIEntities.NGTreeNode taskNode)
        {
            WorkItem.EventTopics["RemovePendingExport"].Fire(this, (new Infrastructure.Interface.EventArgs<Infrastructure.Interface.UIEntities.NGTreeNode>(taskNode)), WorkItem, PublicationScope.Global);
        }

        #endregion

    }
}
