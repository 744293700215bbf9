/*
 * Presenter for the export queue tree. It can close its view, and it can publish a help request
 * that carries the key "ch2exportqueue".
 */
using System;

using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Export
{
    public class ExportQueueTreeViewPresenter : Presenter<IExportQueueTreeView>
    {
        #region OnViewReady

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            // Delegates to the base Presenter's CloseView.
            CloseView();
        }

        #endregion

        #region Handler Methods

        internal void HelpRequested()
        {
            // Global scope lets subscribers in any work item receive the help key, not only those
            // under this one.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this,
                new EventArgs<string>("ch2exportqueue"), WorkItem, PublicationScope.Global);
        }

        #endregion
    }
}
