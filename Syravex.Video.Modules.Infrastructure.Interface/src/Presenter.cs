/*
 * Base class for CompositeUI presenters. The container injects WorkItem, a view is attached
 * through View, and CloseView closes that view in whichever workspace holds it. Setting View calls
 * OnViewSet so that subclasses can react at that point. Dispose removes the presenter from its
 * WorkItem's items, which the finalizer path skips.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public abstract class Presenter<TView> : IDisposable
    {        
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set
            {
                // A null injection is ignored, so this setter cannot clear a WorkItem once one is
                // set.
                if (value != null)
                {
                    _workItem = value;
                }
            }
        }

        private TView _view;
        public TView View
        {
            get { return _view; }
            set 
            { 
                _view = value;
                OnViewSet();
            }
        }

        protected virtual void CloseView()
        {
            IWorkspaceLocatorService workspaceLocatorService = WorkItem.Services.Get<IWorkspaceLocatorService>();
            // If no workspace holds the view, the lookup returns null and nothing is closed.
            IWorkspace containingWorkspace = workspaceLocatorService.FindContainingWorkspace(WorkItem, View);

            if (containingWorkspace != null)
                containingWorkspace.Close(View);
        }

        public virtual void OnViewReady()
        {
        }

        protected virtual void OnViewSet()
        {
        }

        ~Presenter()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _workItem != null)
            {
                _workItem.Items.Remove(this);
            }
        }
        #endregion

        #region Data Members

        private WorkItem _workItem;
        #endregion

    }
}
