using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// Base for work item controllers. The Composite UI container injects WorkItem, and Run does
    /// nothing unless overridden.
    /// </summary>
    public abstract class WorkItemController : IWorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get;
            set;
        }

        /// <summary>
        /// The root WorkItem of the application (the shell's), which the controller's WorkItem hangs under.
        /// </summary>
        public WorkItem RootWorkItem
        {
            get { return WorkItem.RootWorkItem; }
        }

        public virtual void Run()
        {
        }

        public IActionCatalogService ActionCatalogService
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        /// <summary>
        /// A new view is made on every call. The workspace name must already be registered, or the
        /// indexer lookup fails.
        /// </summary>
        protected virtual TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            TView view = WorkItem.SmartParts.AddNew<TView>();
            WorkItem.Workspaces[workspaceName].Show(view);
            return view;
        }

        protected virtual TView ShowViewInWorkspace<TView>(string workspaceName, SmartPartInfo smartPartInfo)
        {
            TView view = WorkItem.SmartParts.AddNew<TView>();
            WorkItem.Workspaces[workspaceName].Show(view, smartPartInfo);
            return view;
        }

        /// <summary>
        /// Reuses the view with this id if the work item holds one. Otherwise it adds a new one,
        /// which is registered under viewId.
        /// </summary>
        protected virtual TView ShowViewInWorkspace<TView>(string viewId, string workspaceName)
        {
            TView view = default(TView);

            if (WorkItem.SmartParts.Contains(viewId))
            {
                view = WorkItem.SmartParts.Get<TView>(viewId);
            }
            else
            {
                view = WorkItem.SmartParts.AddNew<TView>(viewId);
            }
            WorkItem.Workspaces[workspaceName].Show( view);
            return view;
        }    
    }
}
